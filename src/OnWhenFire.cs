/*
 * Each frame, shows this sprite only while fire.lit is true and hides it otherwise.
 */
using UnityEngine;

[System.Serializable]
public class OnWhenFire : MonoBehaviour 
{
	public SpriteRenderer rend;
	
	public Fire fire;
	
	public virtual void Start()
	{
		rend = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
	}
	
	public virtual void Update()
	{
		if(fire.lit == true) rend.enabled = true;
		else rend.enabled = false;	
	}
}
