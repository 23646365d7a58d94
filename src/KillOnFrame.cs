/*
 * Destroys this object once its SpriteRenderer shows a sprite whose name equals killFrame, for
 * example when an animation reaches that frame.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class KillOnFrame : MonoBehaviour
{
	public SpriteRenderer rend;

	public string killFrame;

	public virtual void Start()
	{
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	}

	public virtual void Update()
	{
		if (rend.sprite.name == killFrame)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
