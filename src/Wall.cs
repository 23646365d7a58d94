/*
 * Claims itself as the player's active wall while the player is inside its top, bottom, left and
 * right bounds. While it stays active and the player is in mode 0 or 1, it writes its left and
 * right x into player.wall.
 */
using UnityEngine;

[System.Serializable]
public class Wall : MonoBehaviour
{
    Move player;

    public Transform left;
    public Transform right;

    public Transform top;
    public Transform bottom;

    // START
    public virtual void  Start ()
    {
        player = (Move)(GameObject.Find("Player")).GetComponent("Move");
    }
    // START

    // UPDATE
    public virtual void  Update ()
    {
        if (player.gameObject.transform.position.y < top.position.y && player.gameObject.transform.position.y > bottom.position.y && player.gameObject.transform.position.x > left.position.x && player.gameObject.transform.position.x < right.position.x)
            player.activeWall = gameObject;

        // Nothing here clears activeWall, so the limits keep being written after the player leaves
        // the bounds.
        if (player.activeWall == gameObject)
            if (player.mode == 0 || player.mode == 1)
            {
                // wall.x holds the left limit and wall.y the right; both values are x positions.
                player.wall.x = left.position.x;
                player.wall.y = right.position.x;
            }
    }
    // UPDATE
    public void Main ()
    {
    }
}
