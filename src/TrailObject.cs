using UnityEngine;

/// <summary>
/// Pooled trail ghost whose state lives in its name: TrailObjectStart, then TrailObjectUsed, then
/// TrailObjectAvailable.
/// </summary>
[System.Serializable]
public class TrailObject : MonoBehaviour
{
    private Transform player;

    private SpriteRenderer display;

    public SpriteRenderer rend;

    public virtual void Start()
    {
        //SET UP THE DEFAULT STATE
        Color color = rend.color;
        color.a = 0;
        rend.color = color;
        //FIND THE PLAYER
        player = GameObject.Find("Player").transform;
        // Needs objects named Player and Display in the scene; Find throws on a missing one when
        // .transform or GetComponent is used.
        display = GameObject.Find("Display").GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
    }

    public virtual void Update()
    {
        if (transform.name == "TrailObjectStart")
        {
            //TURN ON THE SPRITE
            Color color = rend.color;
            color.a = 1;
            rend.color = color;
            //KEEP THE SAME SPRITE AS THE DISPLAY
            rend.sprite = display.sprite;
            //COPY THE PLAYERS POSITION
            transform.position = player.position;
            //NOTICE WE DONT COPY THE ROTATION BECAUSE THIS CHARACTER HAS A FIXED RIGGID BODY ROTATION
            //COPY THE LOCAL SCALE
            Vector3 scale = transform.localScale;
            scale.x = player.localScale.x;
            transform.localScale = scale;
            // Renaming here lets the fade block below run in the same frame.
            transform.name = "TrailObjectUsed";
        }
        if (transform.name == "TrailObjectUsed")
        {
            //FADE
            Color c = rend.color;
            c.a = Mathf.MoveTowards(rend.color.a, 0, Time.deltaTime * 4);
            rend.color = c;
            //UPDATE THE NAME WHEN DONE
            if (rend.color.a == 0) transform.name = "TrailObjectAvailable";
        }
    }
}
