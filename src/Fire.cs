/*
 * Keeps the animation and sitButton.shutDown in step with lit, reapplying the state on every
 * physics step; ON lights the fire.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Fire : MonoBehaviour
{
	private SpriteRenderer rend;

	private Animator control;

	public bool lit;

	public Sprite offImage;

	public IconSystem sitButton;

	public virtual void Start()
	{
		control = (Animator)GetComponent(typeof(Animator));
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		// Starting frozen on offImage shows a still sprite rather than the first animation frame.
		control.enabled = false;
		control.speed = 0;
		rend.sprite = offImage;
	}

	public virtual void FixedUpdate()
	{
		if (lit)
		{
			sitButton.shutDown = false;
			control.enabled = true;
			control.speed = 0.5f;
		}
		else
		{
			sitButton.shutDown = true;
			control.speed = 0;
			control.enabled = false;
			rend.sprite = offImage;
		}
	}

	public virtual void ON()
	{
		lit = true;
	}

	public virtual void Main()
	{
	}
}
