/*
 * Shows one compared stat as a label and a bar. Values are read on a 0 to 100 scale, so 64 fills
 * the bar to 0.64.
 */
using UnityEngine;

public class UITaticPlayerCompareStatComponent : MonoBehaviour 
{
    public UILabel titleLabel;

    public UILabel valLabel;

    public UIProgressBar barProgress;

    public void SetComponent(string title, short val)
    {
        titleLabel.text = title;
        valLabel.text = val.ToString();

        barProgress.value = val/100f;
    }

    public void SetComponent(short val)
    {
        valLabel.text = val.ToString();

        barProgress.value = val / 100f;
    }

}
