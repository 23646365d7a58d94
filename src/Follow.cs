/*
 * Moves and zooms the camera in LateUpdate, after other scripts have moved their objects this
 * frame. It either chases target plus an eased offset or heads to the fixed lookPos.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class Follow : MonoBehaviour
{
	public Transform target;

	public bool follow;

	public bool snap;

	public float speed;

	public Vector2 offSet;

	public Vector2 lookPos;

	public float zoom;

	public float zoomSpeed;

	public Vector2 targetOffSet;

	public Camera paralax;

	public float offSpeed;

	public bool shake;

	public int shakePower;

	public Vector2 lastShake;

	public Move player;

	public virtual void Start()
	{
		player = (Move)GameObject.Find("Player").GetComponent("Move");
		lastShake.x = 0;
		lastShake.y = 0;
		offSpeed = 2;
		shake = false;
	}

	public virtual void LateUpdate()
	{
		// Ties the parallax camera's field of view to the orthographic size; a size of 5 gives 2.
		paralax.fieldOfView = camera.orthographicSize / 2.5f;
		// Lerping by Time.deltaTime times a rate closes a fixed share of the gap each frame, for
		// example 4 % at rate 2 and 50 frames per second, so values ease in.
		offSet = Vector2.Lerp(offSet, targetOffSet, Time.deltaTime * offSpeed);
		camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, zoom, Time.deltaTime * zoomSpeed);
		
		if (Input.GetKey(KeyCode.Escape))
		{
		}
		if (Input.GetKeyDown("r"))
		{
		}
		if (follow)
		{
			if (snap)
			{
				transform.position = target.gameObject.transform.position + (Vector3)offSet;
			}
			else
			{
				transform.position = Vector2.Lerp(transform.position, target.position + (Vector3)offSet, Time.deltaTime * speed);
				if (shake)
				{
					// While shaking, the camera is pinned to where shaking began and jittered by
					// whole units. Integer Random.Range excludes its upper bound, so shakePower 2
					// gives offsets from -2 to 2.
					transform.position = lastShake;
					lastShake = transform.position;
					Vector3 shaken = transform.position;
					shaken.x = transform.position.x + UnityEngine.Random.Range(-shakePower, shakePower + 1);
					transform.position = shaken;
					shaken = transform.position;
					shaken.y = transform.position.y + UnityEngine.Random.Range(-shakePower, shakePower + 1);
					transform.position = shaken;
				}
				else
				{
					lastShake = transform.position;
				}
			}
		}
		else
		{
			if (snap)
			{
				transform.position = lookPos;
			}
			else
			{
				transform.position = Vector2.Lerp(transform.position, lookPos, Time.deltaTime * speed);
			}
		}
		Vector3 position = transform.position;
		// The Vector2 Lerps above drop z, so it is set back to -10 to hold the camera at a fixed
		// depth.
		position.z = -10;
		transform.position = position;
	}

	public virtual void Main()
	{
	}
}
