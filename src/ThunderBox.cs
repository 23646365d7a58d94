/*
 * Plays a repeating thunder sequence while the player is inside the box spanned by one and two.
 * Update sets allow from the player's position, holding the volume at maxVolume inside the box and
 * fading it toward zero outside. The Rumble coroutine, started in Start, reads allow to play three
 * clips with background flashes, spaced by the wait times. Outside play mode, Update only draws
 * the box outline.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[ExecuteInEditMode]
public class ThunderBox : MonoBehaviour
{
    /// <summary>
    /// This is cached from the object named Player in Start and is read only in play mode.
    /// </summary>
    Transform player;

    public Transform one;
    public Transform two;

    public AudioClip rumble1;
    public AudioClip rumble2;
    public AudioClip rumble3;

    public float wait1;
    public float wait2;
    public float wait3;

    public bool allow;

    public float maxVolume;

    public BackgroundFlash back;

    // START
    public virtual void  Start ()
    {
        audio.volume = maxVolume;
        player = (GameObject.Find("Player")).transform;
        StartCoroutine(Rumble());
    }
    // START

    // UPDATE
    public virtual void  Update ()
    {
        if (Application.isPlaying)
        {
            // one must be lower-left of two for the box to hold anything.
            if (player.transform.position.x > one.position.x && player.transform.position.x < two.position.x && player.transform.position.y < two.position.y && player.transform.position.y > one.position.y)
            {
                allow = true;
                audio.volume = maxVolume;
            }
            else
            {
                allow = false;
                // Lerping by deltaTime/2 removes about 0.8 percent of the remaining volume per
                // frame at 60 fps, so the fade is gradual and never lands exactly on zero.
                audio.volume = Mathf.Lerp(audio.volume, 0, Time.deltaTime / 2);
            }
        }

        DebugLines();
    }
    // UPDATE

    // RUMBLE
    public virtual IEnumerator  Rumble ()
    {
        // Each clip rechecks allow after the previous wait, so leaving the box mid-sequence
        // silences the remaining clips while their waits still run. For example, waits of 2, 3 and
        // 4 give one cycle about every 9 seconds.
        while (true)
        {
            if (allow)
            {
                if (allow)
                {
                    back.flash = true;
                    audio.PlayOneShot(rumble1);
                }

                yield return new WaitForSeconds(wait1);

                if (allow)
                {
                    back.flash = true;
                    audio.PlayOneShot(rumble2);
                }

                yield return new WaitForSeconds(wait2);

                if (allow)
                {
                    back.flash = true;
                    audio.PlayOneShot(rumble3);
                }

                yield return new WaitForSeconds(wait3);
            }
            else
                yield return null;

            // Yields one more frame at the end of each pass before allow is read again.
            yield return null;
        }
    }
    // RUMBLE

    // DEBUG LINES
    public virtual void  DebugLines ()
    {
        // Traces the four box edges through corners built from one's and two's x and y; the lines
        // show in the Scene view.
        Debug.DrawLine(one.position, new Vector2(two.position.x, one.position.y), Color.yellow);
        Debug.DrawLine(new Vector2(two.position.x, one.position.y), two.position, Color.yellow);
        Debug.DrawLine(two.position, new Vector2(one.position.x, two.position.y), Color.yellow);
        Debug.DrawLine(new Vector2(one.position.x, two.position.y), one.position, Color.yellow);
    }
    // DEBUG LINES
    public void Main ()
    {
    }
}
