/*
 * Applies a pickup when ON is called, then destroys the object. A plain note adds a card and marks
 * it wet for NoteGUI, a log adds to the player's logs, and an umbrella gives the player one. Log
 * and umbrella can both apply.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class NotePickupable : MonoBehaviour
{
	public NoteGUI manager;

	public Move player;

	public bool log;

	public bool umbrella;

	public virtual void Start()
	{
		manager = (NoteGUI)GameObject.Find("Cards").GetComponent("NoteGUI");
		player = (Move)GameObject.Find("Player").GetComponent("Move");
	}

	public virtual void ON()
	{
		if (!log && !umbrella)
		{
			manager.cards = manager.cards + 1;
			manager.wetCard = true;
		}
		if (log)
		{
			log = false;
			player.logs = player.logs + 1;
		}
		if (umbrella)
		{
			umbrella = false;
			player.hasUmbrella = true;
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
