/*
 * Locks and unlocks UI input on the root camera around a busy indicator. Input is locked from
 * Intialization until Begin. After that, OpenIndicator locks it, and either CloseIndicator or
 * ClosePanel unlocks it.
 */
using UnityEngine;

public class IndicatorMgr : AdvanceManager
{
    public UICamera thisUIRootCam;

    public IndicatorMgr() : base(){}

    public override void Intialization()
    {
        TouchLock(true);
    }

    public override void Begin()
    {
        TouchLock(false);
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        TouchLock(false);
    }


    private void CloseInvoker()
    {
        this.ClosePanel(false);
    }

    private void TouchLock(bool isLock)
    {
        // Touch and mouse are switched together, so one flag blocks both kinds of input.
        thisUIRootCam.useTouch = !isLock;
        thisUIRootCam.useMouse = !isLock;
    }

    public void OpenIndicator(Vector3 pos)
    {
        OpenIndicator(pos, "Connect...");
    }

    public void OpenIndicator(Vector3 pos, string message)
    {
        TouchLock(true);

        PlayIndicator(pos);
    }

    public void CloseIndicator()
    {
        CloseInvoker();
    }

    private void PlayIndicator(Vector3 pos)
    {
    }
}
