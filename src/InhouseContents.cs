using UnityEngine;
/// <summary>
/// Club contents bought with gold.
/// </summary>
public class InhouseContents
{
	// Signs sponsor sponserType, or raises its level, for its ContractCost.
	public void ContractSponser(int sponserType)
	{
		Singleton<AppMgr>.Instance.Account.CurrentClub().Gold -= int.Parse(DataMgr.Tables.SponserData[sponserType]["ContractCost"]);
		Singleton<AppMgr>.Instance.Account.CurrentClub().sponserLv[sponserType]++;
	}
}
