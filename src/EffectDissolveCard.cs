/*
 * Animates a card dissolving and tells listeners when it is finished. Ready and Active reset the
 * renderer material's "_DissolvePower" to 0.65 and show the particle effect. Active then starts a
 * coroutine that lowers the power each fixed step until it falls below 0.2, then raises
 * EffectEndEvent.
 */
using System.Collections;
using UnityEngine; // Core Unity Engine library

public class EffectDissolveCard : MonoBehaviour
{
	public Renderer mainMater;
	public float dissolveSpeed = 0.5f;
	public Shader dissolveShader;
	public Texture2D dissolvePattern;
	public Color dissolveEmissionColor;
	private float sliceAmount = 0;
	private bool dissolve = false;

	public ParticleComponent CardPassiveEffect;

	public void Init()
	{
		CardPassiveEffect.Init();
		gameObject.SetActive(true);
	}

	public void Ready()
	{
		gameObject.SetActive(true);
		if(!CardPassiveEffect.gameObject.activeInHierarchy)
		{
			CardPassiveEffect.gameObject.SetActive(true);
		}
		mainMater.material.SetFloat("_DissolvePower", 0.65f);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void Active()
	{
		// dissolve is true only while EffectActive runs, so a second Active call during a dissolve
		// is ignored.
		if(!dissolve)
		{
			gameObject.SetActive(true);
			CardPassiveEffect.clear();
			mainMater.material.SetFloat("_DissolvePower", 0.65f);

			// Reset variables
			sliceAmount = 0;
			if(!CardPassiveEffect.gameObject.activeInHierarchy)
			{
				CardPassiveEffect.gameObject.SetActive(true);
			}
			StartCoroutine(EffectActive());
		}
	}

	IEnumerator EffectActive()
	{
		CardPassiveEffect.play();

		dissolve = true;
		while(dissolve)
		{
			sliceAmount -= Time.deltaTime * dissolveSpeed;
			// The power falls by sin(0.9), about 0.783, per unit of sliceAmount. With
			// dissolveSpeed 0.5 it drops about 0.39 per second and passes 0.2 after roughly 1.15
			// seconds of accumulated deltaTime.
			mainMater.material.SetFloat ("_DissolvePower", 0.65f + Mathf.Sin(0.9f) * sliceAmount);
			
			// Reads back the value just written, so the stop test uses exactly what the shader
			// received.
			if(mainMater.material.GetFloat("_DissolvePower") < 0.2f)
			{
				dissolve = false;
			}
			yield return new WaitForFixedUpdate(); 
		}
		
		// Call the event
		if(EffectEndEvent != null)
		{
			EffectEndEvent();
		}
		yield return null;
	}
	
	public delegate void EffectEnd();
	public event EffectDissolveCard.EffectEnd EffectEndEvent;
}
