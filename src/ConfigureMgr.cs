/*
 * Runs the settings screen. Opening the panel shows whether background music is on. SetSound
 * switches every audio source and updates the label together, and the hall music restarts when
 * sound is turned on. The panel starts closed through Begin.
 */
using UnityEngine;

public class ConfigureMgr : AdvanceManager
{
    public GameObject ThisPanel;
    public UILabel soundLabel;

    public ConfigureMgr() : base(){}

    public override void Intialization()
    {
    }

    public override void Begin()
    {
        ClosePanel(false);
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        ThisPanel.SetActive(true);
        soundLabel.text = Singleton<SoundManager>.Instance.mBgmSource.enabled ? "ON" : "OFF";
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    // "1" turns the sound on, anything else off; the hall music starts again when it comes back on.
    public void SetSound(string isOn)
    {
        bool isActive = isOn == "1";
        Singleton<SoundManager>.Instance.SetAudioSources(isActive);
        if (isActive)
            Singleton<SoundManager>.Instance.PlayHallBgm();

        soundLabel.text = isActive ? "ON" : "OFF";
    }
}
