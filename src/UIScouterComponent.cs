/*
 * Fills a scout entry's name, text and cost labels from the ScoutData table row at idx.
 */
using UnityEngine;

public class UIScouterComponent : MonoBehaviour {

    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel costLabel;

	public void SetComponent(int idx)
    {
        titleLabel.text = DataMgr.Tables.ScoutData[idx]["Name"];
        descLabel.text = DataMgr.Tables.ScoutData[idx]["Text"];
        // The cost string is parsed to an int and shown with group separators, so "15000" becomes
        // "15,000" in cultures that use commas.
        costLabel.text = string.Format("{0:n0}",int.Parse(DataMgr.Tables.ScoutData[idx]["Cost"]));
    }

}
