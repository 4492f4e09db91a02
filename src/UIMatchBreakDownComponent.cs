/*
 * Shows red and blue values as text through GetK and tweens a slider to red's share of their sum,
 * so red 30 and blue 10 give 0.75.
 */
using UnityEngine;

public class UIMatchBreakDownComponent : MonoBehaviour {

	public TweenSlider mTs;
	public UILabel redLabel;
	public UILabel blueLabel;

	public void SetComponent(float redVal, float blueVal){
		redLabel.text = Singleton<AppMgr>.Instance.Parse.GetK (redVal);
		blueLabel.text = Singleton<AppMgr>.Instance.Parse.GetK (blueVal);
		mTs.to = redVal / (redVal + blueVal);
		mTs.PlayForward ();
	}
}
