/*
 * Turns game events into text for the in-game message feed and the two monster-hunt banners, and
 * shows the club's viewer count. Each Msg method clears one shared StringBuilder, appends names
 * and phrases, and hands the result to the feed component or to a banner label. Player names come
 * from GameDataMgr.GetNickFromSlot by participant id. The dragon and baron messages pause the
 * timeline and fade a banner in. The matching EffectDone method unpauses the timeline and fades
 * the banner out, once per message because of a done flag.
 */
using System.Text;

public class MessageMgr : AdvanceManager
{
    public UIMessageComponent mMesComponent;
    public TweenAlpha mTaDragonHunt;
    public TweenAlpha mTaBaronHunt;
    public UILabel dragonHuntLabel;
    public UILabel baronHuntLabel;
    public UILabel ratingsLabel;

    /// <summary>
    /// Shared by every message. Each Msg method clears it first, so only one message is built at a
    /// time.
    /// </summary>
    private StringBuilder msgBuilder = new StringBuilder();
    bool isDragonEffectDone;
    bool isBaronEffectDone;
    public override void Intialization()
    {
       
    }

    public override void Begin()
    {
        ClosePanel(false);
        // D3 pads the number to three digits; a LastViewer of 7 shows as 007.
        ratingsLabel.text = Singleton<AppMgr>.Instance.Account.CurrentClub().LastViewer.ToString("D3");
    }

    public override void OpenPanel(bool isOpenAnim)
    {
    }

    public override void ClosePanel(bool isCloseAnim)
    {
    }

    /// <summary>
    /// Each result ends in a space so it joins the tower text that follows. An unknown lane gives
    /// an empty string, so the message starts directly with the tower text.
    /// </summary>
    string LaneWayMsgFilter(string val)
    {
        string tmpVal = string.Empty;

        switch (val)
        {
            case "MID_LANE":
                tmpVal = "MIDDLE ";
                break;
            case "TOP_LANE":
                tmpVal = "TOP ";
                break;
            case "BOT_LANE":
                tmpVal = "BOTTOM ";
                break;
        }

        return tmpVal;
    }

    /// <summary>
    /// An unknown tower type gives an empty part, so the message holds only the lane.
    /// </summary>
    string TowerMsgFilter(string val)
    {
        string tmpMsg = string.Empty;
        switch (val)
        {
            case "OUTER_TURRET":
                tmpMsg = "TOWER has been destroyed.";
                break;
            case "INNER_TURRET":
                tmpMsg = "DEFENDER has been destroyed.";
                break;
            case "BASE_TURRET":
                tmpMsg = "Barrack Defender has ben destroyed.";
                break;
            case "NEXUS_TURRET":
                tmpMsg = "HQ TOWER has been destroyed.";
                break;
        }

        return tmpMsg;
    }

    public void MsgDestroyTurret(int time, int teamType, string laneType, string towerType)
    {
        // Example: MID_LANE with INNER_TURRET builds "MIDDLE DEFENDER has been destroyed."
        InitMsgBuilder();
        msgBuilder.Append(LaneWayMsgFilter(laneType));
        msgBuilder.Append(TowerMsgFilter(towerType));
        mMesComponent.ActiveMessage(time, 0, msgBuilder.ToString());
    }

    public void MsgDestroyInhibitor(int time, int teamType, string laneType)
    {
        //BARRACKS
        InitMsgBuilder();
        msgBuilder.Append(LaneWayMsgFilter(laneType));
        msgBuilder.Append("Barrack has been destroyed.");
        mMesComponent.ActiveMessage(time, 0, msgBuilder.ToString());
    }

    public void MsgDestroyNexus(int time, int teamType)
    {
        InitMsgBuilder();
        mMesComponent.ActiveMessage(time, 0, msgBuilder.ToString());
    }

    public void MsgKillBarron(int time, int teamType, int killer)
    {
        // The timeline stays paused until BaronEffectDone runs.
        GamePlayer.Instance.TimelineMgr.SetPause(true);
        // Cleared here so that the next BaronEffectDone call can unpause once.
        isBaronEffectDone = false;
        InitMsgBuilder();
        msgBuilder.Append("[");
        msgBuilder.Append(GamePlayer.Instance.GameDataMgr.GetNickFromSlot(killer));
        msgBuilder.Append("]");
        // [FFA300FF] and the closing [-] form an NGUI colour tag pair; the label renders the
        // enclosed text in that hex colour.
        msgBuilder.Append("[FFA300FF]");
        msgBuilder.Append("has been success to hunt the giant.");
        msgBuilder.Append("[-]");
        baronHuntLabel.text = msgBuilder.ToString();
        mTaBaronHunt.PlayForward();
    }

    public void BaronEffectDone()
    {
        // Later calls do nothing until another baron message resets the flag, so the fade-out
        // plays only once per hunt.
        if (!isBaronEffectDone)
        {
            GamePlayer.Instance.TimelineMgr.SetPause(false);
            mTaBaronHunt.PlayReverse();
            isBaronEffectDone = true;
        }
    }

    public void MsgKillDragon(int time, int teamType, int killer)
    {
        // Reset before pausing so that DragonEffectDone can resume the timeline once this banner
        // has shown.
        isDragonEffectDone = false;
        GamePlayer.Instance.TimelineMgr.SetPause(true);
        
        InitMsgBuilder();
        msgBuilder.Append("[");
        msgBuilder.Append(GamePlayer.Instance.GameDataMgr.GetNickFromSlot(killer));
        msgBuilder.Append("]");
        msgBuilder.Append("[FFA300FF]");
        msgBuilder.Append("has been success to hunt the dragon.");
        msgBuilder.Append("[-]");
        dragonHuntLabel.text = msgBuilder.ToString();
        mTaDragonHunt.PlayForward();
    }

    public void DragonEffectDone()
    {
        // Later calls do nothing until the next dragon message, so the timeline is unpaused once
        // per hunt.
        if (!isDragonEffectDone)
        {
            GamePlayer.Instance.TimelineMgr.SetPause(false);
            mTaDragonHunt.PlayReverse();
            isDragonEffectDone = true;
        }
    }

    /// <summary>
    /// Example output: [victim] [FFA300FF]has been killed by[-] [killer], with both names from
    /// GetNickFromSlot. A killer id of 0 logs an error there and leaves empty brackets.
    /// </summary>
    public void MsgKillHero(int time, int killer, int victim)
    {
        InitMsgBuilder();
        msgBuilder.Append("[");
        msgBuilder.Append(GamePlayer.Instance.GameDataMgr.GetNickFromSlot(victim));
        msgBuilder.Append("]");
        msgBuilder.Append(" [FFA300FF]has been killed by[-] ");
        msgBuilder.Append("[");
        msgBuilder.Append(GamePlayer.Instance.GameDataMgr.GetNickFromSlot(killer));
        msgBuilder.Append("]");
        mMesComponent.ActiveMessage(time, 1, msgBuilder.ToString());
    }

    private void InitMsgBuilder()
    {
        // Removing from 0 over the full length empties the builder before the next message is
        // built.
        msgBuilder.Remove(0, msgBuilder.Length);
    }
}
