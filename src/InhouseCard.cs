using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Card pack opening: draws a card and adds it to the current club's storage.
/// </summary>
public class InhouseCard
{
	public void NormalCardOpen(short deckType)
	{
		List<string> deck = null;
		switch(deckType)
		{
		case 1:
			deck = DataMgr.Tables.BasicDeckData;
			break;
		case 2:
			deck = DataMgr.Tables.RookieDeckData;
			break;
		case 3:
			deck = DataMgr.Tables.MinorDeckData;
			break;
		case 4:
			deck = DataMgr.Tables.ClassDeckData;
			break;
		case 5:
			deck = DataMgr.Tables.ClassADeckData;
			break;
		}
		DealCard(deck[Random.Range(0, deck.Count)]);
	}

	public void Tutorial10CardReady()
	{
		// Packs left are the tutorial cards not yet dealt, so a game closed mid-tutorial carries on.
		short left = 0;
		for(int i=0; i<DataMgr.Tables.TutoDeckData.Count; i++)
		{
			if(!IsHolding(DataMgr.Tables.TutoDeckData[i]))
				left++;
		}
		Singleton<AppMgr>.Instance.Account.CurrentClub().Decks[0] = left;
	}

	public void Tutorial10CardOpen()
	{
		// Deals the tutorial cards in table order; the first five cover roles 1 to 5.
		for(int i=0; i<DataMgr.Tables.TutoDeckData.Count; i++)
		{
			if(!IsHolding(DataMgr.Tables.TutoDeckData[i]))
			{
				DealCard(DataMgr.Tables.TutoDeckData[i]);
				return;
			}
		}
		UIManager.Instance.CardMgr().IsOverLap = true;
	}

	bool IsHolding(string cardIdx)
	{
		for(int i=0; i<Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count; i++)
		{
			if(Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage[i].idx == cardIdx)
				return true;
		}
		return false;
	}

	void DealCard(string cardIdx)
	{
		UIManager.Instance.CardMgr().LastOpenCardIdx = cardIdx;
		if(IsHolding(cardIdx))
		{
			UIManager.Instance.CardMgr().IsOverLap = true;
			return;
		}

		PlayerStorageContainer psc = new PlayerStorageContainer ();
		psc.CurrentSeasonStat	= new PlayerSeasonDataContainer();
		// Before the first league starts (tutorial) the grade is 1.
		psc.CurrentSeasonStat.leagueGrade	= Singleton<AppMgr>.Instance.Account.CurrentLeague() == null ? (short)1 : Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueGrade;
		psc.SeasonHistory		= new List<PlayerSeasonDataContainer>();
		psc.idx					= cardIdx;
		psc.staminaVal			= 99;
		psc.level				= 1;
		psc.totalExpireGame		= 80;
		psc.expireGame			= 80;
		psc.Deposit				= DataMgr.Tables.PlayerCardData[cardIdx].BasicDeposit;
		Singleton<AppMgr>.Instance.Account.AddToCurrentPlayerStorage(psc);
	}
}
