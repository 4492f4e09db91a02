/*
 * Fills the post-match result panel from GamePlayer's match data and writes the outcome into the
 * account's season records. OpenPanel(bool) stops the music, shows an interstitial ad, activates
 * the panel, then runs the fill steps in a fixed order. InitMvp updates MVP counts, club gold and
 * the round's match history, then sets UIState to Home_Overview. HistoryToPlayer adds wins or
 * losses and K/D/A to every participant's season stats and then calls LeagueResult on the server.
 * Because these steps add to account totals, each call to OpenPanel(bool) counts the match again.
 * ReturnToMenu loads the Main scene.
 */
using UnityEngine;

public class UIResultMgr : GameUIBase {
    public GameObject ThisPanel;
    public UISprite resultIcon;
    public UIMatchBreakDownComponent[] matchdownComponents;
    public UIResultDataComponent[] resultDatas;
    public UILabel destroyLabel;
    public UILabel huntDragonLabel;
    public UILabel huntGiantLabel;
    public UIResultBarGraphComponent[] dmgBarGraphData;
    public UIResultBarGraphComponent[] goldBarGraphData;
    public UIResultMvpComponent mvpComponent;

    /// <summary>
    /// The parameterless overrides do nothing; only OpenPanel(bool) builds the panel.
    /// </summary>
    public override void UIStart() { }

    public override void OpenPanel() { }

    /// <summary>
    /// HistoryToPlayer runs last, after every display step, so its server call follows the MVP and
    /// history writes made in InitMvp.
    /// </summary>
    public void OpenPanel(bool isWin) {
        SoundManager.Instance.StopBgm();
        AppMgr.Instance.AdMob.ShowInterstitial();
        ThisPanel.SetActive(true);
        InitWinOrLose(isWin);
        InitMatchBreakdown();
        InitDataVal();
        InitObejctScore();
        InitUnderGraph();
        InitMvp();
        HistoryToPlayer();
    }

    public override void ClosePanel() {
        ThisPanel.SetActive(false);
    }

    void InitWinOrLose(bool isWin) {
        if (isWin)
            resultIcon.spriteName = "Win";
        else
            resultIcon.spriteName = "Defeat";
    }

    void InitMatchBreakdown() {
        // Index 0 is one team and index 1 the other in each pair. The three rows are kills, gold,
        // and damage dealt to heroes.
        matchdownComponents[0].SetComponent(GamePlayer.Instance.GameDataMgr.MatchData.killCount[0],
            GamePlayer.Instance.GameDataMgr.MatchData.killCount[1]);
        matchdownComponents[1].SetComponent(GamePlayer.Instance.GameDataMgr.MatchData.goldCount[0],
            GamePlayer.Instance.GameDataMgr.MatchData.goldCount[1]);
        matchdownComponents[2].SetComponent(GamePlayer.Instance.GameDataMgr.TeamData[0].teamTotalHitDmgToHero,
            GamePlayer.Instance.GameDataMgr.TeamData[1].teamTotalHitDmgToHero);
    }

    void InitDataVal() {
        // The first-blood row uses the participant id stored on the game data for the face, the
        // nickname and the time.
        resultDatas[0].SetComponent(
            GamePlayer.Instance.GameDataMgr.GetFaceTypeFromSlot(GamePlayer.Instance.GameData.firstBloodParticipantId),
            "First Blood", GamePlayer.Instance.GameDataMgr.GetNickFromSlot(GamePlayer.Instance.GameData.firstBloodParticipantId)
            , GamePlayer.Instance.GameData.firstBloodTime);

        // The strict less-than keeps the earliest participant on ties. If no one has a kill, the
        // slot stays 0 and the value stays 0.
        int bestKiller = 0;
        long killVal = 0;

        for (int i = 0; i < GamePlayer.Instance.GameData.participants.Count; i++) {
            if (killVal < GamePlayer.Instance.GameData.participants[i].stats.kills) {
                bestKiller = GamePlayer.Instance.GameData.participants[i].participantId;
                killVal = GamePlayer.Instance.GameData.participants[i].stats.kills;
            }
        }

        resultDatas[1].SetComponent(GamePlayer.Instance.GameDataMgr.GetFaceTypeFromSlot(bestKiller), "Best Killer",
            GamePlayer.Instance.GameDataMgr.GetNickFromSlot(bestKiller), killVal);

        // Starting at -1 lets the first participant win even with 0 assists. For example, assists
        // of 0, 3, 3 select the second participant. With an empty list, the slot stays -1.
        int bestAssister = -1;
        long bestAssist = -1;

        for (int i = 0; i < GamePlayer.Instance.GameData.participants.Count; i++) {
            if (bestAssist < GamePlayer.Instance.GameData.participants[i].stats.assists) {
                bestAssister = GamePlayer.Instance.GameData.participants[i].participantId;
                bestAssist = GamePlayer.Instance.GameData.participants[i].stats.assists;
            }
        }
        resultDatas[2].SetComponent(GamePlayer.Instance.GameDataMgr.GetFaceTypeFromSlot(bestAssister), "Best Assister",
            GamePlayer.Instance.GameDataMgr.GetNickFromSlot(bestAssister), bestAssist);
    }

