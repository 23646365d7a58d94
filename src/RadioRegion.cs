/*
 * Plays a looping transmission that fades in only after the player has stayed inside a rectangle
 * between two markers for waitTime seconds, and fades it out on leaving. Update starts timeCheck
 * on entry and stops it on exit; timeCheck then clears wait to allow the rise. Play-mode setup is
 * guarded, so edit mode only draws the outline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class RadioRegion : MonoBehaviour
{
	private Transform player;

	private FootSteps manager;

	public Transform one;

	public Transform two;

	public AudioClip transmission;

	public float maxVolume;

	public float speed;

	private bool miniWait;

	public float waitTime;

	public bool wait;

	private IEnumerator timer;

	public virtual void Start()
	{
		if (Application.isPlaying)
		{
			player = GameObject.Find("Player").transform;
			manager = (FootSteps)GameObject.Find("FootSteps").GetComponent("FootSteps");
			wait = true;
			audio.volume = 0;
			audio.clip = transmission;
			audio.loop = true;
			audio.Play();
		}
	}

	public virtual void Update()
	{
		if (Application.isPlaying)
		{
			// All four tests are strict, with one as the lower-left corner and two as the
			// upper-right.
			if (!(player.transform.position.x <= one.position.x)
				&& !(player.transform.position.x >= two.position.x)
				&& !(player.transform.position.y >= two.position.y)
				&& !(player.transform.position.y <= one.position.y))
			{
				if (!miniWait)
				{
					miniWait = true;
					timer = timeCheck();
					StartCoroutine(timer);
				}
				if (!wait)
				{
					// With maxVolume 0.8 and speed 0.4, the sound starts after the wait and
					// reaches 0.8 two seconds later. On leaving it falls at 1 per second, so from
					// 0.8 it is silent after 0.8 s.
					audio.volume = Mathf.MoveTowards(audio.volume, maxVolume, Time.deltaTime * speed);
				}
			}
			else
			{
				miniWait = false;
				if (timer != null) StopCoroutine(timer);
				wait = true;
				audio.volume = Mathf.MoveTowards(audio.volume, 0, Time.deltaTime);
			}
		}
		DebugLines();
	}

	/// <summary>
	/// After the delay, the timer unlocks the fade. Leaving stops it, so a timer started by an
	/// earlier stay does nothing.
	/// </summary>
	public virtual IEnumerator timeCheck()
	{
		yield return new WaitForSeconds(waitTime);
		if (miniWait)
		{
			wait = false;
		}
	}

	public virtual void DebugLines()
	{
		Debug.DrawLine(one.position, new Vector2(two.position.x, one.position.y), Color.white);
		Debug.DrawLine(new Vector2(two.position.x, one.position.y), two.position, Color.white);
		Debug.DrawLine(two.position, new Vector2(one.position.x, two.position.y), Color.white);
		Debug.DrawLine(new Vector2(one.position.x, two.position.y), one.position, Color.white);
	}

	public virtual void Main()
	{
	}
}
