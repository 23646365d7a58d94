/*
 * Sets this renderer's sorting order from layer when the script starts, including in edit mode, so
 * the order shows without entering play mode.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class LayerSetEditor : MonoBehaviour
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
