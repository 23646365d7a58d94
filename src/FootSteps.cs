/*
 * Plays footstep sounds timed to the animation shown on the Display renderer. A step fires once
 * when the sprite enters the first 22 frames and re-arms only after a frame outside them. Steps
 * alternate clips 0 and 1, with an occasional clip 2, and type picks the surface clips and volume.
 */
using UnityEngine;

public class FootSteps : MonoBehaviour
{
// control
private SpriteRenderer rend;
public int type;

// sounds
public AudioClip[] dirtSteps;
public AudioClip[] rockSteps;
public AudioClip[] puddleSteps;
public AudioClip[] grateSteps;
public AudioClip[] cloudSteps;
public Sprite[] frames;
private bool noRand;
private bool allowStep;

private int step;
public float stepVolume;
public float maxVolume;
public float minVolume;

public void Start()
{
step = 1;
rend = (SpriteRenderer)GameObject.Find("Display").GetComponent(typeof(SpriteRenderer));
}

public void Update()
{
// frames needs at least 22 entries. Several matching frames in a row count as a single step.
if (rend.sprite == frames[0] || rend.sprite == frames[1] || rend.sprite == frames[2] || rend.sprite == frames[3] ||rend.sprite == frames[4] || rend.sprite == frames[5] || rend.sprite == frames[6] || rend.sprite == frames[7] || rend.sprite == frames[8] || rend.sprite == frames[9] || rend.sprite == frames[10] || rend.sprite == frames[11] ||rend.sprite == frames[12] || rend.sprite == frames[13] || rend.sprite == frames[14] || rend.sprite == frames[15] || rend.sprite == frames[16] || rend.sprite == frames[17] || rend.sprite == frames[18] || rend.sprite == frames[19] || rend.sprite == frames[20] || rend.sprite == frames[21])
{
// play sounds
if (allowStep)
{
allowStep = false;

// Type 1 shifts the range up by about 0.125. Type 4 then overrides it with the range scaled to
// 75%.
if (type == 1)
stepVolume = Random.Range(minVolume + 0.125f, maxVolume + 0.126f);
else
stepVolume = Random.Range(minVolume, maxVolume);
			
if (type == 4)
stepVolume = Random.Range(minVolume * 0.75f, maxVolume * 0.75f);			

// The integer Range excludes its maximum, so getRand is 1, 2 or 3 and clip 2 comes up one time in
// three. It cannot play twice in a row while noRand stays set.
int getRand = Random.Range (1, 4);

if (getRand == 1 && noRand == false)
{
step = 3;
noRand = true;
}

switch(step)
{
case 1:
audio.volume = stepVolume;
StepSound(0);
step = 2;
noRand = false;
break;

case 2:
audio.volume = stepVolume;
StepSound(1);
step = 1;
noRand = false;
break;

case 3:
audio.volume = stepVolume;
StepSound(2);
// This gives 1 or 2, so the pattern restarts on either clip.
step = Random.Range(1, 3);
break;
}
}
}

else
allowStep = true;
}

/// <summary>
/// type picks the clip array. Values outside 0 to 4 play nothing.
/// </summary>
public void StepSound(int stepNum)
{
if (type == 0)
{
if (stepNum == 0)
audio.PlayOneShot(dirtSteps[0]);
if (stepNum == 1)
audio.PlayOneShot(dirtSteps[1]);
if (stepNum == 2)
audio.PlayOneShot(dirtSteps[2]);
}

if (type == 1)
{
if (stepNum == 0)
audio.PlayOneShot(rockSteps[0]);
if (stepNum == 1)
audio.PlayOneShot(rockSteps[1]);
if (stepNum == 2)
audio.PlayOneShot(rockSteps[2]);
}

if (type == 2)
{
if (stepNum == 0)
audio.PlayOneShot(puddleSteps[0]);
if (stepNum == 1)
audio.PlayOneShot(puddleSteps[1]);
if (stepNum == 2)
audio.PlayOneShot(puddleSteps[2]);
}

if (type == 3)
{
if (stepNum == 0)
audio.PlayOneShot(grateSteps[0]);
if (stepNum == 1)
audio.PlayOneShot(grateSteps[1]);
if (stepNum == 2)
audio.PlayOneShot(grateSteps[2]);
}

if (type == 4)
{
if (stepNum == 0)
audio.PlayOneShot(cloudSteps[0]);
if (stepNum == 1)
audio.PlayOneShot(cloudSteps[1]);
if (stepNum == 2)
audio.PlayOneShot(cloudSteps[2]);
}
}
}
