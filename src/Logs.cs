/*
 * Slides a log counter up or down in local space and shows one of four sprites for the player's
 * log count.
 */
using UnityEngine;

public class Logs : MonoBehaviour
{
private SpriteRenderer rend;
private Move player;
public bool show;
public Sprite one;
public Sprite two;
public Sprite three;
public Sprite four;

public void Start()
{
player = (Move)GameObject.Find("Player").GetComponent("Move");
rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
}

public void Update()
{
    // When show is set, local y eases toward 90; otherwise it eases toward 120, at rate 5.
    if (show == true)
        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 90, Time.deltaTime * 5), transform.localPosition.z);
    else
        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 120, Time.deltaTime * 5), transform.localPosition.z);

// Counts outside 0 to 3 keep whichever sprite was set last.
if (player.logs == 0)
    rend.sprite = one;
if (player.logs == 1)
    rend.sprite = two;
if (player.logs == 2)
    rend.sprite = three;
if (player.logs == 3)
    rend.sprite = four;
}
}
