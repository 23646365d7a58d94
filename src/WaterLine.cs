/*
 * Moves a vertical water stream between source and end and stretches the visual between them.
 * While pour is set, end runs down from the source to its start height. While fall is set, both
 * drop there, clearing pour and arming reset. When end lies between the player's markers, a player
 * in range holds it up with the umbrella or is set to mode -10 unless holdDeath or noDeath is set.
 * Otherwise end eases back to its start height.
 */
using UnityEngine;

[System.Serializable]
public class WaterLine : MonoBehaviour
{
    public Transform source;
    public Transform end;
    public Transform visual;

    private Move player;
    private Transform playerPos;

    public float xRange;
    private float savePos;
    public float height;

    public bool pour;
    public bool fall;
    public bool reset;

    private Vector2 saveSource;
    private Vector2 saveEnd;

    public bool umbrella;
    public bool holdDeath;
    public bool aboveDeath;

    public float fallSpeed;
    public bool noDeath;

    public SpriteRenderer trailObj;
    public SpriteRenderer splashObj;

    public GameObject endSplash;

    public AudioSource sourceSound;
    public AudioClip groundSound;
    public AudioClip umbrellaSound;

    public virtual void Start()
    {
        umbrella = false;
        // Starting speed; each moving branch adds to it per second until its target is reached,
        // then resets it, so the stream accelerates.
        fallSpeed = 350;

        //SAVE SOURCE POS s
        saveSource = source.position;
        //SAVE END POS
        saveEnd = end.position;

        // Start height of end, the same value saveEnd.y holds; the idle branches return end here.
        savePos = end.transform.position.y;

        player = GameObject.Find("Player").GetComponent("Move") as Move;
        playerPos = GameObject.Find("Player").transform;
    }

    /// <summary>
    /// Changes only the y of the position and keeps x and z.
    /// </summary>
    private void SetY(Transform target, float y)
    {
        Vector3 position = target.transform.position;
        position.y = y;
        target.transform.position = position;
    }

    public virtual void Update()
    {
        //MANAGE VISUAL WATER
        SetY(visual, (source.position.y + end.position.y) / 2);
        // The visual sits at the midpoint and its y scale equals the gap, e.g. source y 200 and
        // end y 0 give y 100 and scale 200.
        Vector3 scale = visual.localScale;
        scale.y = Vector2.Distance(source.position, end.position);
        visual.localScale = scale;

        //CHECK IF THE PLAYER IS ABOVE THE WATER
        if (aboveDeath == true)
        {
            // With aboveDeath on, a player above the source or below the end sets holdDeath, which
            // blocks the death below.
            if (player.transform.position.y > source.position.y || player.transform.position.y < end.position.y)
                holdDeath = true;

            else
                holdDeath = false;
        }

        //MOUSE DOWN BEHAVIOR
        if (pour == true)
        {
            //Keep rainlike behavior
            if (reset == true)
            {
                // Reset is armed by the fall branch, so a new pour cancels fall and snaps end back
                // to the source height to restart from the top.
                fall = false;
                SetY(end, saveSource.y);
                reset = false;
            }
            //SOURCE STAYS STATIC
            SetY(source, saveSource.y);

            SetY(end, Mathf.MoveTowards(end.transform.position.y, saveEnd.y, Time.deltaTime * fallSpeed));

            

            //CHECK FOR GROUND
            if (end.transform.position.y == saveEnd.y) splashObj.enabled = true;


            // While end is still travelling, the speed grows by 1000 per second, e.g. 20 on a 0.02
            // s frame; on arrival it drops to 500.
            if(end.transform.position.y != saveEnd.y) fallSpeed = fallSpeed + Time.deltaTime * 1000;
            else fallSpeed = 500;

        }


        //MOUSE UP
        if (fall == true)
        {
            // Fall wins over pour: clearing pour stops the branch above next frame.
            pour = false;
            reset = true;
            //FOLLOW FASTER
            SetY(source, Mathf.MoveTowards(source.transform.position.y, saveEnd.y, Time.deltaTime * fallSpeed));

            //FOLLOW FASTER
            SetY(end, Mathf.MoveTowards(end.transform.position.y, saveEnd.y, Time.deltaTime * fallSpeed));

            if(source.transform.position.y != saveEnd.y)
            {
                fallSpeed = fallSpeed + Time.deltaTime * 1000;
                trailObj.enabled = true;
            }
            else
            {
                // The splash spawns only on the first frame the source arrives, because trailObj
                // is turned off right after; it is placed 55 units above end.
                if (trailObj.enabled == true)
                Instantiate(endSplash, new Vector2(end.transform.position.x, end.transform.position.y + 55), transform.rotation);
                
                trailObj.enabled = false;
                //REMOVE SPLASH SPRITE
                splashObj.enabled = false;
                fallSpeed = 500;
            }
        }

        //Check if the end of the line is within the playable bounds
        if ((end.position.x < player.right.position.x && end.position.x > player.left.position.x) || (end.position.x > player.right.position.x && end.position.x < player.left.position.x))
        {
            //CHECK FOR PLAYER ATTACK
            if ((player.mode == 0 || player.mode == 1) && player.transform.position.y < source.position.y && player.transform.position.y > saveEnd.y)
            {
                //CANCEL IF PLAYER TOUCHES WATER
                if (player.umbrella == true)
                {
                    //KEEP THE END ON CHARACTER HEAD
                    SetY(end, playerPos.position.y + 28);
                    // The clip is swapped and started only once, so holding the umbrella does not
                    // restart the sound every frame.
                    if(sourceSound.audio.clip != umbrellaSound)
                    {
                        sourceSound.audio.clip = umbrellaSound;
                        sourceSound.audio.Play();
                    }

                    splashObj.enabled = true;
                    umbrella = true;
                }   //DIE
                else if (holdDeath == false && noDeath == false) 
                    player.mode = -10;
            }
            else
            {

                // With neither pour nor fall set, end eases back to savePos, speeding up by 300
                // per second with the splash and sound off until it lands.
                if (pour == false && fall == false)
                {
                    umbrella = false;

                    //INSTEAD DROP
                    SetY(end, Mathf.MoveTowards(end.transform.position.y, savePos, Time.deltaTime * fallSpeed));

                    if (end.transform.position.y != savePos)
                    {
                        fallSpeed = fallSpeed + Time.deltaTime * 300;
                        splashObj.enabled = false;
                        sourceSound.audio.Stop();
                    }
                    else
                    {
                        // Once landed, speed resets to 325, the splash shows, and the ground clip
                        // starts only if nothing is playing.
                        fallSpeed = 325;
                        splashObj.enabled = true;
                        if (!sourceSound.audio.isPlaying)
                        {
                            sourceSound.audio.clip = groundSound;
                            sourceSound.audio.Play();
                        }
                            

                    }
                }
            }
        }
        else
        {
            // Same idle return as above, used when end is outside the player's left and right
            // markers.
            if (pour == false && fall == false)
            {
                umbrella = false;

                //INSTEAD DROP
                SetY(end, Mathf.MoveTowards(end.transform.position.y, savePos, Time.deltaTime * fallSpeed));

                if (end.transform.position.y != savePos)
                {
                    sourceSound.audio.Stop();
                    fallSpeed = fallSpeed + Time.deltaTime * 300;
                    splashObj.enabled = false;
                }
                else
                {
                    fallSpeed = 325;
                    splashObj.enabled = true;
                    if (!sourceSound.audio.isPlaying)
                    {
                        sourceSound.audio.clip = groundSound;
                        sourceSound.audio.Play();
                    }
                }
            }
        }
    }
}
