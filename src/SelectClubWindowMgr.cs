/// <summary>
/// Shows the club selection window. On open, it creates blank club slot 0 through InhouseServer,
/// initialises the club components, shows the user's nickname and lists the clubs of league "100".
/// GetLeagueClubList walks ClubBasicData and passes each club key in the league's range, with its
/// offset from the league key, to the components, then hides the slots left over. StartClubPlay
/// records the chosen slot on UIManager, then routes to the tutorial card opening if that club has
/// no players and to Home otherwise.
/// </summary>
public class SelectClubWindowMgr : AdvanceManager 
{
    public UnityEngine.GameObject ThisPanel;

    public UnityEngine.GameObject SelectClubPanel;
    public UILabel nickNameLabel;

    public UISelectClubCompents SelectClubComponents;

    /***********
    *   Functions
    ***********/

    public override void Intialization()
    {
    }

    public override void Begin()
    {
        ClosePanel(false);
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        // A blank club slot 0 is created on every open, before the club components are
        // initialised.
        Singleton<InhouseServer>.Instance.CreateBlankClubSlot(0);
        SelectClubComponents.Init();

        ThisPanel.SetActive(true);

        nickNameLabel.text = Singleton<AppMgr>.Instance.Account.UserData.Nickname;
        SelectClubPanel.SetActive(true);

        // The list opens on league "100", which covers club keys 100 to 199.
        GetLeagueClubList("100");
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        SelectClubPanel.SetActive(false);
        ThisPanel.SetActive(false);
    }

    public void StartClubPlay(int slot)
    {
        // The slot number is stored on UIManager before the UI state changes.
        UIManager.Instance.CurDataSlotNum = slot;

        if (Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].playerStorage.Count == 0)
        {
            UIManager.Instance.SetUIState(DataType.UIState.TutoCardOpen);
        }
        else
        {
            UIManager.Instance.SetUIState(DataType.UIState.Home);
        }

        ClosePanel(false);
    }

    public void GetLeagueClubList(string leagueIdx)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();

        // int.Parse throws on a non-numeric leagueIdx. For example, "100" gives keys from 100 up
        // to, but not including, 200.
        int leaguekey = int.Parse(leagueIdx);
        int leaguemax = leaguekey + 100;

        int seq = 0;

        // Keys below leaguekey give a negative seq and are skipped, and the first key at or past
        // leaguemax ends the loop; key 103 fills offset 3. The break relies on the table yielding
        // its keys in ascending order.
        foreach (System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.Dictionary<string, string>> club in DataMgr.Tables.ClubBasicData)
        {
            if (club.Key < leaguemax)
            {
                seq = club.Key - leaguekey;

                if (seq >= 0)
                {
                    SelectClubComponents.Refresh(leaguekey, seq, club.Key);
                }
            }
            else
            {
                break;
            }
        }
        // Hides the slots after the last offset, whether the loop stopped at the first key past
        // the range or, for the last league in the table, ran out of keys.
        SelectClubComponents.NonActiveNonSprite(seq);

        SelectClubComponents.IconGrids.repositionNow = true;
    }
}
