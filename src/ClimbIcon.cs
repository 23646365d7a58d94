/*
 * Shows a clickable climb icon that glides out of its icon system and, once clicked, steers the
 * player to a stand point for a climb. Each frame Update moves and fades the icon, passes the grab
 * point and climb facing to the player while engaged, tints it, then runs Over, Exit and Down in
 * that order. The player's nextAction is a shared handshake: Down sets it to this icon's action,
 * and a reply of 0 or -1 makes the icon let go.
 */
using UnityEngine;

public class ClimbIcon : MonoBehaviour
{
private SpriteRenderer rend;
public IconSystem IconSystem;
public int action;
public Transform target;
public float speed;
private float wiggleSpeed;
private Vector2 offSet;
private bool on;
private bool over;
private Move player;
public Transform standPos;
public Transform GrabPos;
public CircleCollider2D clickable;
private CircleCollider2D circle;
public int climbLook;
public IconScaleToCamera scaler;
public AudioClip hoverSound;
public InputManager inputManager;

public void Awake()
{
    // Found in Awake so it is set before any Start runs; if no object named InputManager exists,
    // this line throws.
    inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
}

public void Start()
{
// Over plays the hover sound through the audio property, which needs this AudioSource.
gameObject.AddComponent(typeof(AudioSource));
scaler = (IconScaleToCamera)GetComponent("IconScaleToCamera");
// clickable and circle both get the first CircleCollider2D on the object, so they are the same
// collider.
clickable = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
circle = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));

player = (Move)GameObject.Find("Player").GetComponent("Move");
on = false;
rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
// The icon starts fully transparent and fades in from its system.
rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0);
wiggleSpeed = Random.Range(1f, 4f);
}

public void Update()
{
if (IconSystem.on == true)
{
// The lerp factor is deltaTime times speed: with speed 5 at 60 fps, each frame closes about 8% of
// the remaining gap.
transform.position = Vector2.Lerp(transform.position, target.position + (Vector3)offSet, Time.deltaTime * speed);
rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 1, Time.deltaTime * speed));
clickable.enabled = true;
}

else if (on == false)
{
// With the system off and the icon not engaged, it slides back into the system, fades out and
// stops taking clicks.
transform.position = Vector2.Lerp(transform.position, IconSystem.gameObject.transform.position, Time.deltaTime * speed);
rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 0, Time.deltaTime * speed));
clickable.enabled = false;
}

else 
{
// An engaged icon stays out and visible even after the system turns off.
transform.position = Vector2.Lerp(transform.position, target.position + (Vector3)offSet, Time.deltaTime * speed);
rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 1, Time.deltaTime * speed));
clickable.enabled = true; 

}


	
// This applies only when the icon is above the player: modes 2 and 3 disable the system and other
// modes enable it. Below the player the flag is left as it was.
if (player.gameObject.transform.position.y < transform.position.y)
		if (player.mode == 2 || player.mode == 3)
                IconSystem.disabled = true;
		else
		        IconSystem.disabled = false;
	
  
if (on == true)
{
scaler.on = true;
player.climbLook = climbLook;
player.climbGrabPos = GrabPos;

    // A -1 from the player clears the target and releases the icon. It also sets 0, so the next
    // check stops the player where it stands.
    if (player.nextAction == -1)
    {
        player.targetSet = false;
        on = false;
        player.nextAction = 0;
    }
    if (player.nextAction == 0)
    {
        player.targetPos.x = player.gameObject.transform.position.x;
        on = false;
    }
// Skipped once the checks above let go, so their stop in place holds.
if (on) player.targetPos.x = standPos.position.x;
// An engaged icon eases toward a 0.75 grey, one channel per assignment, at rate 4.
rend.color = new Color(Mathf.Lerp(rend.color.r, 0.75f, Time.deltaTime * 4), rend.color.g, rend.color.b);
rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, 0.75f, Time.deltaTime * 4), rend.color.b);
rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, 0.75f, Time.deltaTime * 4));

// A left click anywhere off the icon cancels the climb.
if(over == false)
if(Input.GetMouseButtonDown(0))
{
player.targetSet = false;
on = false;
player.nextAction = 0;
}

}

 else if (over == false)
{
    scaler.on = false;
rend.color = new Color(Mathf.Lerp(rend.color.r, 1f, Time.deltaTime * 4), rend.color.g, rend.color.b);
rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, 1f, Time.deltaTime * 4), rend.color.b);
rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, 1f, Time.deltaTime * 4));
}

if (over == true)
{
rend.color = new Color(Mathf.Lerp(rend.color.r, 0.75f, Time.deltaTime * 4), rend.color.g, rend.color.b);
rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, 0.75f, Time.deltaTime * 4), rend.color.b);
rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, 0.75f, Time.deltaTime * 4));
}

else if (on == false)
{
rend.color = new Color(Mathf.Lerp(rend.color.r, 1f, Time.deltaTime * 4), rend.color.g, rend.color.b);
rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, 1f, Time.deltaTime * 4), rend.color.b);
rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, 1f, Time.deltaTime * 4));
}

// Over can set the hover flag before Exit clears it once the select position leaves. Down reads
// the result of both.
Over ();
Exit ();
Down ();

}

public void Over()
{
	// The hover sound plays only on entry, and only if the icon's alpha is above 0.1.
	if (circle.bounds.Contains(inputManager.selectPos))
	{
		if (over == false)
if (rend.color.a > 0.1f)
{
audio.volume = 0.05f;
audio.PlayOneShot(hoverSound);
}
        
		over = true;
		scaler.on = true;
	}
}

public void Exit()
{
	if (!circle.bounds.Contains(inputManager.selectPos))
	{
		over = false;
		if (on == false)
        scaler.on = false;
	}
}

public void Down()
{
    // Engaging needs action 1 from the input manager, the system on and the pointer over the icon.
    // It then hands the player the action, facing, grab point and stand x.
    if (inputManager.action == 1)
	{
		if (IconSystem.on == true)
	    if (over == true)
    	{
	    	player.targetSet = true;
		    on = true;
	    	player.nextAction = action;
	    	player.climbLook = climbLook;
	    	player.climbGrabPos = GrabPos;
	    	player.targetPos.x = standPos.position.x;
		}
	}
}
}
