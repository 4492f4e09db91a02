/*
 * Drives a player's header panel during a match. InitPlayerInfo sets the face, nickname and
 * position, and zeroes the kill, death and assist counters. The Add methods increment a counter
 * and redraw the K/D/A text, and kills and deaths also play a particle effect. RefreshPlayerInfo
 * updates the CS, gold and level labels.
 */
using UnityEngine;

/// <summary>
/// 탑 헤더에 보이는 선수 정보 - UI 컴포넌트
/// </summary>
public class UIPlayerInfoComponents : MonoBehaviour {

	public UISprite faceSprite;
	public UILabel nickNameLabel;
	public UILabel posLabel;
	public UILabel kdaLabel;
	public UILabel csLabel;
	public UILabel goldLabel;
	public UILabel lvLabel;

	//파티클 이펙트.
	public ParticleSystem BaronEffect;
	public ParticleSystem KillEffect;
	public ParticleSystem DeathEffect;

	/// <summary>
	/// These counters live only in this component and are zeroed only by InitPlayerInfo.
	/// </summary>
	int killVal = 0;
	int deathVal = 0;
	int assistVal = 0;

	/// <summary>
	/// posType indexes this array from zero, so 0 shows "TOP" and 4 shows "SUP".
	/// </summary>
	string[] posName = new string[]{"TOP","JUNGLE","MID","ADC","SUP"};

	public void InitPlayerInfo(string nick, int faceType, int posType, int cs, int gold, int lv){
		nickNameLabel.text = nick;
		faceSprite.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetFaceAtlasFromIdx (faceType);
		faceSprite.spriteName = faceType.ToString ();
		killVal = 0;
		deathVal = 0;
		assistVal = 0;
		RefreshKDA ();
		posLabel.text = posName [posType];
		RefreshPlayerInfo (cs, gold, lv);
	}
	
	public void RefreshPlayerInfo(int cs, int gold, int lv){
		csLabel.text = cs.ToString();
		goldLabel.text = gold.ToString();
		lvLabel.text = lv.ToString();
	}


	//팀 버프 이벤트.
	public void ActiveBaronAndDragon(){
		BaronEffect.Play ();
	}



	public void AddKill(){
		killVal ++;
		RefreshKDA ();

		//이펙트
		KillEffect.Play();

	}

	public void AddDeath(){
		deathVal ++;
		RefreshKDA ();

		//이펙트
		DeathEffect.Play ();
	}

	public void AddAssist(){
		assistVal ++;
		RefreshKDA ();
	}

	void RefreshKDA (){
		// For example, 2 kills, 1 death and 5 assists show "2/1/5".
		kdaLabel.text = killVal.ToString () + "/" + deathVal.ToString () + "/" + assistVal.ToString ();
	}
}
