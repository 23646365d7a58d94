using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

/// <summary>
/// Shows the card image only once the parent NoteLogic has dried. The parent must have NoteLogic.
/// </summary>
[System.Serializable]
public class ImageLogic : MonoBehaviour
{
	public SpriteRenderer rend;

	public NoteLogic manager;

	public virtual void Start()
	{
		manager = ((NoteLogic)(((Component)base.transform.parent).gameObject.GetComponent("NoteLogic")));
		rend = (SpriteRenderer)((Component)this).GetComponent(typeof(SpriteRenderer));
	}

	public virtual void FixedUpdate()
	{
		if (manager.dry)
		{
			((Renderer)rend).enabled = true;
		}
		else
		{
			((Renderer)rend).enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
