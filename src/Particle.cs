/*
 * Makes one falling particle with a random size, x offset, speed and z angle; it moves straight
 * down and rerolls all of these on the spawn line when the ground check hits.
 */
using UnityEngine;

[System.Serializable]
public class Particle : MonoBehaviour
{
    private float speed;
    private bool ground;
    private SpriteRenderer rend;
    
    public virtual void Start()
    {        
        renderer.material.color = Color.blue;
        Vector3 scale = transform.localScale;
        // Integer Range excludes its max, so the width is 1 to 5, and it is then copied to y for a
        // square scale.
        scale.x = Random.Range(1, 6);
        transform.localScale = scale;
        scale = transform.localScale;
        scale.y = transform.localScale.x;
        transform.localScale = scale;
        //SPAWN ANYWHERE ON THE X AXIS
        transform.localPosition = new Vector2(Random.Range(-100, 101), 0);
        //GIVE IT A RANDOM SPEED
        speed = Random.Range(300, 401);
        //Angle it differently
        Vector3 angles = transform.eulerAngles;
        angles.z = Random.Range(0, 361);
        transform.eulerAngles = angles;
    }

    /// <summary>
    /// Ground is a 2-unit horizontal linecast through the particle's centre against the Ground
    /// layer only, tested before this frame's move.
    /// </summary>
    public virtual void Update()
    {
        //DETECT GROUND
        ground = Physics2D.Linecast(new Vector2(transform.position.x - 1, transform.position.y), new Vector2(transform.position.x + 1, transform.position.y), 1 << LayerMask.NameToLayer("Ground"));

        //MOVE DOWNWARD
        Vector3 position = transform.position;
        // Speed is in units per second, e.g. 350 on a 0.02 s frame moves 7 units.
        position.y = transform.position.y - Time.deltaTime * speed;
        transform.position = position;

        //RESPAWN
        if (ground == true)
        {
            //CHANGE POINT OF SPAWN
            transform.localPosition = new Vector2(Random.Range(-100, 101), 0);
            Vector3 scale = transform.localScale;
            // Respawned particles are smaller than at start, with a width of 1 or 2.
            scale.x = Random.Range(1, 3);
            transform.localScale = scale;
            scale = transform.localScale;
            scale.y = transform.localScale.x;
            transform.localScale = scale;
            //CHANGE THE SPEED
            speed = Random.Range(300, 401);
            //Angle it differently
            Vector3 angles = transform.eulerAngles;
            angles.z = Random.Range(0, 361);
            transform.eulerAngles = angles;
        }
    }
}
