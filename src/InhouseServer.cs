/*
 * Singleton front that holds one instance of each Inhouse helper and passes calls straight
 * through. Initialize must run before any forwarding method, because the helper fields stay null
 * until then. Awake keeps the object alive across scene loads.
 */
using UnityEngine;

public class InhouseServer : Singleton<InhouseServer>
{
	InhouseCreateUser mManageLeague;
	InhouseCard mManageCard;
	InhousePlay mManagePlay;
	InhouseCalcurate mManageCalcurate;
	InhouseUser mManageUser;
	InhouseContents mManageContents;
	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	public void Initialize()
	{
			mManageLeague	= new InhouseCreateUser();

		mManageCard		=  new InhouseCard();
		mManagePlay			= new InhousePlay();
		mManageCalcurate	= new InhouseCalcurate();
		mManageUser			= new InhouseUser();
		mManageContents		= new InhouseContents ();
	}

	#region UserCreate
	public void AuthLeague()
	{
		mManageLeague.AuthLeague ();
	}
	public void CreateNewUser(string nickName)
	{
		// Forwards to the helper's CrateNewUser, spelled as it is declared there.
		mManageLeague.CrateNewUser (nickName);
	}
	
	
	public void CreateBlankClubSlot(int slot)
	{
		mManageLeague.CreateBlankClubSlot (slot);
	}

	public void CreateClubData(int slot, int clubIdx)
	{
		mManageLeague.CreateClubData (slot, clubIdx);
	}
	public void NewLeague()
	{
		mManageLeague.NewLeague ();
	}
	#endregion

	#region Calcurate
	public void CurrentLeagueRankSort()
	{
		mManageCalcurate.CurrentLeagueRankSort ();
	}
	public void SetPlayersCondition()
	{
		mManageCalcurate.SetPlayersCondition ();
	}
	public void SetPlayersStaminaAfterPlay()
	{
		// Forwards to SetPlayerStaminaAfterPlay, the helper's singular name.
		mManageCalcurate.SetPlayerStaminaAfterPlay ();
	}


	public bool IsGoldEnough(int cost)
	{
		return mManageCalcurate.IsGoldEnough (cost);
	}
	#endregion

	#region Card
	public void NormalCardOpen(short deckType)
	{
		mManageCard.NormalCardOpen (deckType);
	}

	public void Tutorial10CardOpen()
	{
		mManageCard.Tutorial10CardOpen ();
	}
	
	public void Tutorial10CardReady()
	{
		mManageCard.Tutorial10CardReady ();
	}
	#endregion

	#region Play
	public void LeagueResult()
	{
		mManagePlay.LeagueResult ();
	}

	public void PlayLeague()
	{
		mManagePlay.PlayLeague ();
	}
	#endregion

	#region User 

	public void LoadUserData()
	{
		mManageUser.LoadUserData ();
	}
	public void Login()
	{
		mManageUser.Login ();
	}
	public void SaveCurrentUserData()
	{
		mManageUser.SaveCurrentUserData ();
	}

	#endregion

	#region Contents
	public void ContractSponser(int sponserType)
	{
		mManageContents.ContractSponser (sponserType);
	}
	#endregion

}
