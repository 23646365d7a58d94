/*
 * Pulls the seven ambient volumes held by MusicManager toward this region's own levels while the
 * player stands inside a rectangle set by two marker transforms; MusicManager then applies them to
 * its audio sources. Leaving does not reset them, so they stay where the last region left them.
 * The outline is drawn every frame, in edit mode as well.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;


[System.Serializable]
[ExecuteInEditMode]
public class AudioRegion : MonoBehaviour
{
	private Transform player;

	private MusicManager manager;

	public Transform one;

	public Transform two;

	public float lightIndoorRain;

	public float lightOutdoorRain;

	public float heavyIndoorRain;

	public float heavyOutdoorRain;

	public float birds;

	public float crickets;

	public float frogs;

	public float speed;

	public virtual void Start()
	{
		player = GameObject.Find("Player").transform;
		manager = (MusicManager)GameObject.Find("MusicManager").GetComponent("MusicManager");
	}

	public virtual void Update()
	{
		if (Application.isPlaying)
		{
			// All four tests are strict, with one as the lower-left corner and two as the
			// upper-right. With one at (0,0) and two at (10,5), a player at (3,2) passes, but one
			// at (10,2) does not.
			if (!(player.transform.position.x <= one.position.x))
			{
				if (!(player.transform.position.x >= two.position.x))
				{
					if (!(player.transform.position.y >= two.position.y))
					{
						if (!(player.transform.position.y <= one.position.y))
						{
							Volume();
						}
					}
				}
			}
		}
		DebugLines();
	}

	public virtual void Volume()
	{
		// MoveTowards moves at most Time.deltaTime * speed per frame, so a full swing from 0 to 1
		// takes 1/speed seconds; speed 0.5 takes 2 s.
		manager.lightIndoorRainVolume = Mathf.MoveTowards(manager.lightIndoorRainVolume, lightIndoorRain, Time.deltaTime * speed);
		manager.lightOutdoorRainVolume = Mathf.MoveTowards(manager.lightOutdoorRainVolume, lightOutdoorRain, Time.deltaTime * speed);
		manager.heavyIndoorRainVolume = Mathf.MoveTowards(manager.heavyIndoorRainVolume, heavyIndoorRain, Time.deltaTime * speed);
		manager.heavyOutdoorRainVolume = Mathf.MoveTowards(manager.heavyOutdoorRainVolume, heavyOutdoorRain, Time.deltaTime * speed);
		manager.birdsVolume = Mathf.MoveTowards(manager.birdsVolume, birds, Time.deltaTime * speed);
		manager.cricketsVolume = Mathf.MoveTowards(manager.cricketsVolume, crickets, Time.deltaTime * speed);
		manager.frogsVolume = Mathf.MoveTowards(manager.frogsVolume, frogs, Time.deltaTime * speed);
	}

	public virtual void DebugLines()
	{
		Color32 color = default(Color32);
		color.a = 255;
		color.r = 255;
		color.g = 195;
		color.b = 0;
		Debug.DrawLine(one.position, new Vector2(two.position.x, one.position.y), color);
		Debug.DrawLine(new Vector2(two.position.x, one.position.y), two.position, color);
		Debug.DrawLine(two.position, new Vector2(one.position.x, two.position.y), color);
		Debug.DrawLine(new Vector2(one.position.x, two.position.y), one.position, color);
	}

	public virtual void Main()
	{
	}
}