    void InitObejctScore() {
        destroyLabel.text = GamePlayer.Instance.GameDataMgr.MatchData.towerCount[0].ToString() + " - " +
                            GamePlayer.Instance.GameDataMgr.MatchData.towerCount[1].ToString();
        huntDragonLabel.text = GamePlayer.Instance.GameDataMgr.MatchData.dragonCount[0].ToString() + " - " +
                            GamePlayer.Instance.GameDataMgr.MatchData.dragonCount[1].ToString();
        huntGiantLabel.text = GamePlayer.Instance.GameDataMgr.MatchData.baronCount[0].ToString() + " - " +
                            GamePlayer.Instance.GameDataMgr.MatchData.baronCount[1].ToString();
    }

    /// <summary>
    /// The first loop finds the highest gold and the highest damage among the user's team only. The
    /// second loop scales each teammate's bars against those highs. For example, 8000 gold against
    /// a high of 10000 fills 0.8. If every teammate earned 0, 0f/0f gives NaN.
    /// </summary>
    void InitUnderGraph() {
        long goldHighStat = 0;
        long dmgHighStat = 0;
        for (int i = 0; i < GamePlayer.Instance.GameData.participants.Count; i++) {
            if (GamePlayer.Instance.GameData.participants[i].teamId == GamePlayer.Instance.GameDataMgr.UserTeamId) {
                if (goldHighStat < GamePlayer.Instance.GameData.participants[i].stats.goldEarned) {
                    goldHighStat = GamePlayer.Instance.GameData.participants[i].stats.goldEarned;
                }
                if (dmgHighStat < GamePlayer.Instance.GameData.participants[i].stats.totalDamageDealtToChampions) {
                    dmgHighStat = GamePlayer.Instance.GameData.participants[i].stats.totalDamageDealtToChampions;
                }
            }
        }
        for (int i = 0; i < GamePlayer.Instance.GameData.participants.Count; i++) {
            if (GamePlayer.Instance.GameData.participants[i].teamId == GamePlayer.Instance.GameDataMgr.UserTeamId) {
                // Here ParticipantSlot is indexed by the list position i.
                int playerSlot = GamePlayer.Instance.GameDataMgr.ParticipantSlot[i];
                goldBarGraphData[playerSlot].SetComponent(playerSlot,
                   AppMgr.Instance.Parse.GetFaceTypeFromStartingSlot(playerSlot),
                   (float)GamePlayer.Instance.GameData.participants[i].stats.goldEarned / (float)goldHighStat,
                   GamePlayer.Instance.GameData.participants[i].stats.goldEarned.ToString());
                // The gold bar receives the full slot, and the damage bar receives slot % 5. For
                // example, slot 7 passes 2.
                dmgBarGraphData[playerSlot].SetComponent(playerSlot % 5,
                    AppMgr.Instance.Parse.GetFaceTypeFromStartingSlot(playerSlot),
                    (float)GamePlayer.Instance.GameData.participants[i].stats.totalDamageDealtToChampions / (float)dmgHighStat,
                    GamePlayer.Instance.GameData.participants[i].stats.totalDamageDealtToChampions.ToString());
            }
        }
    }
    /// <summary>
    /// Picks the participant with the highest float KDA, computed as (kills + assists) / deaths.
    /// For example, 6 kills, 4 assists and 2 deaths give 5. With 0 deaths, the value is +Infinity
    /// if kills + assists is above 0, which beats any finite KDA. If all three are 0 the value is
    /// NaN, which never compares greater. Ties keep the earliest participant. If no one exceeds 0,
    /// mvpSlot stays 0.
    /// </summary>
    void InitMvp() {
        int mvpSlot = 0;
        float kda = 0;
        long mvpKillVal = 0;
        long mvpDeathVal = 0;
        long mvpAssistVal = 0;
        long mvpDmgVal = 0;
        long mvpDmgTakeVal = 0;
        for (int i = 0; i < GamePlayer.Instance.GameData.participants.Count; i++) {
            float kill = 0, assist = 0, death = 0, killAssist = 0;
            kill = GamePlayer.Instance.GameData.participants[i].stats.kills;
            death = GamePlayer.Instance.GameData.participants[i].stats.deaths;
            assist = GamePlayer.Instance.GameData.participants[i].stats.assists;
            killAssist = kill + assist;
            float participantKda = killAssist/death;
            if (kda < participantKda) {
                mvpSlot = GamePlayer.Instance.GameData.participants[i].participantId;
                kda = participantKda;
                mvpKillVal = GamePlayer.Instance.GameData.participants[i].stats.kills;
                mvpAssistVal = GamePlayer.Instance.GameData.participants[i].stats.assists;
                mvpDeathVal = GamePlayer.Instance.GameData.participants[i].stats.deaths;
                mvpDmgVal = GamePlayer.Instance.GameData.participants[i].stats.totalDamageDealtToChampions;
                mvpDmgTakeVal = GamePlayer.Instance.GameData.participants[i].stats.totalDamageTaken;
            }
        }
        // The MVP slot is stored on GameDataMgr so that other code can read it.
        GamePlayer.Instance.GameDataMgr.MvpSlot = mvpSlot;
        string mvpNick = GamePlayer.Instance.GameDataMgr.GetNickFromSlot(mvpSlot);
        short mvpFacetype = GamePlayer.Instance.GameDataMgr.GetFaceTypeFromSlot(mvpSlot);
        // 우리팀 홈인가?
        if (AppMgr.Instance.Account.CurrentLeagueTodaySchedule().leagueMatch[0].RedSideIdx == 0) {
            switch (GamePlayer.Instance.GameDataMgr.TeamCheck(mvpSlot)) {
                case DataType.TeamType.RED:     // 우리팀 MVP
                    // The lookup uses mvpSlot - 1, treating participant ids as starting at 1; for
                    // example, id 3 reads ParticipantSlot[2]. The user's MVP also adds the MvpGold
                    // reward from the "L" + grade row to club gold.
                    AppMgr.Instance.Account.GetPlayerFromStartingSlot(GamePlayer.Instance.GameDataMgr.ParticipantSlot[mvpSlot - 1]).CurrentSeasonStat.seasonMVP += 1;
                    AppMgr.Instance.Account.CurrentLeagueStat().CurrentSeasonMvp += 1;
                    AppMgr.Instance.Account.CurrentClub().Gold += DataMgr.Tables.LeagueRwdInfoData["L"+AppMgr.Instance.Account.CurrentLeague().LeagueGrade]["MvpGold"];
                    break;
                case DataType.TeamType.BLUE:     // 상대팀 MVP
                    // The opponent's MVP updates only the player and the club stats for today's
                    // match; no gold is given.
                    AppMgr.Instance.Account.TodayMatchClub().playerStorage[GamePlayer.Instance.GameDataMgr.ParticipantSlot[mvpSlot - 1]].CurrentSeasonStat.seasonMVP += 1;
                    AppMgr.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonMvp += 1;
                    break;
            }
        }
        else {
            switch (GamePlayer.Instance.GameDataMgr.TeamCheck(mvpSlot)) {
                case DataType.TeamType.RED:     // 상대팀 MVP
                    AppMgr.Instance.Account.TodayMatchClub().playerStorage[GamePlayer.Instance.GameDataMgr.ParticipantSlot[mvpSlot - 1]].CurrentSeasonStat.seasonMVP += 1;
                    AppMgr.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonMvp += 1;
                    break;
                case DataType.TeamType.BLUE:     // 우리팀 MVP
                    AppMgr.Instance.Account.GetPlayerFromStartingSlot(GamePlayer.Instance.GameDataMgr.ParticipantSlot[mvpSlot - 1]).CurrentSeasonStat.seasonMVP += 1;
                    AppMgr.Instance.Account.CurrentLeagueStat().CurrentSeasonMvp += 1;
                    AppMgr.Instance.Account.CurrentClub().Gold += DataMgr.Tables.LeagueRwdInfoData["L" + AppMgr.Instance.Account.CurrentLeague().LeagueGrade]["MvpGold"];
                    break;
            }
        }

        // 우리가 승자인가?
        if (AppMgr.Instance.RoundMgr.IsRoundWin()) {
            // WhosWinIdx is 0 when the user won the round and 1 otherwise.
            AppMgr.Instance.Account.MyMatchHistoryFromRound(AppMgr.Instance.Account.CurrentRound()).WhosWinIdx = 0;
        }
        else {
            AppMgr.Instance.Account.MyMatchHistoryFromRound(AppMgr.Instance.Account.CurrentRound()).WhosWinIdx = 1;
        }
        // mvp 입력
        AppMgr.Instance.Account.MyMatchHistoryFromRound(AppMgr.Instance.Account.CurrentRound()).mvpNick = mvpNick;
        // Writes to the match-history entry for the account's current round, the same entry
        // WhosWinIdx was set on.
        AppMgr.Instance.Account.MyMatchHistoryFromRound(AppMgr.Instance.Account.CurrentRound()).mvpFaceType = mvpFacetype;
        mvpComponent.SetComponent(mvpFacetype, mvpNick, mvpKillVal, mvpDeathVal, mvpAssistVal, mvpDmgVal, mvpDmgTakeVal);
        // UIManager.Start reads this state when opening its first screen, which then takes the
        // Home_Overview path.
        AppMgr.Instance.UIState = DataType.UIState.Home_Overview;
    }

