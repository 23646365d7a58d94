/*
 * Makes the player follow a sloped line between point1 and point2, setting the player's y onto
 * that line each frame while the conditions below hold. Outside play mode, it only draws the line.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class LineSlope : MonoBehaviour
{
    public Move player;

    public Transform point1;
    public Transform point2;

    public float slope;

    public Transform top;
    public Transform bottom;

    // START
    public virtual void  Start ()
    {
        player = (Move)(GameObject.Find("Player")).GetComponent("Move");
    }

    public virtual void  Update ()
    {
        Debug.DrawLine(point1.position, point2.position, Color.yellow);

        if (Application.isPlaying)
        {
            // This is rise over run: point1 at (0,0) and point2 at (100,50) give a slope of 0.5.
            slope = (point2.position.y - point1.position.y) / (point2.position.x - point1.position.x);

            // Inside top/bottom, strictly between the points' x, and in player mode 0, 1 or -20.
            if (player.gameObject.transform.position.y < top.position.y && player.gameObject.transform.position.y > bottom.position.y && player.gameObject.transform.position.x > point1.position.x && player.gameObject.transform.position.x < point2.position.x && (player.mode == 0 || player.mode == 1 || player.mode == -20))
            {
                Vector3 pos = player.gameObject.transform.position;
                // Continuing that example, a player x of 40 gives y = 0.5*40 + 0 + 48 = 68, which
                // is a fixed 48 above the line.
                pos.y = slope * (player.gameObject.transform.position.x - point1.position.x) + point1.position.y + 48;
                player.gameObject.transform.position = pos;
            }
        }
    }
    public void Main ()
    {
    }
}
