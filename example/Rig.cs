/*
 * Builds, in code, the scene objects that the hero scripts reference and wires their fields to one
 * another, then drives the stub engine one 1/60 s frame at a time. Build clears the engine and
 * creates the main camera with Follow, then the player with Move and a child Animate display. The
 * display's animation fields get blank-frame controllers from Strip. Build then adds the trail
 * objects, the cards, the quit and icon objects and the intro. Step, Run and Click only call
 * Engine.Step and the engine's input setters, and read the statics that Build fills, so Build must
 * run first. A second Build replaces every static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scene that the hero needs, as a scene file would hold it, and does the engine's part:
/// it feeds the mouse and steps frames at 1/60 s. Screen pixels map one to one onto world units
/// around the camera, which starts at the origin.
/// </summary>
public static class Rig
{
	/// <summary>
	/// Run counts this off against its seconds, so Run(done, 30) steps about 1800 frames at most.
	/// </summary>
	public const float Frame = 1f / 60;

	public static InputManager InputManager;
	public static Camera Camera;
	public static Follow Follow;
	public static Move Player;
	public static Animate Display;
	public static NoteGUI Cards;
	public static IntroSequence Intro;
	public static IconSystem Icons;
	public static Quit Quit;

	// The hero's animations: the field of Animate, then the frame names, of which the scripts wait for
	// the ones named in Animate.cs.
	static readonly string[][] heroStrips =
	{
		new[] { "idle", "spr_idle_strip4" }, new[] { "idleUmbrella", "spr_idle_umbrella_strip4" },
		new[] { "walk", "spr_walk_strip8" }, new[] { "walkUmbrella", "spr_walk_umbrella_strip8" },
		new[] { "run", "spr_run_strip8" }, new[] { "runUmbrella", "spr_run_umbrella_strip8" },
		new[] { "umbrellaUp", "spr_umbrella_open_strip8" }, new[] { "umbrellaDown", "spr_umbrella_close_strip8" },
		new[] { "fireDown", "spr_firedown_strip8" }, new[] { "fireDownUmbrella", "spr_firedown_umbrella_strip8" },
		new[] { "takeOff", "spr_takeoff_strip3" }, new[] { "leapIdle", "spr_leap_idle_strip2" }, new[] { "leapLand", "spr_jumpland_strip5" },
		new[] { "jumpUp", "spr_jump_up_strip3" }, new[] { "jumpIdle", "spr_jump_idle_strip2" }, new[] { "Climb", "spr_climb_strip8" },
		new[] { "StandToSit", "spr_sit_strip5" }, new[] { "SitIdle", "spr_sit_idle_strip4" }, new[] { "SitToStand", "spr_standup_strip4" },
		new[] { "umbrellaPull", "spr_umbrella_pull_strip15" },
		new[] { "mountZip", "spr_umbrella_reach_strip9" }, new[] { "rideZip", "spr_zipline_ride_strip4" }, new[] { "landZip", "spr_zipline_land_strip5" },
		new[] { "pickup", "spr_pickup_strip6" }, new[] { "pickupUmbrella", "spr_pickup_umbrella_strip6" },
		new[] { "die", "spr_dead_die_strip8" }, new[] { "respawn", "spr_dead_respawn_strip12" }, new[] { "deathTransport", "spr_dead_transport_strip4" },
		new[] { "notePickupUmbrella", "spr_pickupNote_umbrella_strip15" }, new[] { "notePickupNoBrella", "spr_pickup_note_strip15" },
		new[] { "umbrellaPickup", "spr_umbrellaGet_strip16" }, new[] { "loseUmbrella", "spr_lose_umbrella_1_strip24", "spr_lose_umbrella_2_strip7" },
		new[] { "slowWalk1", "spr_slow_walk_strip8" }, new[] { "slowWalk2", "spr_slow_walk2_strip8" }, new[] { "slowWalkTrans", "spr_walktransition_strip13" },
		new[] { "idle2", "spr_idle2_strip4" }, new[] { "idle3", "spr_idle3_strip4" },
		new[] { "kneeDrop", "spr_kneedrop_strip15" }, new[] { "kneeIdle", "spr_kneeidle_strip4" },
		new[] { "faceFall", "spr_facefall_strip7" }, new[] { "faceIdle", "spr_faceidle_strip4" },
		new[] { "logPickup", "spr_pickup_log_strip10" },
	};

	/// <summary>A controller of blank frames: each strip name ending in stripN gives frames name_0 .. name_(N-1).</summary>
	public static RuntimeAnimatorController Strip(params string[] strips)
	{
		List<string> frames = new List<string>();
		foreach (string s in strips)
		{
			// The count is whatever follows the last "strip", so "spr_idle_strip4" gives 4 frames,
			// spr_idle_strip4_0 to spr_idle_strip4_3. If anything other than digits follows,
			// int.Parse throws FormatException.
			int count = int.Parse(s.Substring(s.LastIndexOf("strip") + 5));
			for (int i = 0; i < count; i++) frames.Add(s + "_" + i);
		}
		// The controller takes the first strip's name, while its frames run through every strip in
		// order. For loseUmbrella that is 24 frames of the first strip, then 7 of the second,
		// under one name.
		return new RuntimeAnimatorController(strips[0], frames.ToArray());
	}

	/// <summary>
	/// x and y become the local position, which is the world position when parent is null.
	/// </summary>
	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		// Every GameObject makes its own Transform in its constructor, so asking for Transform
		// returns that one instead of adding a second. Any other type is added fresh.
		return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : (T)go.AddComponent(typeof(T));
	}

	// Gives every AudioClip field that the inspector left empty a clip named after the field.
	static void Clips(Component c)
	{
		// GetFields() lists only public fields, so private AudioClip fields keep whatever they
		// hold.
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, new AudioClip(f.Name));
	}

	public static void Build()
	{
		// Clearing first marks the objects of any earlier Build destroyed, and resets time, input,
		// frame count and the random seed.
		Engine.Clear();
		InputManager = Add<InputManager>("InputManager");

		Camera = Add<Camera>("Main Camera", null, 0, 0);
		Camera.gameObject.tag = "MainCamera";
		// 360 is half of the 720-pixel screen height.
		Camera.orthographicSize = 360;
		Camera.transform.position = new Vector3(0, 0, -10);
		Follow = (Follow)Camera.gameObject.AddComponent(typeof(Follow));
		Follow.follow = true;
		Follow.speed = 5;
		Follow.zoom = 360;
		Follow.zoomSpeed = 1;
		Follow.paralax = Add<Camera>("Paralax Camera");
		// Both cameras of InputManager are the one main camera.
		InputManager.cam1 = InputManager.cam2 = Camera;

		Player = Add<Move>("Player");
		Player.gameObject.AddComponent(typeof(AudioSource));
		Player.wall = new Vector2(-100000, 100000);
		Player.left = Add<Transform>("left", Player.transform, -12);
		Player.right = Add<Transform>("right", Player.transform, 12);
		// Focus is both Follow's target and Display.focus. As a child of Player at local zero, it
		// carries the camera along with the hero.
		Transform focus = Add<Transform>("Focus", Player.transform);
		Follow.target = focus;
		Clips(Player);

		// As a child of Player, the display moves with him.
		Display = Add<Animate>("Display", Player.transform);
		((SpriteRenderer)Display.gameObject.AddComponent(typeof(SpriteRenderer))).sprite = new Sprite("spr_idle_strip4_0");
		Display.gameObject.AddComponent(typeof(Animator));
		Display.gameObject.AddComponent(typeof(AudioSource));
		Display.cam = Follow;
		Display.focus = focus;
		Display.climbOverlay = Add<SpriteRenderer>("ClimbOverlay").gameObject;
		// Each field is set by name through reflection, and s.Skip(1) drops that name, leaving the
		// strips. A name that is not a public field of Animate makes GetField return null, and
		// SetValue then throws NullReferenceException.
		foreach (string[] s in heroStrips) typeof(Animate).GetField(s[0]).SetValue(Display, Strip(s.Skip(1).ToArray()));
		Clips(Display);
		Player.display = Display;

		for (int i = 0; i < 8; i++)
		{
			// The eight objects share one name, and each gets its own SpriteRenderer in rend.
			TrailObject ghost = Add<TrailObject>("TrailObjectAvailable");
			ghost.rend = (SpriteRenderer)ghost.gameObject.AddComponent(typeof(SpriteRenderer));
		}

		Cards = Add<NoteGUI>("Cards");
		Cards.gameObject.AddComponent(typeof(AudioSource));
		Cards.cover = Add<SpriteRenderer>("Cards Cover");
		Clips(Cards);

		Quit = Add<Quit>("Quit");
		Quit.cover = Add<SpriteRenderer>("Quit Cover");

		Icons = Add<IconSystem>("Icons");
		// Upper sits 1000 units above the icon root and Lower 1000 below.
		Icons.Upper = Add<Transform>("Upper", Icons.transform, 0, 1000);
		Icons.Lower = Add<Transform>("Lower", Icons.transform, 0, -1000);

		Intro = Add<IntroSequence>("IntroSequence");
		Intro.gameObject.AddComponent(typeof(AudioSource));
		Intro.skip = true;
		Intro.cam = Follow;
		Intro.icon = Icons;
		Intro.quiter = Quit;
		Intro.startFire = Add<AudioSource>("Start Fire");
		Intro.logoRend = Add<SpriteRenderer>("Logo");
		Intro.clickRend = Add<SpriteRenderer>("Click To Start");
		Intro.sundaeLogo = Add<SpriteRenderer>("Studio Logo");
		Intro.cover = Add<SpriteRenderer>("Intro Cover");
		Intro.textBox = Add<TextMesh>("Credits");
		Clips(Intro);
		// This is set last, after every field of Intro is wired.
		Player.intro = Intro;
	}

	public static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++) Engine.Step(Frame);
	}

	/// <summary>Steps frames until done() holds or the seconds run out; says whether it held.</summary>
	public static bool Run(Func<bool> done, float seconds)
	{
		// t gathers float steps of 1/60, so rounding can add or drop one frame near the end.
		// done() is checked before each step, so a condition that already holds steps nothing.
		for (float t = 0; t < seconds; t += Frame)
		{
			if (done()) return true;
			Step();
		}
		// A last check counts the state that the final step left.
		return done();
	}

	/// <summary>A press of a mouse button at a screen point, held for one frame, then let go.</summary>
	public static void Click(float screenX, float screenY, int button = 0)
	{
		// The position stays set after the click, so later frames still see the mouse at this
		// point.
		Engine.SetMouse(screenX, screenY);
		Engine.SetMouseButton(button, true);
		// Engine.Step copies buttons into lastButtons only at its end, so GetMouseButtonDown is
		// true in this frame alone.
		Step();
		Engine.SetMouseButton(button, false);
		// The second frame lets scripts see the button up again.
		Step();
	}
}
