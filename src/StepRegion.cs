/*
 * While the player is inside a rectangle spanned by two markers, writes this region's type into
 * the FootSteps component every frame. The value stays after leaving until another region
 * overwrites it. The red outline is drawn in edit mode as well.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class StepRegion : MonoBehaviour
{
	private Transform player;

	private FootSteps manager;

	public Transform one;

	public Transform two;

	public int type;

	public virtual void Start()
	{
		player = GameObject.Find("Player").transform;
		manager = (FootSteps)GameObject.Find("FootSteps").GetComponent("FootSteps");
	}

	public virtual void Update()
	{
		if (Application.isPlaying)
		{
			// The bounds are exclusive and need one at the lower-left and two at the upper-right.
			// Where regions overlap, whichever one updates last in the frame sets the type.
			if (!(player.transform.position.x <= one.position.x))
			{
				if (!(player.transform.position.x >= two.position.x))
				{
					if (!(player.transform.position.y >= two.position.y))
					{
						if (!(player.transform.position.y <= one.position.y))
						{
							StepSet();
						}
					}
				}
			}
		}
		DebugLines();
	}

	public virtual void StepSet()
	{
		manager.type = type;
	}

	public virtual void DebugLines()
	{
		Debug.DrawLine(one.position, new Vector2(two.position.x, one.position.y), Color.red);
		Debug.DrawLine(new Vector2(two.position.x, one.position.y), two.position, Color.red);
		Debug.DrawLine(two.position, new Vector2(one.position.x, two.position.y), Color.red);
		Debug.DrawLine(new Vector2(one.position.x, two.position.y), one.position, Color.red);
	}

	public virtual void Main()
	{
	}
}
