/*
 * Sets this renderer's sorting order from layer once at startup; later changes to layer are not
 * applied.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class LayerSet : MonoBehaviour
{
	public int layer;

	public virtual void Start()
	{
		renderer.sortingOrder = layer;
	}

	public virtual void Main()
	{
	}
}
