/*
 * Destroys its object once the watched renderer shows the sprite named pulse_icon_strip3_2.
 */
using UnityEngine;

public class PulseIcon : MonoBehaviour
{
public SpriteRenderer rend;
	
	public void Start()
	{
	}
	
	public void Update ()
	{
		if (rend.sprite.name == "pulse_icon_strip3_2")
		Destroy(gameObject);
	}
}
