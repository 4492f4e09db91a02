/*
 * Fills one lineup row with position, nickname and total, and lights stars by rating.
 */
using UnityEngine;

public class UITodayPlayerComponent : MonoBehaviour 
{
    public UILabel position;

    public UILabel nick;

    public UILabel totalVal;

    public UISprite[] stars;

    public void SetComponent(string pos, string nickVal, string total, int rate)
    {
        position.text = pos;
        nick.text = nickVal;
        totalVal.text = total;

        for (int k = 0; k < this.stars.Length; k++)
        {
            stars[k].gameObject.SetActive(false);
            // Stars 0 through rate are shown, so rate 2 lights three stars and a negative rate
            // lights none.
            if (k <= rate)
            {
                stars[k].gameObject.SetActive(true);
            }
        }
    }

}
