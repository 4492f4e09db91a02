/*
 * Builds player stat snapshots from the card table and reduces them to one ability score.
 * GetCardStat either copies a card's base values or scales them by level and grade, and the two
 * ability methods average the resulting stats with integer division.
 */
using UnityEngine;

public class CardMgr : AdvanceNativeManager
{
    public override void Intialization()
    {

    }
    public override void Begin()
    {
    }

    /// <summary>
    /// Each stat is base plus level times a share of base, plus grade times a fixed step, truncated
    /// to short; a base CSValue of 50 at level 2 and grade 1 gives 50 + 32 + 0.61, stored as 82.
    /// The shares fall from 0.32 for CSValue to 0.02 for HealthValue.
    /// </summary>
    public PlayerContainer GetCardStat(string cardIdx, short lv, short grade)
    {
        PlayerContainer tempPlayerCard = new PlayerContainer();

        short csValue = (short)(DataMgr.Tables.PlayerCardData[cardIdx].CSValue + (lv * (DataMgr.Tables.PlayerCardData[cardIdx].CSValue * 0.32f)) + (grade * 0.61f));
        short positioningValue = (short)(DataMgr.Tables.PlayerCardData[cardIdx].PositioningValue + (lv * (DataMgr.Tables.PlayerCardData[cardIdx].PositioningValue * 0.16f)) + (grade * 0.43f));
        short reactionVelocityValue = (short)(DataMgr.Tables.PlayerCardData[cardIdx].ReactionVelocityValue + (lv * (DataMgr.Tables.PlayerCardData[cardIdx].ReactionVelocityValue * 0.08f)) + (grade * 0.28f));
        short mentalValue = (short)(DataMgr.Tables.PlayerCardData[cardIdx].MentalValue + (lv * (DataMgr.Tables.PlayerCardData[cardIdx].MentalValue * 0.04f)) + (grade * 0.16f));
        short healthValue = (short)(DataMgr.Tables.PlayerCardData[cardIdx].HealthValue + (lv * (DataMgr.Tables.PlayerCardData[cardIdx].HealthValue * 0.02f)) + (grade * 0.1f));

        tempPlayerCard.CSValue = csValue;
        tempPlayerCard.PositioningValue = positioningValue;
        tempPlayerCard.ReactionVelocityValue = reactionVelocityValue;
        tempPlayerCard.MentalValue = mentalValue;
        tempPlayerCard.HealthValue = healthValue;

        // PopValue is copied unscaled; level and grade leave it unchanged.
        tempPlayerCard.PopValue = DataMgr.Tables.PlayerCardData[cardIdx].PopValue;

        return tempPlayerCard;
    }

    /// <summary>
    /// Only the five stats and PopValue are copied; other fields keep what a new PlayerContainer
    /// holds.
    /// </summary>
    public PlayerContainer GetCardStat(string cardIdx)
    {
        PlayerContainer tempPlayerCard = new PlayerContainer();

        tempPlayerCard.CSValue = DataMgr.Tables.PlayerCardData[cardIdx].CSValue;
        tempPlayerCard.PositioningValue = DataMgr.Tables.PlayerCardData[cardIdx].PositioningValue;
        tempPlayerCard.ReactionVelocityValue = DataMgr.Tables.PlayerCardData[cardIdx].ReactionVelocityValue;
        tempPlayerCard.MentalValue = DataMgr.Tables.PlayerCardData[cardIdx].MentalValue;
        tempPlayerCard.HealthValue = DataMgr.Tables.PlayerCardData[cardIdx].HealthValue;
        tempPlayerCard.PopValue = DataMgr.Tables.PlayerCardData[cardIdx].PopValue;

        return tempPlayerCard;
    }

    public string CardGradeTypeFromIdx(string idx) 
    {
        return DataType.PlayerRoleType.CardType[DataMgr.Tables.PlayerCardData[idx].CardType];
    }

    /// <summary>
    /// Sums nine values and divides by 9 with integer division; GetCardStat sets none of the four
    /// RoleVal terms, so they add whatever a new PlayerContainer holds.
    /// </summary>
    public int GetPlayerAbilityFromIdx(string cardIdx, short lv, short grade) {
        int abilitySum=0;
        PlayerContainer tempData = GetCardStat(cardIdx, lv, grade);
        abilitySum = tempData.CSValue + tempData.PositioningValue + tempData.ReactionVelocityValue + tempData.MentalValue + tempData.HealthValue + tempData.RoleVal1 + tempData.RoleVal2 + tempData.RoleVal3 + tempData.RoleVal4;

        return abilitySum/9;
    }

    /// <summary>
    /// Same averaging as GetPlayerAbilityFromIdx, but on the unscaled base stats.
    /// </summary>
    public int GetPlayerInnateAbility(string cardIdx)
    {
        int abilitySum = 0;
        PlayerContainer tempData = GetCardStat(cardIdx);
        abilitySum = tempData.CSValue + tempData.PositioningValue + tempData.ReactionVelocityValue + tempData.MentalValue + tempData.HealthValue + tempData.RoleVal1 + tempData.RoleVal2 + tempData.RoleVal3 + tempData.RoleVal4;

        return abilitySum / 9;
    }
}
