using UnityEngine;

/// <summary>
/// Unfortunately, the default TweenColor class can tween the color of only one widget.
/// If you have something like a text label with a drop shadow, you will need two TweenColor classes.
/// Unfortunatey TweenColor is also exceedingly simple. It's not meant to drive anything larger than text.
/// Furthermore, if you start tweening more than one thing at a time with the same script, it gets very complex.
/// It quickly becomes easier to just write your own class to do the tweening.
/// 
/// This script is a demonstration of how to do something more than the simple, generic classes can do.
/// </summary>
/// 

[AddComponentMenu("NGUI/Examples/Tween Text Colors")]
public class TweenTextColors : MonoBehaviour
{    
	public UILabel textLabel;		// Label whose color is tweened
	public float TweenAmountFloat;	// Value that will be controlled by TweenPosition's "Value" curve, or via script.
	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

    void Start()
    {
        textLabel = GetComponent<UILabel>();
        // Runs once so the label shows its starting colour before the first frame.
        Update();
    }
	void Update ()
    {
        if (textLabel == null || colors.Length == 0) return;

        // Maps 0–1 across the list. For example, with 3 colours 0.75 gives 1.5, halfway between
        // yellow and green.
        float amount = TweenAmountFloat * (colors.Length - 1);
        int idx = Mathf.FloorToInt(amount);
        Color col = colors[0];

        // A negative amount keeps colors[0]. An amount of 1 or more gives the last colour.
        if (idx >= 0)
        {
            if (idx + 1 < colors.Length)
            {
                float f = amount - idx;
                col = Color.Lerp(colors[idx], colors[idx + 1], f);
            }
            else if (idx < colors.Length) col = colors[idx];
            else col = colors[colors.Length - 1];
        }

        // Alpha is kept from the label, so only the colour is tweened.
        col.a = textLabel.color.a;
        textLabel.color = col;
    }

    public void Set100to1(float val)
    {
        // Takes a 0–100 scale. For example, 50 becomes 0.5.
        TweenAmountFloat = val * 0.01f;
    }
}
