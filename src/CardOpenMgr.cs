/*
 * Runs the pack-opening panel for one pack type at a time. OpenCardOpener stores the type in
 * mCardType and shows how many packs are left. It also sets max to the size of that type's deck
 * table and sizes the wrap list to match. ActiveCard spends one pack and calls InhouseServer, then
 * ServerCardOpenEvent plays the dissolve effect and adds a pick to the grid. The effect's end
 * event brings the buttons back in CardOpenEffectDone. mCardType and max persist between calls, so
 * OpenCardOpener has to run before ActiveCard or the wrap callback can show the right table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens card packs of one type at a time. mCardType is the pack type (0 is the tutorial pack, 1 to
/// 5 the other decks) and indexes both the club's Decks counts and the deck tables.
/// </summary>
public class CardOpenMgr : AdvanceManager
{
    public GameObject ThisPanel;
    public GameObject openBtn;
	public GameObject closeBtn;
	public GameObject pickPlayerPrefab;

	public UILabel mCardLeftLabel;
	public UICardComponents mCard;
	public EffectDissolveCard CardEffecter;
	public UIWrapContent mPackagePlayerWrap;

	public UIGrid mPickGrid;

    public GameObject mOverLapLabel;
    public TweenAlpha mOverLabAlpha;
	public bool IsOverLap = false;
	/// <summary>
	/// Never assigned in this class; ServerCardOpenEvent reads it, together with IsOverLap, as they
	/// stand right after the server call.
	/// </summary>
	public string LastOpenCardIdx = string.Empty;

	private int mCardType;
	
	private int min;
	/// <summary>
	/// Size of the current type's deck table; InitPackageList hides any wrap row whose index is at
	/// or beyond it.
	/// </summary>
	private int max;

	private List<GameObject> mPickPlayersList; 

    public CardOpenMgr() : base(){}

    public override void Intialization()
    {
		mPickPlayersList = new List<GameObject>();
		// Hooked once here, so the wrap calls InitPackageList for every row it recycles from then
		// on.
		mPackagePlayerWrap.onInitializeItem += InitPackageList;
		// When the dissolve effect ends, CardOpenEffectDone re-enables the buttons that ActiveCard
		// hid.
		CardEffecter.EffectEndEvent += CardOpenEffectDone;
    }

    public override void Begin()
    {
        ThisPanel.SetActive(false);
    }

    public override void OpenPanel(bool isOpenAnim)
    {
		IsOverLap = false;

		// Picks from the previous session are destroyed, so the grid only ever shows cards opened
		// since this panel was opened.
		for(int i = 0; i < mPickPlayersList.Count; i ++)
		{
			GameObject.Destroy(mPickPlayersList[i]);
		}
		mPickPlayersList.Clear();

        ThisPanel.SetActive(true);
    }

    public override void ClosePanel(bool isCloseAnim)
    {
		Singleton<SoundManager>.Instance.PlayBtnSound(); 

		ThisPanel.gameObject.SetActive(false);

		// Closing the tutorial opener sends the UI to Home; in any other state, closing only hides
		// the panel.
		if(Singleton<AppMgr>.Instance.UIState == DataType.UIState.TutoCardOpen)
		{
			UIManager.Instance.SetUIState(DataType.UIState.Home);
		}
    }

	public void CloseCardOpenPanel()
	{
		ClosePanel(true);

		CardEffecter.Close();
	}

	private void InitWrapPlayerList()
	{
		// Wrap indices run from -(count-1) up to 0. For a 10-entry table, minIndex is -9 and
		// maxIndex is 0, and InitPackageList maps each negative realIdx back to rows 0..9.
		mPackagePlayerWrap.minIndex = (DeckCount(mCardType) - 1) * -1;
		mPackagePlayerWrap.maxIndex = 0;

		mPackagePlayerWrap.enabled = true;
	}

	public void InitPackageList(GameObject go, int wrapIdx, int realIdx)
	{
		// realIdx is 0 or negative here, so Abs turns it into a table row, for example -3 becomes
		// row 3.
		int playerIdx = Mathf.Abs(realIdx);

		if(playerIdx >= 0 && playerIdx < max)
		{
			go.SetActive(true);
			RefreshCardComponentData(go, playerIdx);
		}
		else
		{
			go.SetActive(false);
		}
	}

	public void OpenCardOpener(int type)
	{
		// With no pack of this type, the panel is not opened; only the open button is hidden and
		// the close button shown.
		if(IsTypeHas(type))
		{
			CardEffecter.Init();
			CardEffecter.Ready();

			// mCardType must be set before RefreshCount and DeckCount, because both read the new
			// type.
			mCardType = type;
			RefreshCount(mCardType);

			CardEffecter.Init();

			OpenPanel(true);

			min = 0;
			max = DeckCount(mCardType);

			// The tutorial pack hides the close button, so the player cannot leave before opening.
			if(mCardType == 0)
			{
				Singleton<InhouseServer>.Instance.Tutorial10CardReady();
				closeBtn.SetActive(false);
			}
			else
			{
				closeBtn.SetActive(true);
			}
			openBtn.SetActive(true);

			InitWrapPlayerList();


		}
		else
		{
			openBtn.SetActive(false);
			closeBtn.SetActive(true);
		}

		// The scout count is refreshed whether or not a pack was available.
		UIManager.Instance.ScoutMgr().RefreshCurCount();
	}

	

	public void ActiveCard()
	{
        Singleton<SoundManager>.Instance.PlayBtnSound();

		// Both buttons stay hidden until the effect-end event restores them, which blocks a second
		// open mid-effect.
		if(IsTypeHas(mCardType))
		{
            mOverLapLabel.SetActive(true);
            mOverLabAlpha.PlayReverse();

			closeBtn.SetActive(false);
			openBtn.SetActive(false);

			// The local count drops before the server call, so the label shows the remaining packs
			// at once.
			UseCard(mCardType);
			RefreshCount(mCardType);

			if (mCardType == 0)
			{
				Singleton<InhouseServer>.Instance.Tutorial10CardOpen();
			}
			else
			{
				Singleton<InhouseServer>.Instance.NormalCardOpen((short)mCardType);
			}


			// Runs straight after the server call, with no wait for a reply.
			ServerCardOpenEvent();
		}

		UIManager.Instance.ScoutMgr().RefreshCurCount();
	}

	private void ServerCardOpenEvent()
	{
		mCard.ActiveCard(LastOpenCardIdx);
		CardEffecter.Active();

        // A new card adds a pick object to the grid; an overlapping card only fades in the overlap
        // label instead.
        if (!IsOverLap)
		{			
			GameObject go = GameObject.Instantiate(pickPlayerPrefab) as GameObject;
			mPickPlayersList.Add(go);

			go.GetComponent<UIPickReadyComponent>().SetComponent(LastOpenCardIdx, true);

			// The object is parented first and then its scale reset to one, and then the grid is
			// told to reposition.
			go.transform.parent = mPickGrid.transform;
			go.transform.localScale = Vector3.one;

			mPickGrid.repositionNow = true;
			mPickGrid.enabled = true;
		}
        else
        {
            mOverLapLabel.SetActive(true);
            mOverLabAlpha.PlayForward();
        }
		// Reset here so the next open starts as not overlapping unless it is set again.
		IsOverLap = false;
	}

	private void CardOpenEffectDone()
	{
		if(mCardType == 0)
		{
			closeBtn.SetActive(false);
		}
		else
		{
			closeBtn.SetActive(true);
		}

		// If packs remain, the open button returns. When the tutorial pack runs out, the close
		// button is finally shown so the player can leave.
		if(IsTypeHas(mCardType))
		{
			openBtn.SetActive(true);
		}
		else
		{
			if(mCardType == 0)
				closeBtn.SetActive(true);
		}
	}


	/// <summary>
	/// cardType must be a valid index into Decks; the callers pass only mCardType or an opener
	/// type.
	/// </summary>
	private bool IsTypeHas(int cardType)
	{
		// A count of zero or below counts as none.
		if(Singleton<AppMgr>.Instance.Account.CurrentClub().Decks[cardType] > 0)
			return true;

		return false;
	}

	private void UseCard(int cardType)
	{
		// Callers check IsTypeHas first, so ActiveCard never decrements a zero count.
		Singleton<AppMgr>.Instance.Account.CurrentClub().Decks[cardType] --;
	}



	void RefreshCount(int cardType)
	{
		mCardLeftLabel.text = Singleton<AppMgr>.Instance.Account.CurrentClub().Decks[cardType].ToString();
	}

	private int DeckCount(int cardType)
	{
		int cnt = 0;
		// Any type outside 0 to 5 gives 0.
		switch(cardType)
		{
		case 0:
			cnt = DataMgr.Tables.TutoDeckData.Count;
			break;
		case 1:
			cnt = DataMgr.Tables.BasicDeckData.Count;
			break;
		case 2:
			cnt = DataMgr.Tables.RookieDeckData.Count;
			break;
		case 3:
			cnt = DataMgr.Tables.MinorDeckData.Count;
			break;
		case 4:
			cnt = DataMgr.Tables.ClassDeckData.Count;
			break;
		case 5:
			cnt = DataMgr.Tables.ClassADeckData.Count;
			break;
		}

		return cnt;
	}

	private void RefreshCardComponentData(GameObject go, int idx)
	{
		// Any type outside 0 to 5 leaves the row as it was.
		switch(mCardType)
		{
		case 0:
			go.GetComponent<UIPickPlayerListComponent>().SetComponent(DataMgr.Tables.TutoDeckData[idx]);
			break;
		case 1:
			go.GetComponent<UIPickPlayerListComponent>().SetComponent(DataMgr.Tables.BasicDeckData[idx]);
			break;
		case 2:
			go.GetComponent<UIPickPlayerListComponent>().SetComponent(DataMgr.Tables.RookieDeckData[idx]);
			break;
		case 3:
			go.GetComponent<UIPickPlayerListComponent>().SetComponent(DataMgr.Tables.MinorDeckData[idx]);
			break;
		case 4:
			go.GetComponent<UIPickPlayerListComponent>().SetComponent(DataMgr.Tables.ClassDeckData[idx]);
			break;
		case 5:
			go.GetComponent<UIPickPlayerListComponent>().SetComponent(DataMgr.Tables.ClassADeckData[idx]);
			break;
		}
	}
}
