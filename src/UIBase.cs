/*
 * Base for UI panels, with empty virtual hooks for awake, start, update, open and close that
 * subclasses override as needed.
 */
using UnityEngine;


public class UIBase : MonoBehaviour
{
    public virtual void UIAwake() { }

    public virtual void UIStart() { }

    public virtual void UIUpdate() { }

    public virtual void OpenPanel() { }

    public virtual void ClosePanel() { }
}
