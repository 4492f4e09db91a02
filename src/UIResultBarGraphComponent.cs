/*
 * Sets the face icon and value label, then tweens the bar to sliderVal after a delay of slotVal ×
 * 0.2, so bars animate in turn and slot 3 starts after 0.6 seconds.
 */
using UnityEngine;

public class UIResultBarGraphComponent : MonoBehaviour {
	public UISprite faceSprite;
	public TweenSlider dataTweenSlider;
	public UILabel valLabel;


	public void SetComponent(float slotVal, int faceType, float sliderVal, string val ){
		faceSprite.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetFaceAtlasFromIdx (faceType);
		faceSprite.spriteName = faceType.ToString ();
		valLabel.text = val;

		dataTweenSlider.to = sliderVal;
		dataTweenSlider.delay = slotVal * 0.2f;
		dataTweenSlider.PlayForward ();
	}
}
