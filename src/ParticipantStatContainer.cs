/// <summary>
/// Holds one participant's end-of-match statistics as public fields with no logic. Counts, damage,
/// gold and time totals are all long, while the first-blood, first-tower and first-inhibitor kill
/// or assist flags and winner are bool. Damage is split into magic, physical and true, each
/// recorded as dealt, dealt to champions and taken, alongside matching totals. The lane and role
/// assignment sits in the nested timeline object, which stays null unless set.
/// </summary>
public class ParticipantStatContainer
{
    public long assists;
    public long champLevel;
    public long combatPlayerScore;
    public long deaths;
    public long doubleKills;
    public bool firstBloodAssist;
    public bool firstBloodKill;
    public bool firstInhibitorAssist;
    public bool firstInhibitorKill;
    public bool firstTowerAssist;
    public bool firstTowerKill;
    public long goldEarned;
    public long goldSpent;
    public long inhibitorKills;
    public long killingSprees;
    public long kills;
    public long largestCriticalStrike;
    public long largestKillingSpree;
    public long largestMultiKill;
    public long magicDamageDealt;
    public long magicDamageDealtToChampions;
    public long magicDamageTaken;
    public long minionsKilled;
    public long neutralMinionsKilled;
    public long neutralMinionsKilledEnemyJungle;
    public long neutralMinionsKilledTeamJungle;
    public long pentaKills;
    public long physicalDamageDealt;
    public long physicalDamageDealtToChampions;
    public long physicalDamageTaken;
    public long quadraKills;
    public long teamObjective;
    public long totalDamageDealt;
    public long totalDamageDealtToChampions;
    public long totalDamageTaken;
    public long totalTimeCrowdControlDealt;
    public long towerKills;
    public long tripleKills;
    public long trueDamageDealt;
    public long trueDamageDealtToChampions;
    public long trueDamageTaken;
    public long unrealKills;
    public bool winner;
    public ParticipantTimelineContainer timeline;
}
