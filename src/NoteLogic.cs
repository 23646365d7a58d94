/*
 * Handles one card in the viewer. The card stays hidden and unclickable until enough cards are
 * collected. Clicking it steps the selection toward it, and it is dried once it is the selected
 * wet card. Card runs for the object's lifetime and hands off to Down, which raises NoteGUI's
 * ability and gives control back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class NoteLogic : MonoBehaviour
{
	public SpriteRenderer rend;

	private Animator control;

	public NoteGUI manager;

	public int cardNum;

	public Sprite dryCard;

	public bool dry;

	private BoxCollider2D box;

	public AudioClip scrollSound;

	public AudioClip fireSound;

	public AudioClip gainSound;

	public bool allowGain;

	public bool overHere;

	public InputManager inputManager;

	public virtual void Awake()
	{
		inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
	}

	public virtual void Start()
	{
		allowGain = true;
		control = (Animator)GetComponent(typeof(Animator));
		box = (BoxCollider2D)GetComponent(typeof(BoxCollider2D));
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		StartCoroutine(Card());
	}

	public virtual void Update()
	{
		// The order is Over, Exit, then Click, so Click sees this frame's hover state.
		Over();
		Exit();
		Click();
	}

	public virtual IEnumerator Card()
	{
		while (true)
		{
			// Cards numbered above the collected count stay hidden; with cards 2, card 3 is off.
			if (manager.cards < cardNum)
			{
				rend.enabled = false;
			}
			else
			{
				rend.enabled = true;
			}
			if (manager.show)
			{
				if (manager.selectedCard == cardNum)
				{
					if (!dry)
					{
						if (manager.cards >= cardNum)
						{
							manager.allowControl = false;
							// Control is locked first so no click moves the selection during the
							// 1.5 s pause. Yielding on Down stops this loop from rechecking until
							// drying ends, and dry then prevents a repeat.
							yield return new WaitForSeconds(1.5f);
							yield return StartCoroutine(Down());
						}
					}
				}
			}
			if (manager.cards < cardNum)
			{
				box.enabled = false;
			}
			else
			{
				box.enabled = true;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Lowers the card toward -225. Passing -200 triggers the drying once. It then rises
	/// back to 0, playing the gain sound once, and snaps flat above -0.25 to release control.
	/// </summary>
	public virtual IEnumerator Down()
	{
		bool down = true;
		while (true)
		{
			if (down)
			{
				Vector3 lowered = transform.localPosition;
				// At 60 frames per second, each step closes about 6.7 % of the gap, so the card
				// passes -200 roughly half a second after starting down.
				lowered.y = Mathf.Lerp(transform.localPosition.y, -225, Time.deltaTime * 4);
				transform.localPosition = lowered;
			}
			else
			{
				Vector3 raised = transform.localPosition;
				raised.y = Mathf.Lerp(transform.localPosition.y, 0, Time.deltaTime * 4);
				transform.localPosition = raised;
			}
			if (!(transform.localPosition.y >= -200))
			{
				if (down)
				{
					audio.volume = 1;
					audio.PlayOneShot(fireSound);
					dry = true;
					control.enabled = false;
					rend.sprite = dryCard;
					yield return new WaitForSeconds(1);
					manager.ability = manager.ability + 1;
					down = false;
				}
			}
			// The card never drops below -225, so this test holds on the first rising frame and
			// the gain sound plays right after the one-second wait. allowGain keeps it to once per
			// card.
			if (!(transform.localPosition.y <= -400))
			{
				if (!down)
				{
					if (allowGain)
					{
						allowGain = false;
						audio.volume = 0.15f;
						audio.PlayOneShot(gainSound);
					}
				}
			}
			if (!(transform.localPosition.y <= -0.25f))
			{
				if (!down)
				{
					down = true;
					Vector3 settled = transform.localPosition;
					settled.y = 0;
					transform.localPosition = settled;
					manager.wetCard = false;
					manager.allowControl = true;
					yield break;
				}
			}
			yield return null;
		}
	}

	public virtual void Click()
	{
		if (manager.selectedCard != cardNum)
		{
			if (manager.allowControl)
			{
				if (overHere)
				{
					if (inputManager.action == 1)
					{
						audio.volume = 0.4f;
						audio.pitch = 1;
						audio.PlayOneShot(scrollSound);
						// The selection moves one card per click toward this card: from 1,
						// clicking card 3 selects 2, and a second click selects 3.
						if (manager.selectedCard < cardNum)
						{
							manager.selectedCard = manager.selectedCard + 1;
						}
						else
						{
							manager.selectedCard = manager.selectedCard - 1;
						}
					}
				}
			}
		}
	}

	public virtual void Over()
	{
		if (box.bounds.Contains(inputManager.guiPos))
		{
			overHere = true;
			manager.over = true;
		}
	}

	public virtual void Exit()
	{
		// Only the card that set over clears it, so leaving one card does not cancel hover on
		// another.
		if (!box.bounds.Contains(inputManager.guiPos))
		{
			if (overHere)
			{
				overHere = false;
				manager.over = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
