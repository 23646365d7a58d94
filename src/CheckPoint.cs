/*
 * Makes this object the player's respawn point while the player is within distance of it, and
 * draws that reach as a diamond for debugging.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class CheckPoint : MonoBehaviour
{
	public Move player;

	public float distance;

	public bool on;

	public virtual void Start()
	{
		player = (Move)GameObject.Find("Player").GetComponent("Move");
	}

	public virtual void Update()
	{
		if (Application.isPlaying)
		{
			// The distance uses x and y only and must be strictly below distance. respawnPoint is
			// rewritten every frame in range and kept after leaving; on drops back to false.
			if (!(Vector2.Distance(player.gameObject.transform.position, transform.position) >= distance))
			{
				on = true;
				player.respawnPoint = transform.position;
			}
			else
			{
				on = false;
			}
		}
		// The diamond meets the circle only at its tips: with distance 2, a player at offset
		// (1.2,1.2) is outside the lines yet in range.
		Debug.DrawLine(new Vector2(transform.position.x - distance, transform.position.y), new Vector2(transform.position.x, transform.position.y + distance), Color.cyan);
		Debug.DrawLine(new Vector2(transform.position.x, transform.position.y + distance), new Vector2(transform.position.x + distance, transform.position.y), Color.cyan);
		Debug.DrawLine(new Vector2(transform.position.x + distance, transform.position.y), new Vector2(transform.position.x, transform.position.y - distance), Color.cyan);
		Debug.DrawLine(new Vector2(transform.position.x, transform.position.y - distance), new Vector2(transform.position.x - distance, transform.position.y), Color.cyan);
	}

	public virtual void Main()
	{
	}
}
