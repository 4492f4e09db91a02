/*
 * Fills one sponsor card from the SponserData row at sponserIdx and the current club's level for
 * that sponsor. The row's Type picks which base column (Profit, Win or Champion) is used and how
 * the reward text reads. A sponsor at level 0 shows its contract deposit instead of a level.
 */
using UnityEngine;

public class UISponserComponent : MonoBehaviour
{
    public UISprite groupClubSprite;

    public UILabel groupNameLabel;

    public UILabel groupTextLabel;

    public UILabel groupLvLabel;

    public UILabel groupCostLabel;

    public void SetComponet(int sponserIdx)
    {
        string tempString = string.Empty;

        groupClubSprite.spriteName = "SPON" + sponserIdx.ToString();
        int lvBonus = int.Parse(DataMgr.Tables.SponserData[sponserIdx]["LvBonus"]);
        int baseVal = 0;

        switch (DataMgr.Tables.SponserData[sponserIdx]["Type"])
        {
            case "1":
                baseVal = int.Parse(DataMgr.Tables.SponserData[sponserIdx]["Profit"]);
                break;
            case "2":
                baseVal = int.Parse(DataMgr.Tables.SponserData[sponserIdx]["Win"]);
                break;
            case "3":
                baseVal = int.Parse(DataMgr.Tables.SponserData[sponserIdx]["Champion"]);
                break;

        }
        // The reward grows linearly with level. For example, base 100 with LvBonus 20 at level 3
        // gives 100 + 20*3 = 160. A Type outside 1 to 3 leaves the base at 0.
        int realVal = baseVal + lvBonus * Singleton<AppMgr>.Instance.Account.CurrentClub().sponserLv[sponserIdx];
        
        switch (DataMgr.Tables.SponserData[sponserIdx]["Type"])
        {
            case "1":
                tempString = Singleton<AppMgr>.Instance.Parse.GetGoldString(realVal) + " Per "
                    + DataMgr.Tables.SponserData[sponserIdx]["Round"] + " Round";
                break;
            case "2":
                tempString = Singleton<AppMgr>.Instance.Parse.GetGoldString(realVal)+ " Per Win";
                break;
            case "3":
                tempString = Singleton<AppMgr>.Instance.Parse.GetGoldString(realVal) +" League Champion";
                break;

        }
        
        groupNameLabel.text = DataMgr.Tables.SponserData[sponserIdx]["Name"];
        groupTextLabel.text = DataMgr.Tables.SponserData[sponserIdx]["Text"];

        // At level 0, the label shows the ContractCost deposit rather than a level.
        if (Singleton<AppMgr>.Instance.Account.CurrentClub().sponserLv[sponserIdx] > 0)
        {
        groupLvLabel.text = "Lv." + Singleton<AppMgr>.Instance.Account.CurrentClub().sponserLv[sponserIdx].ToString();
        }
        else
        {
            groupLvLabel.text = "Deposit : $" + Singleton<AppMgr>.Instance.Parse.GetGoldString(DataMgr.Tables.SponserData[sponserIdx]["ContractCost"]);
        }
        // For a Type outside 1 to 3, tempString stays empty and this shows just "$".
        groupCostLabel.text = "$" + tempString;



    }

}
