/*
 * Shows one result stat entry: a face sprite from the atlas lookup, named by the face number, with
 * a title, a nickname and the value as text.
 */
using UnityEngine;

public class UIResultDataComponent : MonoBehaviour {
	public UISprite faceSprite;
	public UILabel titleLabel;
	public UILabel nickLabel;
	public UILabel valLabel;

	public void SetComponent(int faceType, string title, string nick, long val){
		faceSprite.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetFaceAtlasFromIdx (faceType);
		faceSprite.spriteName = faceType.ToString ();
		titleLabel.text = title;
		nickLabel.text = nick;
		valLabel.text = val.ToString ();
	}
}