    /// <summary>
    /// Adds each participant's result to their season stats: the user's players through the
    /// account, and opponents through today's match club. Slots come from
    /// ParticipantSlot[participantId - 1]. Every value is cast to short before it is added.
    /// </summary>
    void HistoryToPlayer()
    {
        for (int i = 0; i < GamePlayer.Instance.GameData.participants.Count; i++)
        {
            // 우리 선수인가?
            if (GamePlayer.Instance.GameData.participants[i].teamId == GamePlayer.Instance.GameDataMgr.UserTeamId)
            {
                int playerSlot = GamePlayer.Instance.GameDataMgr.ParticipantSlot[GamePlayer.Instance.GameData.participants[i].participantId - 1];
                // 우리가 승자인가?
                if (AppMgr.Instance.RoundMgr.IsRoundWin())
                {
                    AppMgr.Instance.Account.GetPlayerFromStartingSlot(playerSlot).CurrentSeasonStat.win++;
                }
                else {
                    AppMgr.Instance.Account.GetPlayerFromStartingSlot(playerSlot).CurrentSeasonStat.lose++;
                }
                // K/D/A
                AppMgr.Instance.Account.GetPlayerFromStartingSlot(playerSlot).CurrentSeasonStat.seasonKill += (short)GamePlayer.Instance.GameData.participants[i].stats.kills;
                AppMgr.Instance.Account.GetPlayerFromStartingSlot(playerSlot).CurrentSeasonStat.seasonDeath += (short)GamePlayer.Instance.GameData.participants[i].stats.deaths;
                AppMgr.Instance.Account.GetPlayerFromStartingSlot(playerSlot).CurrentSeasonStat.seasonAssist += (short)GamePlayer.Instance.GameData.participants[i].stats.assists;
                AppMgr.Instance.Account.CurrentLeagueStat().CurrentSeasonKills += (short)GamePlayer.Instance.GameData.participants[i].stats.kills;
                AppMgr.Instance.Account.CurrentLeagueStat().CurrentSeasonDeaths += (short)GamePlayer.Instance.GameData.participants[i].stats.deaths;
                AppMgr.Instance.Account.CurrentLeagueStat().CurrentSeasonAssists += (short)GamePlayer.Instance.GameData.participants[i].stats.assists;
                // RATE AVERAGE 구하기
                short rateAverage = 0;
                if (GamePlayer.Instance.GameData.participants[i].stats.deaths != 0) {
                    // Integer division, so the fraction is dropped. For example, 7 kills + 5
                    // assists over 4 deaths gives 3, and 20 over 3 gives 6, which the cap below
                    // lowers to 5.
                    rateAverage = (short)((GamePlayer.Instance.GameData.participants[i].stats.kills + GamePlayer.Instance.GameData.participants[i].stats.assists) / GamePlayer.Instance.GameData.participants[i].stats.deaths);
                }
                else if (GamePlayer.Instance.GameData.participants[i].stats.deaths == 0) {
                    // A deathless match counts as the maximum rating of 5.
                    rateAverage = 5;
                }
                // 5를 넘었으면 5로 고정
                if (rateAverage >= 5) {
                    rateAverage = 5;
                }
                AppMgr.Instance.Account.GetPlayerFromStartingSlot(playerSlot).CurrentSeasonStat.seasonRateAverage += rateAverage;
            }
            else {
                int playerSlot = GamePlayer.Instance.GameDataMgr.ParticipantSlot[GamePlayer.Instance.GameData.participants[i].participantId - 1];
                if (AppMgr.Instance.RoundMgr.IsRoundWin())
                {
                    // Win and loss are inverted for the opposing side: a round the user won is a
                    // loss here.
                    AppMgr.Instance.Account.TodayMatchClub().playerStorage[playerSlot].CurrentSeasonStat.lose++;
                }
                else {
                    AppMgr.Instance.Account.TodayMatchClub().playerStorage[playerSlot].CurrentSeasonStat.win++;
                }
                // K/D/A
                AppMgr.Instance.Account.TodayMatchClub().playerStorage[playerSlot].CurrentSeasonStat.seasonKill += (short)GamePlayer.Instance.GameData.participants[i].stats.kills;
                AppMgr.Instance.Account.TodayMatchClub().playerStorage[playerSlot].CurrentSeasonStat.seasonDeath += (short)GamePlayer.Instance.GameData.participants[i].stats.deaths;
                AppMgr.Instance.Account.TodayMatchClub().playerStorage[playerSlot].CurrentSeasonStat.seasonAssist += (short)GamePlayer.Instance.GameData.participants[i].stats.assists;
                AppMgr.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonKills += (short)GamePlayer.Instance.GameData.participants[i].stats.kills;
                AppMgr.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonDeaths += (short)GamePlayer.Instance.GameData.participants[i].stats.deaths;
                AppMgr.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonAssists += (short)GamePlayer.Instance.GameData.participants[i].stats.assists;
                // RATE AVERAGE 구하기
                short rateAverage = 5;
                if (GamePlayer.Instance.GameData.participants[i].stats.deaths > 0)
                {
                    rateAverage = (short)((GamePlayer.Instance.GameData.participants[i].stats.kills + GamePlayer.Instance.GameData.participants[i].stats.assists) / GamePlayer.Instance.GameData.participants[i].stats.deaths);
                }
                // 5를 넘었으면 5로 고정
                if (rateAverage >= 5)
                {
                    rateAverage = 5;
                }
                AppMgr.Instance.Account.TodayMatchClub().playerStorage[playerSlot].CurrentSeasonStat.seasonRateAverage += rateAverage;
            }
        }
        // Called once, after all participants' stats have been added.
        Singleton<InhouseServer>.Instance.LeagueResult();
    }

    public void ReturnToMenu() {
        SoundManager.Instance.PlayBtnSound();
        // Loads the scene named "Main" by name, replacing the current scene.
        Application.LoadLevel("Main");
    }
}
