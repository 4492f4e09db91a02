/*
 * Shows a timed alert with an alpha fade-in and turns on the simulator's minimap pin; AnimDone
 * turns the pin off and fades out after a one-second delay.
 */
using UnityEngine;

public class UIMessageComponent : MonoBehaviour {

	public UISprite timeTypeIcon;
	public UILabel timeLabel;
	public UILabel messageLabel;
	public TweenAlpha mTa;

	/// <summary>
	/// The type argument indexes this array, so 0 selects "Warn" and 1 selects "Death".
	/// </summary>
	string[] alertTypeSprite = new string[]{"Warn","Death"};



	void AnimationActive(){
		mTa.delay = 0.0f;
		mTa.ResetToBeginning ();
		mTa.PlayForward ();
	}

	public void ActiveMessage(int time, int type, string message){
		AnimationActive ();

		//Step1. 현재 보고있는 미니맵 준비중 핀을 관리한다.
		GamePlayer.Instance.SimulaterMgr.ActivePin (true);
		//Step2. 필요한 데이터를 전달한다.
 		

		timeTypeIcon.spriteName = alertTypeSprite [type];
		// A time of 12 shows as "12'".
		timeLabel.text = time.ToString () + "'";
		messageLabel.text = message;
	}

	//Need Event Call
	public void AnimDone(){
		GamePlayer.Instance.SimulaterMgr.ActivePin (false);
		
		// The delay is set before reversing so the fade-out waits one second; AnimationActive sets
		// it back to zero for the next fade-in.
		mTa.delay = 1.0f;
		mTa.PlayReverse ();
	}
}
