/*
 * Plays background music and sound effects by fixed index into the clip arrays set on the
 * component, and skips playback while a source is disabled.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
	public AudioSource mBgmSource;
	public AudioSource mEffectSource;

	public AudioClip[] mBgmResources;
	public AudioClip[] mEffectResources;

	void Awake()
	{

		DontDestroyOnLoad (this.gameObject);
	}
	/// <summary>
	/// sndType indexes mBgmResources; index 0 is the hall track and 1 the in-game track.
	/// </summary>
	void OnBGM(int sndType)
	{
		if(mBgmSource.enabled == true)
		{

		mBgmSource.clip = mBgmResources[sndType];
		mBgmSource.Play();
		}
	}
	void OnEffect(int sndType)
	{
		if(mEffectSource.enabled == true)
		{

			// PlayOneShot lets effects overlap without changing the source's clip.
			mEffectSource.PlayOneShot(mEffectResources[sndType]);
		}
	}
	/// <summary>
	/// Disabling the sources makes later OnBGM and OnEffect calls play nothing.
	/// </summary>
	public void SetAudioSources(bool isActive)
	{
		mBgmSource.enabled = isActive;
		mEffectSource.enabled = isActive;
	}

	public void StopBgm()
	{
		mBgmSource.Stop ();
	}
	public void PlayHallBgm()
	{
		OnBGM (0);
	}
	public void PlayInGameBgm()
	{
		OnBGM (1);
	}

	
	public void PlayBtnSound()
	{
		OnEffect (0);
	}
	public void PlayExplosionSound()
	{
		OnEffect (1);
	}
	public void PlayMon1Sound()
	{
		OnEffect (2);
	}
	public void PlayMon2Sound()
	{
		OnEffect (3);
	}

	public void PlayCardSound()
	{
		OnEffect (4);
	}

	public void PlayYelling()
	{
		OnEffect (5);
	}

}
