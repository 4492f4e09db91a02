// Stand-in for the NGUI UI library (global namespace): widgets, grid, wrap content, toggles, tweens and the inventory example's item classes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { color.a = value; } }
    /// <summary>
    /// Does nothing here; in NGUI it resizes the widget to the native pixel size of its sprite or
    /// texture.
    /// </summary>
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public float fillAmount = 1;
    public float aspectRatio = 1;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

public class UIButton : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
    public bool useTouch = true, useMouse = true;
}

public class UIProgressBar : MonoBehaviour
{
    public float value = 1;
}

public class UIToggle : MonoBehaviour
{
    /// <summary>
    /// Ignores the state here; NGUI's UIToggle.Set changes the checked value and notifies its
    /// listeners.
    /// </summary>
    public void Set(bool state) { }
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    /// <summary>
    /// Stacks active children in one column, cellHeight apart going down. NGUI's UIGrid lays
    /// children out by its arrangement, cellWidth, cellHeight and maxPerLine settings.
    /// </summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(0, -cellHeight * i++, 0);
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
    public OnInitializeItem onInitializeItem;
    public int minIndex, maxIndex;
    public bool cullContent = true;
    bool mDirty;

    void Start() { WrapContent(); }

    internal override void EnabledSet(bool value) { mDirty |= value; }

    void Update()
    {
        if (mDirty) { mDirty = false; WrapContent(); }
    }

    /// <summary>
    /// Empty here; NGUI reorders the children by position and then wraps them.
    /// </summary>
    public void SortBasedOnScrollMovement() { }

    /// <summary>
    /// Calls onInitializeItem once per child with wrap index i and real index -i. It moves no child
    /// and ignores minIndex, maxIndex and cullContent. NGUI repositions items as the scroll view
    /// moves and derives realIndex from their positions.
    /// </summary>
    public void WrapContent()
    {
        for (int i = 0; i < transform.childCount; i++)
            if (onInitializeItem != null) onInitializeItem(transform.GetChild(i).gameObject, i, -i);
    }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback mCall;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mCall = () => target.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(target, null);
    }

    public void Execute() { mCall(); }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1, delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float tweenFactor;
    float mDirection = 1, mStart;
    bool mPlaying, mBegun;

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        if (!enabled || !mPlaying) mBegun = false;
        enabled = true;
        mPlaying = true;
    }

    public void ResetToBeginning()
    {
        mBegun = false;
        tweenFactor = mDirection < 0 ? 1 : 0;
        Sample(tweenFactor);
    }

    void Update()
    {
        if (!mPlaying) return;
        if (!mBegun) { mBegun = true; mStart = Time.time + delay; }
        if (Time.time < mStart) return;
        tweenFactor = Mathf.Clamp01(tweenFactor + (duration > 0 ? Time.deltaTime / duration : 1) * mDirection);
        Sample(tweenFactor);
        if (tweenFactor == (mDirection > 0 ? 1 : 0))
        {
            mPlaying = false;
            enabled = false;
            foreach (EventDelegate d in onFinished.ToArray()) d.Execute();
        }
    }

    protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;

    public float value
    {
        get { UIWidget w = GetComponent<UIWidget>(); UIPanel p = GetComponent<UIPanel>(); return w != null ? w.alpha : p != null ? p.alpha : 1; }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            UIPanel p = GetComponent<UIPanel>();
            if (w != null) w.alpha = value;
            if (p != null) p.alpha = value;
        }
    }

    protected override void Sample(float factor) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void Sample(float factor) { value = Vector3.Lerp(from, to, factor); }
}

public class TweenSlider : UITweener
{
    public float from, to = 1;

    public float value
    {
        get { UIProgressBar b = GetComponent<UIProgressBar>(); return b != null ? b.value : 0; }
        set { UIProgressBar b = GetComponent<UIProgressBar>(); if (b != null) b.value = value; }
    }

    protected override void Sample(float factor) { value = Mathf.Lerp(from, to, factor); }
}

public static class NGUITools
{
    public static int RandomRange(int min, int max) { return UnityEngine.Random.Range(min, max + 1); }
}

[Serializable]
public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

    public int id16;
    public string name;
    public Slot slot = Slot.None;
    public int minItemLevel = 1, maxItemLevel = 50;
    public string iconName = "";
}

[Serializable]
public class InvGameItem
{
    public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

    int mBaseItemID;
    InvBaseItem mBaseItem;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem bi) { mBaseItemID = id; mBaseItem = bi; }

    public InvBaseItem baseItem { get { return mBaseItem ?? (mBaseItem = InvDatabase.FindByID(mBaseItemID)); } }
    public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}

public class InvDatabase : MonoBehaviour
{
    public int databaseID;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in list)
            if (db.databaseID == (id >> 16))
                foreach (InvBaseItem item in db.items)
                    if (item.id16 == (id & 0xFFFF)) return item;
        return null;
    }
}

public class InvEquipment : MonoBehaviour
{
    InvGameItem[] mItems;

    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (item != null && item.baseItem != null && item.baseItem.slot != slot) return item;
        int i = (int)slot - 1;
        if (i < 0) return item;
        if (mItems == null) mItems = new InvGameItem[Enum.GetValues(typeof(InvBaseItem.Slot)).Length - 1];
        InvGameItem prev = mItems[i];
        mItems[i] = item;
        return prev;
    }

    public InvGameItem Equip(InvGameItem item)
    {
        return item == null || item.baseItem == null ? item : Replace(item.baseItem.slot, item);
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        int i = (int)slot - 1;
        return mItems != null && i >= 0 && i < mItems.Length ? mItems[i] : null;
    }
}

public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;
    readonly List<InvGameItem> mItems = new List<InvGameItem>();

    List<InvGameItem> items { get { while (mItems.Count < maxItemCount) mItems.Add(null); return mItems; } }

    public InvGameItem GetItem(int slot) { return slot >= 0 && slot < items.Count ? items[slot] : null; }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0 || slot >= items.Count) return item;
        InvGameItem prev = items[slot];
        items[slot] = item;
        return prev;
    }
}

public abstract class UIItemSlot : MonoBehaviour
{
    public UISprite icon;
    public UILabel label;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    void Update()
    {
        InvGameItem item = observedItem;
        if (icon != null) icon.spriteName = item != null && item.baseItem != null ? item.baseItem.iconName : "";
        if (label != null) label.text = item != null ? item.name : "";
    }
}
