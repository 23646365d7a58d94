/*
 * Holds a target volume for each of seven ambient audio sources and copies those values onto the
 * sources every frame. Other components, such as AudioRegion, write the fields and never touch the
 * sources directly.
 */
using System;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class MusicManager : MonoBehaviour
{
	public AudioSource lightIndoorRain;

	public float lightIndoorRainVolume;

	public AudioSource lightOutdoorRain;

	public float lightOutdoorRainVolume;

	public AudioSource heavyIndoorRain;

	public float heavyIndoorRainVolume;

	public AudioSource heavyOutdoorRain;

	public float heavyOutdoorRainVolume;

	public AudioSource birds;

	public float birdsVolume;

	public AudioSource crickets;

	public float cricketsVolume;

	public AudioSource frogs;

	public float frogsVolume;

	public AudioListener listen;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Unity sets no Update order between scripts, so a value a region writes this frame may
		// reach its source only on the next frame.
		lightIndoorRain.volume = lightIndoorRainVolume;
		lightOutdoorRain.volume = lightOutdoorRainVolume;
		heavyIndoorRain.volume = heavyIndoorRainVolume;
		heavyOutdoorRain.volume = heavyOutdoorRainVolume;
		birds.volume = birdsVolume;
		crickets.volume = cricketsVolume;
		frogs.volume = frogsVolume;
	}

	public virtual void Main()
	{
	}
}
