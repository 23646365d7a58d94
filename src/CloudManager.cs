using UnityEngine;


/// <summary>
/// Shared bounds for its cloud platforms, reporting whether the player is inside and on which side
/// of midPoint.
/// </summary>
[System.Serializable]
public class CloudManager : MonoBehaviour 
{
	//TAKE 4 TRANSFORMS
	public Transform left;
	
	public Transform right;
	
	public Transform up;
	
	public Transform down;
	
	public Transform midPoint;
	
	//CHECK IF PLAYER IS WITHIN THE AREA
	public bool within;
	//CHECK IF THE PLAYER WENT TO THE LEFT SIDE OR RIGHT SIDE
	
	public int direction;
	
	private Move player;
	
	private Transform playerPos;
	

	public virtual void Start ()
	{
		player = GameObject.Find("Player").GetComponent("Move") as Move;
		playerPos = GameObject.Find("Player").transform;
		direction = 1;
	}
	
	public virtual void Update ()
	{
		
		// Edges are exclusive, so a player on a border counts as outside.
		if(playerPos.position.x <= left.position.x)
		{
			//NOT WITHIN THE BOUNDS
			within = false;
		}
		else if(playerPos.position.x >= right.position.x)
		{
			//NOT WITHIN THE BOUNDS
			within = false;
		}
   
		else if(playerPos.position.y >= up.position.y)
		{
			//NOT WITHIN THE BOUNDS
			within = false;
		}
		else if(playerPos.position.y <= down.position.y)
		{
			//NOT WITHIN THE BOUNDS
			within = false;
		}
		
		else within = true;
		
		//CHECK WITHIN SIDES
		if(within == true) 
		{
			// direction keeps its last value while the player is outside.
			if(playerPos.position.x < midPoint.position.x) direction = -1;
			else direction = 1;
		}
	}
}
