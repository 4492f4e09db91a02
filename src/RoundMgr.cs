/*
 * Plays out each match of a league round as one random roll and records, for each match, a name
 * built from the result, the deciding lane and a random variant. InitRound must run first to size
 * the name array to today's match count; RunRound then fills one entry per match index.
 */
using UnityEngine;

public class RoundMgr : AdvanceNativeManager
{

    //round 정보
    private bool thisRoundWin;
    private int keyPlayerSlotNum;
    private string[] roundName;
    public override void Intialization()
    {
    }

    public override void Begin()
    {
    }

    public void InitRound()
    {
        // Sized from today's schedule, so an rndIdx of that count or more is outside the array.
        roundName = new string[Singleton<AppMgr>.Instance.Account.TodayMatchData().Length];
    }


    //round run
    public bool RunRound(int rndIdx, int winPercent, int winKeyPlayer, int loseKeyPlayer)
    {
        bool isWin = false;
        int rndVal = CustomUtility.CustomMath.RandomPercent(100);

        // Win if a roll from RandomPercent(100) is below winPercent.
        if (rndVal < winPercent)
        {
            isWin = true;
            roundName[rndIdx] = "1win_";
            keyPlayerSlotNum = winKeyPlayer;
            if (rndIdx == 0) thisRoundWin = true; // the user's match; the AI matches follow it
        }
        else
        {
            isWin = false;
            roundName[rndIdx] = "1lose_";
            keyPlayerSlotNum = loseKeyPlayer;
            if (rndIdx == 0) thisRoundWin = false;
        }

        string laneType = string.Empty;
        switch (keyPlayerSlotNum) {

            case 0:
                laneType = "top";
                break;

            case 1:
                laneType = "jg";
                break;

            case 2:
                laneType = "mid";
                break;

            case 3:
                laneType = "adc";
                break;

            case 4:
                laneType = "sup";
                break;
        }

        // Key player slots outside 0 to 4 fall back to "mid".
        if (string.IsNullOrEmpty(laneType)) {
            laneType = "mid";
        }



        // Names end up like "1win_mid3": the prefix, the lane, then a variant from 1 to 5 added on
        // the next line.
        roundName[rndIdx] += laneType;

        // 5가지 승리 리액션
        roundName[rndIdx] += UnityEngine.Random.Range(1, 6);


        return isWin;
    }

    public string RoundName() 
    {
        return roundName[0];
    }
    public string AIRound(int rndIdx) 
    {
        return roundName[rndIdx];
    }

    /// <summary>
    /// Reflects the last RunRound call with index 0; false before any such call.
    /// </summary>
    public bool IsRoundWin() 
    {
        return thisRoundWin;
    }
}
