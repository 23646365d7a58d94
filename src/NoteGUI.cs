/*
 * Drives the card viewer. It opens and closes with sounds, dims the screen behind it, and slides
 * the row so that selectedCard is centred. NoteLogic and NotePickupable set cards, wetCard, over
 * and allowControl. A newly picked wet card locks control and holds the view on the latest card
 * until NoteLogic dries it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class NoteGUI : MonoBehaviour
{
	public bool show;

	public int selectedCard;

	public bool inView;

	public int cards;

	public bool wetCard;

	public SpriteRenderer cover;

	private bool setter;

	public int ability;

	public bool allowControl;

	public bool over;

	public bool allowOpenSound;

	public AudioClip openNote;

	public bool allowCloseSound;

	public AudioClip closeNote;

	public InputManager inputManager;

	public virtual void Awake()
	{
		inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
	}

	public virtual void Start()
	{
		allowCloseSound = false;
		setter = false;
		Color coverColor = cover.color;
		coverColor.a = 0;
		cover.color = coverColor;
		selectedCard = 0;
		cards = 0;
	}

	public virtual void Update()
	{
		// A press closes the viewer only when the pointer is over no card, so clicking a card
		// scrolls instead.
		if (!over)
		{
			if (show)
			{
				if (allowControl)
				{
					if (inputManager.action == 1)
					{
						show = false;
					}
				}
			}
		}
		if (wetCard)
		{
			allowControl = false;
		}
		if (show)
		{
			if (allowOpenSound)
			{
				allowOpenSound = false;
				audio.volume = 0.4f;
				audio.PlayOneShot(openNote);
			}
		}
		if (show)
		{
			allowCloseSound = true;
		}
		if (!show)
		{
			if (allowCloseSound)
			{
				allowCloseSound = false;
				audio.volume = 0.4f;
				audio.PlayOneShot(closeNote);
			}
		}
		// While hidden, setter is rearmed so the next opening jumps to the newest card, and
		// selectedCard -1 parks the row to one side.
		if (!show)
		{
			allowOpenSound = true;
			setter = true;
			selectedCard = -1;
		}
		if (show)
		{
			if (setter)
			{
				if (!wetCard)
				{
					selectedCard = cards;
					setter = false;
				}
			}
		}
		if (show)
		{
			if (wetCard)
			{
				selectedCard = cards;
			}
		}
		if (show)
		{
			Color shownColor = cover.color;
			shownColor.a = Mathf.Lerp(cover.color.a, 0.7f, Time.deltaTime * 4);
			cover.color = shownColor;
		}
		else
		{
			Color hiddenColor = cover.color;
			hiddenColor.a = Mathf.Lerp(cover.color.a, 0, Time.deltaTime * 4);
			cover.color = hiddenColor;
		}
		// Each step of selectedCard shifts the row 192 units: selectedCard 3 gives targetX -384,
		// and the hidden value -1 gives 384.
		float targetX = (selectedCard - 1) * -192;
		// inView holds only within one unit of the target.
		if (!(transform.position.x <= targetX - 1) && !(transform.position.x >= targetX + 1))
		{
			inView = true;
		}
		else
		{
			inView = false;
		}
		Vector3 position = transform.position;
		position.x = Mathf.Lerp(transform.position.x, targetX, Time.deltaTime * 4);
		transform.position = position;
	}

	public virtual void Main()
	{
	}
}
