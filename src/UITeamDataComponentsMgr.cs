/*
 * Sets the text of the top-bar labels for each team. Every setter picks one GameUITopComponents
 * group by teamType, turns the number into text where needed, and writes it into one label.
 */
using UnityEngine;

/// <summary>
/// One team's group of top-bar labels; any label left unassigned makes its setter throw.
/// </summary>
public class GameUITopComponents : MonoBehaviour
{
    public UILabel teamTitleLabel;
    public UILabel teamNameLabel;
    public UILabel teamUserNameLabel;
    public UILabel teamKillCntLabel;
    public UILabel teamGlobalGoldCntLabel;
    public UILabel teamBaronBuffCntLabel;
    public UILabel teamDragonBuffCntLabel;
    public UILabel teamDestroyTurretCntLabel;

}

public class UITeamDataComponentsMgr : GameUIBase
{
    public GameUITopComponents[] mTopComponets;

    public override void UIStart ()
    {
		
    }

    /// <summary>
    /// teamType indexes mTopComponets directly, so it must be below the array's length. Counts are
    /// shown by plain ToString with no padding.
    /// </summary>
    public void SetTitle (int teamType, string val)
    {
        mTopComponets [teamType].teamTitleLabel.text = val;
    }

    public void SetTeamName (int teamType, string val)
    {
        mTopComponets [teamType].teamNameLabel.text = val;
    }

    public void SetUerName (int teamType, string val)
    {
        mTopComponets [teamType].teamUserNameLabel.text = val;
    }

    public void SetKillCnt (int teamType, short val)
    {
        mTopComponets [teamType].teamKillCntLabel.text = val.ToString ();
    }

    public void SetGlobalGold (int teamType, int val)
    {
        mTopComponets [teamType].teamGlobalGoldCntLabel.text = val.ToString ();
    }

    public void SetBaronCnt (int teamType, short val)
    {
        mTopComponets [teamType].teamBaronBuffCntLabel.text = val.ToString ();
    }

    public void SetDragonCnt (int teamType, short val)
    {
        mTopComponets [teamType].teamDragonBuffCntLabel.text = val.ToString ();
    }

    public void SetDesTurretCnt (int teamType, short val)
    {
        mTopComponets [teamType].teamDestroyTurretCntLabel.text = val.ToString ();
    }

}
