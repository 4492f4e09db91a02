/*
 * Fills the MVP panel, a GameUIBase, with the face sprite, the nickname, K/D/A written as
 * kill/death/assist such as "8/2/11", and the damage dealt and taken.
 */
using UnityEngine;

public class UIResultMvpComponent : GameUIBase {

	public UISprite mvpFaceSprite;
	public UILabel nickLabel;
	public UILabel kdaLabel;
	public UILabel hitDmgLabel;
	public UILabel takeDmgLabel;

	public void SetComponent(short face, string nick, long kill, long death, long assist, long hitDmg, long takeDmg){
		mvpFaceSprite.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetFaceAtlasFromIdx (face);
		mvpFaceSprite.spriteName = face.ToString ();
		nickLabel.text = nick;
		kdaLabel.text = kill.ToString () + "/" + death.ToString () + "/" + assist.ToString ();
		hitDmgLabel.text = hitDmg.ToString ();
		takeDmgLabel.text = takeDmg.ToString ();
	}
}
