/*
 * Toggles the assigned ThisPanel object, not this component's own object.
 */
using UnityEngine;

public class UIGoodsComponent : MonoBehaviour {

    public GameObject ThisPanel;

    public void Open()
    {
        ThisPanel.SetActive(true);
    }

    public void Close()
    {
        ThisPanel.SetActive(false);
    }
}
