/*
 * Shows this sprite only while the NoteLogic on the parent reports its card as dry, checking once
 * per physics step.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class ImageLogic : MonoBehaviour
{
	public SpriteRenderer rend;

	public NoteLogic manager;

	public virtual void Start()
	{
		manager = (NoteLogic)transform.parent.gameObject.GetComponent("NoteLogic");
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	}

	public virtual void FixedUpdate()
	{
		if (manager.dry)
		{
			rend.enabled = true;
		}
		else
		{
			rend.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
