/*
 * Fills a shop item row, showing either the gold or the stamina icons depending on isGold and
 * starting the cost label in its ready state; UpdateCostTime later replaces that label with a
 * countdown.
 */
using UnityEngine;

public class UIItemComponent : MonoBehaviour {

    public UISprite goldMainIconSprite;
    public UISprite goldIconSprite;
    public UISprite staminaMainIconSprite;
    public UISprite staminaIconSprite;
    public UILabel titleLabel;
    public UILabel itemGainLabel;
    public UILabel costLabel;

    public void SetComponent(bool isGold, string name, int itemGainCount, int cost)
    {
        goldMainIconSprite.gameObject.SetActive(isGold);
        goldIconSprite.gameObject.SetActive(isGold);

        staminaMainIconSprite.gameObject.SetActive(!isGold);
        staminaIconSprite.gameObject.SetActive(!isGold);

        titleLabel.text = name;
        itemGainLabel.text = itemGainCount.ToString();

        ReadyCostTime();
    }

    public void UpdateCostTime(int costTime)
    {
        // costTime is split into hours and minutes, e.g. 125 gives "2H 5M remaining.".
        costLabel.text = (costTime/60).ToString() + "H " + (costTime%60).ToString() + "M remaining.";
    }

    public void ReadyCostTime()
    {
        costLabel.text = "WATCH NOW";
    }

}
