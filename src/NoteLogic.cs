using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

/// <summary>
/// One card in the viewer. It stays hidden until collected, dries once when first shown, and pages
/// the selection on click.
/// </summary>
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
		inputManager = ((InputManager)(GameObject.Find("InputManager").GetComponent("InputManager")));
	}

	public virtual void Start()
	{
		allowGain = true;
		control = ((Animator)(((Component)this).GetComponent(typeof(Animator))));
		box = ((BoxCollider2D)(((Component)this).GetComponent(typeof(BoxCollider2D))));
		rend = ((SpriteRenderer)(((Component)this).GetComponent(typeof(SpriteRenderer))));
		StartCoroutine(Card());
	}

	public virtual void Update()
	{
		Over();
		Exit();
		Click();
	}

	/// <summary>
	/// Runs every frame for the life of the object. When its wet card is shown, it waits 1.5 s,
	/// then runs the drying animation and resumes afterwards.
	/// </summary>
	public virtual IEnumerator Card()
	{
		while (true)
		{
			if (manager.cards < cardNum)
			{
				((Renderer)rend).enabled = false;
			}
			else
			{
				((Renderer)rend).enabled = true;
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
							yield return new WaitForSeconds(1.5f);
							yield return StartCoroutine(Down());
						}
					}
				}
			}
			if (manager.cards < cardNum)
			{
				((Behaviour)box).enabled = false;
			}
			else
			{
				((Behaviour)box).enabled = true;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Lowers the card toward -225. Passing -200 triggers the drying once (down==ga). It then rises
	/// back to 0, playing the gain sound once, and snaps flat above -0.25 to release control.
	/// </summary>
	public virtual IEnumerator Down()
	{
		bool ga = true;
		bool down = true;
		while (true)
		{
			if (down)
			{
				Vector3 lowered = ((Component)this).transform.localPosition;
				lowered.y = Mathf.Lerp(((Component)this).transform.localPosition.y, -225, Time.deltaTime * 4);
				((Component)this).transform.localPosition = lowered;
			}
			else
			{
				Vector3 raised = ((Component)this).transform.localPosition;
				raised.y = Mathf.Lerp(((Component)this).transform.localPosition.y, 0, Time.deltaTime * 4);
				((Component)this).transform.localPosition = raised;
			}
			if (!(((Component)this).transform.localPosition.y >= -200))
			{
				if (down == ga)
				{
					((Component)this).audio.volume = 1;
					((Component)this).audio.PlayOneShot(fireSound);
					dry = true;
					((Behaviour)control).enabled = false;
					rend.sprite = dryCard;
					yield return new WaitForSeconds(1);
					// ability counts cards dried.
					manager.ability = manager.ability + 1;
					down = false;
				}
			}
			if (!(((Component)this).transform.localPosition.y <= -400))
			{
				if (!down)
				{
					if (allowGain)
					{
						allowGain = false;
						((Component)this).audio.volume = 0.15f;
						((Component)this).audio.PlayOneShot(gainSound);
					}
				}
			}
			if (!(((Component)this).transform.localPosition.y <= -0.25f))
			{
				if (!down)
				{
					down = true;
					Vector3 settled = ((Component)this).transform.localPosition;
					settled.y = 0;
					((Component)this).transform.localPosition = settled;
					manager.wetCard = false;
					manager.allowControl = true;
					yield break;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Clicking a card other than the selected one moves the selection one step toward it. Repeated
	/// clicks are needed to reach distant cards.
	/// </summary>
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
						((Component)this).audio.volume = 0.4f;
						((Component)this).audio.pitch = 1;
						((Component)this).audio.PlayOneShot(scrollSound);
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
		if (((Collider2D)box).bounds.Contains(inputManager.guiPos))
		{
			overHere = true;
			manager.over = true;
		}
	}

	/// <summary>
	/// Clears the hover only on this card's own exit, so it does not clear flags that other cards
	/// set.
	/// </summary>
	public virtual void Exit()
	{
		if (!((Collider2D)box).bounds.Contains(inputManager.guiPos))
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
