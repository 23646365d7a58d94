using UnityEngine;

/// <summary>
/// Runs in edit mode so the bounds draw in the editor; Start also runs there and needs Player and
/// Main Camera.
/// </summary>
[System.Serializable]
[ExecuteInEditMode]
public class ZoomRegion : MonoBehaviour
{
    //First transform is the left most corner
    //second transform is the right most corner
    private Follow manager;
    private Transform player;

    /// <summary>
    /// one must be the lower left corner and two the upper right; reversed corners make the area
    /// empty.
    /// </summary>
    public Transform one;
    public Transform two;

    public float zoom;
    public float zoomSpeed;
    

    public virtual void Start()
    {
        player = GameObject.Find("Player").transform;
        manager = GameObject.Find("Main Camera").GetComponent("Follow") as Follow;
    }

    public virtual void Update()
    {  
        DebugLines();
    }

    public virtual void FixedUpdate() 
    {
        //Check if player is aligned

        //Check left and right
        if (player.transform.position.x <= one.position.x)
        {
            //Left is not what we're looking for
        }
        else if (player.transform.position.x >= two.position.x)
        {
            //Right is not what we're looking for
        }
        //Check top and bottom
        else if (player.transform.position.y >= two.position.y)
        {
            //Top is not what we're looking for
        }
        else if (player.transform.position.y <= one.position.y)
        {
            //Bottom is not what we're looking for
        }
        else
        {
            //Its in area!
            manager.zoom = zoom;
            // Nothing is restored on exit; the camera keeps the last zoom set by a region.
            manager.zoomSpeed = zoomSpeed;
        }
    }
    
    public virtual void DebugLines()
    {
        //DISPLAY DEBUG BOUNDS
        Debug.DrawLine(one.position, new Vector2(two.position.x, one.position.y), Color.blue);
        Debug.DrawLine(new Vector2(two.position.x, one.position.y), two.position, Color.blue);
        Debug.DrawLine(two.position, new Vector2(one.position.x, two.position.y), Color.blue);
        Debug.DrawLine(new Vector2(one.position.x, two.position.y), one.position, Color.blue);
    }
}
