/*
 * Scripts a sequence of two hovering platforms and a ledge, triggered as the player crosses three
 * leap markers above y 1400. Both platforms bob in opposite phase until they are released.
 * Crossing each marker shuts off its icon. A leap (mode 3 with leapState 2) past leap1 or leap2
 * sets the matching platform to state 1, and crossing the next marker sends it state 3. Once its
 * state reads 0 again, the platform stops hovering and falls while spinning, faster every frame.
 */
using UnityEngine;

[System.Serializable]
public class PlatformLogic : MonoBehaviour
{
    Move player;
    Animate playerAni;

    public PlatformController plat1;
    public PlatformController plat2;

    public IconSystem leap1;
    public IconSystem leap2;
    public IconSystem leap3;

    /// <summary>
    /// Each platform's step is 0 while waiting for the leap, 1 once triggered, and 2 once the next
    /// marker has sent state 3. The values only move forward, so each step fires once.
    /// </summary>
    public int allow1;
    public int allow2;

    public float plat1Speed;
    public float plat2Speed;

    /// <summary>
    /// These resting heights are captured at start. The hover offset is added to them rather than
    /// to the current y, so bobbing never drifts.
    /// </summary>
    public float plat1SaveY;
    public float plat2SaveY;

    public bool plat1Hover;
    public bool plat2Hover;

    public LedgeController ledge;

    // STARTING
    public virtual void  Start ()
    {
        player = (Move)(GameObject.Find("Player")).GetComponent("Move");
        playerAni = (Animate)(GameObject.Find("Display")).GetComponent("Animate");

        // Every controller starts at state 0 so the sequence begins from rest.
        ledge.state = 0;

        plat1.state = 0;
        plat2.state = 0;

        plat1Speed = 125;
        plat2Speed = 125;

        allow1 = 0;
        allow2 = 0;

        plat1SaveY = plat1.gameObject.transform.position.y;
        plat2SaveY = plat2.gameObject.transform.position.y;

        plat1Hover = true;
        plat2Hover = true;
    }
    // STARTING

    public virtual void  Update ()
    {
        // PLATFORM HOVER
        if (plat1Hover)
        {
            Vector3 pos1 = plat1.gameObject.transform.position;
            // Sine of real time swings the platform by up to 5 units; plat2 subtracts it, so the
            // two move opposite ways. Real time ignores Time.timeScale.
            pos1.y = plat1SaveY+Mathf.Sin(Time.realtimeSinceStartup)*5;
            plat1.gameObject.transform.position = pos1;
        }
        if (plat2Hover)
        {
            Vector3 pos2 = plat2.gameObject.transform.position;
            pos2.y = plat2SaveY-Mathf.Sin(Time.realtimeSinceStartup)*5;
            plat2.gameObject.transform.position = pos2;
        }
        // PLATFORM HOVER

        if (player.gameObject.transform.position.x > leap1.gameObject.transform.position.x && player.gameObject.transform.position.y > 1400)
        {
            leap1.shutDown = true;

            if (player.mode == 3 && playerAni.leapState == 2 && allow1 == 0)
            {
                plat1.state = 1;
                allow1 = 1;
            }

            // The ledge is only ever moved from 0 to 1 here, so a later state set elsewhere is
            // left alone.
            if (ledge.state == 0)
                ledge.state = 1;
        }

        if (player.gameObject.transform.position.x > leap2.gameObject.transform.position.x && player.gameObject.transform.position.y > 1400)
        {
            leap2.shutDown = true;

            // Crossing leap2 gives an already triggered plat1 state 3 before plat2's own leap is
            // checked.
            if (allow1 == 1)
            {
                plat1.state = 3;
                allow1 = 2;
            }

            if (player.mode == 3 && playerAni.leapState == 2 && allow2 == 0)
            {
                plat2.state = 1;
                allow2 = 1;
            }

            // Hover is turned off so it no longer overwrites the fall. At speed 125 and 60 fps,
            // the platform drops about 2.1 units and turns about 0.42 degrees this frame, then its
            // speed grows by about 8.3.
            if (plat1.state == 0 && allow1 == 2)
            {
                plat1Hover = false;

                Vector3 pos1 = plat1.gameObject.transform.position;
                pos1.y = plat1.gameObject.transform.position.y - Time.deltaTime * plat1Speed;
                plat1.gameObject.transform.position = pos1;

                Vector3 rot1 = plat1.gameObject.transform.eulerAngles;
                rot1.z = plat1.gameObject.transform.eulerAngles.z - Time.deltaTime * plat1Speed / 5;
                plat1.gameObject.transform.eulerAngles = rot1;

                plat1Speed += Time.deltaTime * 500;
            }
        }

        if (player.gameObject.transform.position.x > leap3.gameObject.transform.position.x && player.gameObject.transform.position.y > 1400)
        {
            leap3.shutDown = true;

            if (allow2 == 1)
            {
                plat2.state = 3;
                allow2 = 2;
            }

            if (plat2.state == 0 && allow2 == 2)
            {
                plat2Hover = false;

                Vector3 pos2 = plat2.gameObject.transform.position;
                pos2.y = plat2.gameObject.transform.position.y - Time.deltaTime * plat2Speed;
                plat2.gameObject.transform.position = pos2;

                Vector3 rot2 = plat2.gameObject.transform.eulerAngles;
                // The rotation is added here, where plat1 subtracts, so the two platforms spin in
                // opposite directions.
                rot2.z = plat2.gameObject.transform.eulerAngles.z + Time.deltaTime * plat2Speed / 5;
                plat2.gameObject.transform.eulerAngles = rot2;

                plat2Speed += Time.deltaTime * 500;
            }
        }
    }
    // UPDATE
    public void Main ()
    {
    }
}
