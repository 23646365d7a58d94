/*
 * Shows a clickable fire icon that follows the same move, fade, hover and click flow as the climb
 * icon, but hands the player a target object. Its collider mirrors the icon system's disabled flag
 * each frame. A -1 reply from the player also disables that system. Update ends by running Over,
 * Exit and Down in order, so clicks are judged on this frame's hover state.
 */
using UnityEngine;

public class FireIcon : MonoBehaviour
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
public GameObject targetObject;
private CircleCollider2D circle;
public IconScaleToCamera scaler;
public AudioClip hoverSound;
public InputManager inputManager;

public void Awake()
{
    // Found in Awake so it is ready before Start. A missing InputManager object throws here.
    inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
}

public void Start()
{
// The hover sound in Over plays through this AudioSource.
gameObject.AddComponent(typeof(AudioSource));
scaler = (IconScaleToCamera)GetComponent("IconScaleToCamera");
circle = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));

player = (Move)GameObject.Find("Player").GetComponent("Move");
on = false;
rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
// The icon starts transparent so it can fade in.
rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0);
wiggleSpeed = Random.Range(1f, 4f);
}

public void Update()
{
// The collider is switched off whenever the system is disabled and back on otherwise.
if (IconSystem.disabled)
    circle.enabled = false;
else
    circle.enabled = true;

if (IconSystem.on == true)
{
transform.position = Vector2.Lerp(transform.position, target.position + (Vector3)offSet, Time.deltaTime * speed);
rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 1, Time.deltaTime * speed));
}

else if (on == false)
{
// When the system is off and the icon is idle, it returns to the system, fades out and stops
// moving toward its target.
transform.position = Vector2.Lerp(transform.position, IconSystem.gameObject.transform.position, Time.deltaTime * speed);
rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 0, Time.deltaTime * speed));
}

else 
{
transform.position = Vector2.Lerp(transform.position, target.position + (Vector3)offSet, Time.deltaTime * speed);
rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 1, Time.deltaTime * speed)); 
}
  
if (on == true)
{
scaler.on = true;
// The target object is passed again every frame while engaged.
player.targetObject = targetObject;

    // A -1 releases the icon and disables the icon system. It also sets 0, so the player then
    // stops at its current x below.
    if (player.nextAction == -1)
    {
        player.targetSet = false;
        IconSystem.disabled = true;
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
rend.color = new Color(Mathf.Lerp(rend.color.r, 0.75f, Time.deltaTime * 4), rend.color.g, rend.color.b);
rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, 0.75f, Time.deltaTime * 4), rend.color.b);
rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, 0.75f, Time.deltaTime * 4));

// A left click while not hovering cancels the fire action.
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
 
// Hovering pulls the tint toward 0.75, and leaving pulls it back to white unless engaged.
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
 
Over ();
Exit ();
Down ();

}

public void Over()
{
	// The hover sound plays once on entry, and only when alpha is above 0.1.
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
    // Engaging needs action 1, the system on and the pointer over the icon.
    if (inputManager.action == 1)
	{
		if (IconSystem.on == true)
	    if (over == true)
    	{
	    	player.targetSet = true;
		    on = true;
	    	player.nextAction = action;
	    	player.targetObject = targetObject;
	    	player.targetPos.x = standPos.position.x;
		}
	}
}
}
