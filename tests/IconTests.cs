/*
 * Exercises icons that walk the hero to a stand point and then start an action mode. Icon builds
 * an IconSystem with bounds 500 above and below, plus an icon object with a collider and a camera
 * scaler. It puts every public Transform field at the stand x and sets common fields by name,
 * skipping any the type lacks. Select hovers for two steps and then clicks, Reach waits for a hero
 * mode, and Use chains the two, expecting the action, a return to idle and an empty queue. The
 * last four tests loop over seven icon types paired with their action numbers.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class IconTests
{
	static Move Hero { get { return Rig.Player; } }

	/// <summary>
	/// Missing fields are skipped, which lets one helper serve every icon type. A value of the
	/// wrong type still makes SetValue throw.
	/// </summary>
	static void Set(object o, string field, object value)
	{
		FieldInfo f = o.GetType().GetField(field);
		if (f != null) f.SetValue(o, value);
	}

	/// <summary>An icon of the given class at (x, 80) over its IconSystem; every Transform field it has is put at standX on the ground.</summary>
	static MonoBehaviour Icon(Type type, float x, float standX, GameObject targetObject = null)
	{
		IconSystem sys = Rig.Add<IconSystem>("IconSystem", null, x, 80);
		sys.Upper = Rig.Add<Transform>("Upper", sys.transform, 0, 500);
		sys.Lower = Rig.Add<Transform>("Lower", sys.transform, 0, -500);
		GameObject go = Rig.Add<SpriteRenderer>("Icon", null, x, 80).gameObject;
		go.AddComponent<CircleCollider2D>();
		go.AddComponent<IconScaleToCamera>();
		MonoBehaviour icon = (MonoBehaviour)go.AddComponent(type);
		// Every public Transform field starts at (standX, 0), whatever its role. Tests overwrite
		// the ones that need other spots.
		foreach (FieldInfo f in type.GetFields())
			if (f.FieldType == typeof(Transform)) f.SetValue(icon, Rig.Add<Transform>(f.Name, null, standX));
		Set(icon, "IconSystem", sys);
		Set(icon, "target", sys.transform);
		Set(icon, "speed", 5f);
		Set(icon, "hoverSound", new AudioClip("hover"));
		Set(icon, "targetObject", targetObject);
		return icon;
	}

	static T Icon<T>(float x, float standX, GameObject targetObject = null) where T : MonoBehaviour
	{
		return (T)Icon(typeof(T), x, standX, targetObject);
	}

	static void Select(Component icon)
	{
		Vector3 p = icon.transform.position;
		Kit.PointAt(p.x, p.y);
		Rig.Step(2);
		Kit.ClickAt(p.x, p.y);
	}

	static void Reach(int mode, float seconds = 8)
	{
		Assert.True(Rig.Run(() => Hero.mode == mode, seconds), "mode " + mode + " not reached; mode " + Hero.mode);
	}

	/// <summary>
	/// A used icon must leave the hero idle, with nextAction 0 and targetSet false.
	/// </summary>
	static void Use(Component icon, int mode)
	{
		Select(icon);
		Reach(mode);
		Reach(0);
		Assert.Equal(0, Hero.nextAction);
		Assert.False(Hero.targetSet);
	}

	static T Add<T>(Component c) where T : Component { return (T)c.gameObject.AddComponent(typeof(T)); }

	[Fact]
	public void EachGateClosesTheIconSystemAndTheIconGrowsWhileHovered()
	{
		Rig.Build();
		FireIcon icon = Icon<FireIcon>(100, 100);
		IconSystem sys = icon.IconSystem;
		Rig.Step();
		// The base scale is orthographicSize / 135; at the starting size of 360 that is about
		// 2.667.
		Assert.Equal(360f / 135, icon.transform.localScale.x, 4);
		Assert.False(sys.on);
		Kit.PointAt(100, 80);
		Rig.Step();
		Assert.True(sys.on);

		// Each pair first closes the system and then opens it again. The pairs cover the pointer
		// leaving the icon, a radius of 100 then 150, a required mode or ability unmet then met,
		// and Lower raised to y 0 then -1. They also cover the disabled and shutDown flags, shown
		// cards and engineYield.
		Action[][] gates =
		{
			new Action[] { () => Kit.PointAt(180, 80), () => Kit.PointAt(100, 80) },
			new Action[] { () => { sys.radiusCheck = true; sys.radius = 100; }, () => sys.radius = 150 },
			new Action[] { () => { sys.requireMode = true; sys.mode = 5; }, () => sys.mode = 0 },
			new Action[] { () => { sys.requireAbility = true; sys.abilityNum = 1; }, () => Rig.Cards.ability = 1 },
			new Action[] { () => sys.Lower.position = Vector3.zero, () => sys.Lower.position = new Vector3(0, -1, 0) },
			new Action[] { () => sys.disabled = true, () => sys.disabled = false },
			new Action[] { () => sys.shutDown = true, () => sys.shutDown = false },
			new Action[] { () => Rig.Cards.show = true, () => Rig.Cards.show = false },
			new Action[] { () => sys.engineYield = true, () => sys.engineYield = false },
		};
		foreach (Action[] gate in gates)
		{
			gate[0]();
			Rig.Step();
			Assert.False(sys.on);
			gate[1]();
			Rig.Step();
			Assert.True(sys.on);
		}

		Hero.hasUmbrella = true;
		// Right clicks over the icon open and close the umbrella, modes -1 then -2. The system
		// stays off until one step after the hero is idle again.
		foreach (int mode in new[] { -1, -2 })
		{
			Kit.ClickAt(100, 80, 1);
			Assert.Equal(mode, Hero.mode);
			Assert.False(sys.on);
			Reach(0, 2);
			Rig.Step();
			Assert.True(sys.on);
		}

		Assert.True(icon.scaler.on);
		Rig.Step(120);
		// After 120 hovered steps the icon grows to 1 + 1/3.5 times its base, about 3.43 at size
		// 360. Walking to -300 zooms the camera below 200, and the scale keeps tracking
		// orthographicSize / 135.
		Assert.Equal(360f / 135 * (1 + 1 / 3.5f), icon.transform.localScale.x, 2);
		Assert.Equal(icon.transform.localScale.x, icon.transform.localScale.y);
		Kit.ClickAt(-300, 80);
		Rig.Step(180);
		Assert.True(Rig.Camera.orthographicSize < 200);
		Assert.Equal(Rig.Camera.orthographicSize / 135, icon.transform.localScale.x, 0.01);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Builds the target at x 260, lets setup fill it, then uses a fire icon at x 200 with stand
	/// point 230. Action 1 shows as mode 2, and the icon's system is disabled afterwards.
	/// </summary>
	static T FireAt<T>(Action<T> setup) where T : MonoBehaviour
	{
		Rig.Build();
		T target = Rig.Add<T>("Target", null, 260);
		Add<SpriteRenderer>(target);
		Add<Animator>(target);
		Add<AudioSource>(target);
		setup(target);
		FireIcon icon = Icon<FireIcon>(200, 230, target.gameObject);
		icon.action = 1;
		Use(icon, 2);
		Assert.Equal(230, Hero.transform.position.x);
		Assert.True(icon.IconSystem.disabled);
		Rig.Step();
		Assert.Empty(Engine.Errors);
		return target;
	}

	[Fact]
	public void TheFireIconLightsAFirePilesAPitAndStartsADrywallTrail()
	{
		OnWhenFire glow = null;
		Fire fire = FireAt<Fire>(f =>
		{
			f.offImage = new Sprite("fire_off");
			f.sitButton = Rig.Icons;
			glow = Rig.Add<OnWhenFire>("Glow");
			Add<SpriteRenderer>(glow);
			glow.fire = f;
		});
		Assert.True(fire.lit);
		Assert.False(Rig.Icons.shutDown);
		Assert.True(glow.rend.enabled);

		FirePit pit = FireAt<FirePit>(p =>
		{
			p.pile = Rig.Strip("FirePit_strip4");
			p.off = new Sprite("pit_off");
			p.logs = Add<SpriteRenderer>(Rig.Add<Logs>("Logs")).GetComponent<Logs>();
			p.lightIcon = Rig.Icons;
		});
		Assert.True(Rig.Run(() => pit.animState == 2, 2));

		Drywall wall = FireAt<Drywall>(d =>
		{
			d.controlWall = d.GetComponent<Animator>();
			d.rendWall = d.GetComponent<SpriteRenderer>();
			d.dryWall = Rig.Add<Transform>("Dry", null, 900).gameObject;
			d.fireTrailRend = Rig.Add<SpriteRenderer>("FireTrail", null, 300);
			d.fireTrail = d.fireTrailRend.gameObject;
			d.waterLine = Rig.Add<Transform>("Water", null, 5000);
			d.wallRight = Rig.Add<Transform>("WallRight", null, 1000);
			d.fireCast = Rig.Icons;
		});
		Assert.Equal(1, wall.state);
		Assert.True(wall.fireTrailRend.enabled);
		float x = wall.fireTrail.transform.position.x;
		Rig.Step(30);
		Assert.Equal(x + 50, wall.fireTrail.transform.position.x, 1);
	}

	[Fact]
	public void TheHookIconPullsAChainWhoseTargetGetsOnOncePerPull()
	{
		Rig.Build();
		Screen3WaterPullSequence sequence = Rig.Add<Screen3WaterPullSequence>("PullSequence");
		// Both leaps and both water lines are single objects, so the sequence switches one of
		// each.
		sequence.leap1 = sequence.leap2 = Rig.Icons;
		sequence.water1 = sequence.water2 = Rig.Add<WaterLine>("Water");
		sequence.water1.gameObject.active = false;
		ChainLogic chain = Rig.Add<ChainLogic>("Chain", null, 200, 100);
		Add<SpriteRenderer>(chain);
		Add<Animator>(chain);
		chain.idle = Rig.Strip("spr_chain1_idle_strip4");
		chain.pull = Rig.Strip("spr_chain1_pull_strip4");
		chain.target = sequence.gameObject;
		HookIcon hook = Icon<HookIcon>(200, 180, chain.gameObject);
		hook.action = 4;
		hook.direction = -1;
		hook.resetPull = true;

		// Each pull flips flipState once, true after the first pull and false after the second.
		// Sixty more steps do not flip it again.
		foreach (bool flipped in new[] { true, false })
		{
			Select(hook);
			// Mode 5 is the pull. The hero stands at 180, facing left as direction -1 sets, and
			// the system stays shut for about one second.
			Reach(5);
			float pulled = Time.time;
			Assert.Equal(180, Hero.transform.position.x);
			Assert.Equal(-1, Hero.transform.localScale.x);
			Assert.True(hook.IconSystem.shutDown);
			Assert.True(Rig.Run(() => !hook.IconSystem.shutDown, 2));
			Assert.Equal(1, Time.time - pulled, 1);
			Reach(0);
			Assert.Equal(flipped, sequence.flipState);
			Rig.Step(60);
			Assert.Equal(flipped, sequence.flipState);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheLeapIconLeapsFromEitherSideAndOneWay()
	{
		Rig.Build();
		LeapIcon leap = Icon<LeapIcon>(200, 0);
		leap.action = 2;
		leap.xLeapSpeed = 150;
		leap.yLeapSpeed = 150;
		leap.leapLandPoint2 = Rig.Add<Transform>("Land2", null, 100);
		leap.midLeapPoint = Rig.Add<Transform>("Mid", null, 200, 40);
		leap.leapLandPoint1 = Rig.Add<Transform>("Land1", null, 300);

		// The first leap launches from 100 and lands on 300, and the second goes back. With
		// oneWay, the hero at 100 still walks to 300 to launch. Every landing is at y 48.
		float[] launch = { 100, 300, 300 }, land = { 300, 100, 100 };
		for (int i = 0; i < 3; i++)
		{
			leap.oneWay = i == 2;
			Select(leap);
			Reach(3);
			Assert.Equal(launch[i], Hero.transform.position.x);
			Reach(0);
			Assert.Equal(new Vector3(land[i], 48, 0), Hero.transform.position);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheClimbIconClimbsFacingRightAndLeft()
	{
		foreach (int look in new[] { 1, -1 })
		{
			Rig.Build();
			// With look 1 the stand point is 190 and the climb ends at (210, 107). With -1 it is
			// 210 and the climb ends at (190, 107). The hero faces the way of look.
			ClimbIcon climb = Icon<ClimbIcon>(200, 200 - 10 * look);
			climb.action = 3;
			climb.climbLook = look;
			climb.GrabPos = Rig.Add<Transform>("Grab", null, 200, 60);
			Use(climb, 4);
			Assert.Equal(new Vector3(200 + 10 * look, 107, 0), Hero.transform.position);
			Assert.Equal(look, Hero.transform.localScale.x);
			Rig.Step();
			Assert.True(Rig.Display.GetComponent<SpriteRenderer>().enabled);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void TheZipLineIconRidesWithItsSoundAndTrail()
	{
		Rig.Build();
		ZipLineIcon zip = Icon<ZipLineIcon>(200, 150);
		zip.action = 5;
		zip.ZipPos = Rig.Add<Transform>("ZipPos", null, 400, 20);
		Select(zip);
		// Moving the pointer away after selecting does not shrink the zip icon; it stays above 1.2
		// times its base scale.
		Kit.PointAt(-300, 80);
		Rig.Step(60);
		Assert.True(zip.scaler.on);
		Assert.True(zip.transform.localScale.x > Rig.Camera.orthographicSize / 135 * 1.2f);

		// Mode 6 is the ride, starting from stand point 150. While riding, a used trail object
		// shows a ride frame and the Display plays zipSound. The sound stops on arrival at (394,
		// -23).
		Reach(6);
		Assert.Equal(150, Hero.transform.position.x);
		Assert.True(Rig.Run(() =>
		{
			GameObject ghost = GameObject.Find("TrailObjectUsed");
			return ghost != null && Kit.Sprite(ghost.transform).StartsWith("spr_zipline_ride_strip4_");
		}, 3));
		AudioSource sound = Rig.Display.audio;
		Assert.Equal("zipSound", sound.clip.name);
		Assert.True(sound.isPlaying);
		Reach(0);
		Assert.False(sound.isPlaying);
		Assert.Equal(new Vector3(394, -23, 0), Hero.transform.position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheSitIconSitsAndStandsUpThroughTheSameIcon()
	{
		Rig.Build();
		SitIcon sit = Icon<SitIcon>(200, 220);
		sit.action = -5;
		sit.sitDiretion = -1;
		sit.sitSprite = new Sprite("sit");
		sit.standSprite = new Sprite("stand");
		Select(sit);
		// Sitting goes through -3 at 220, facing left, to -4, and the icon then shows the stand
		// sprite. Selecting it again stands the hero up through -5 and back to 0, and the icon
		// shows sit again.
		Reach(-3);
		Assert.Equal(220, Hero.transform.position.x);
		Assert.Equal(-1, Hero.transform.localScale.x);
		Reach(-4);
		Rig.Step();
		Assert.Equal("stand", Kit.Sprite(sit));

		Select(sit);
		Reach(-5, 1);
		Reach(0);
		Rig.Step();
		Assert.Equal("sit", Kit.Sprite(sit));
		Assert.Equal(220, Hero.transform.position.x);
		Assert.Empty(Engine.Errors);
	}

	static NotePickupable Pickup(bool umbrella, bool log, out PickupIcon icon)
	{
		Rig.Build();
		NotePickupable item = Rig.Add<NotePickupable>("Pickup", null, 240);
		item.umbrella = umbrella;
		item.log = log;
		icon = Icon<PickupIcon>(240, 230, item.gameObject);
		icon.action = 6;
		// Exactly one kind is picked up: a note when neither the umbrella flag nor the log flag is
		// set.
		icon.pickupNote = !umbrella && !log;
		icon.pickupUmbrella = umbrella;
		icon.pickupLog = log;
		return item;
	}

	[Fact]
	public void ThePickupIconTakesANoteAnUmbrellaAndALog()
	{
		PickupIcon icon;
		foreach (int kind in new[] { 0, 1, 2 })
		{
			NotePickupable item = Pickup(kind == 1, kind == 2, out icon);
			Use(icon, 7);
			Assert.Equal(230, Hero.transform.position.x);
			// Kind 0 gives a wet card, 1 the umbrella and 2 a log, each through mode 7.
			Assert.Equal(kind == 0 ? 1 : 0, Rig.Cards.cards);
			Assert.Equal(kind == 0, Rig.Cards.wetCard);
			Assert.Equal(kind == 1, Hero.hasUmbrella);
			Assert.Equal(kind == 2 ? 1 : 0, Hero.logs);
			// Both objects are destroyed afterwards, and UnityEngine.Object's == treats a
			// destroyed object as equal to null.
			Assert.True(item == null);
			Assert.True(icon == null);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void ReadNotesOpensTheCardsOnlyWithACard()
	{
		Rig.Build();
		ReadNotes read = Icon<ReadNotes>(100, 0);
		// With no card, hovering does not turn the system on and selecting does not show the
		// cards. While the cards show, the system is disabled.
		Kit.PointAt(100, 80);
		Rig.Step(2);
		Assert.False(read.IconSystem.on);
		Select(read);
		Assert.False(Rig.Cards.show);
		Rig.Cards.cards = 1;
		Select(read);
		Assert.True(Rig.Cards.show);
		Rig.Step(5);
		Assert.True(read.IconSystem.disabled);
		Rig.Cards.show = false;
		Rig.Step(2);
		Assert.False(read.IconSystem.disabled);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// These are parallel arrays: Actions[i] is the action number set on an icon of type Icons[i].
	/// </summary>
	static readonly Type[] Icons = { typeof(FireIcon), typeof(HookIcon), typeof(LeapIcon), typeof(ClimbIcon), typeof(ZipLineIcon), typeof(SitIcon), typeof(PickupIcon) };
	static readonly int[] Actions = { 1, 4, 2, 3, 5, -5, 6 };

	static MonoBehaviour Plain(int i, GameObject targetObject = null)
	{
		// Unless a target is given, each icon stands at 250 over a target at 260. The climb and
		// leap fields are set only where the type has them.
		MonoBehaviour icon = Icon(Icons[i], 200, 250, targetObject ?? Rig.Add<Transform>("Target", null, 260).gameObject);
		Set(icon, "action", Actions[i]);
		Set(icon, "climbLook", 1);
		Set(icon, "xLeapSpeed", 150f);
		Set(icon, "yLeapSpeed", 150f);
		return icon;
	}

	static bool Acted(float seconds)
	{
		bool acted = false;
		// The condition is false every time, so Run always steps for the full time. Any mode other
		// than idle 0 or walking 1 counts as acting.
		Rig.Run(() => { acted |= Hero.mode != 0 && Hero.mode != 1; return false; }, seconds);
		return acted;
	}

	[Fact]
	public void AClickAwayFromASelectedIconCancelsItsAction()
	{
		for (int i = 0; i < Icons.Length; i++)
		{
			Rig.Build();
			MonoBehaviour icon = Plain(i);
			Select(icon);
			Rig.Step(10);
			// The pointer moves away and a three-step press starts a walk to -150. The action
			// never starts, the queue empties and the scaler turns off.
			Kit.PointAt(-150, 0);
			Rig.Step();
			Kit.PointAt(-150, 0);
			Engine.SetMouseButton(0, true);
			Rig.Step(3);
			Engine.SetMouseButton(0, false);
			Assert.False(Acted(3), Icons[i].Name);
			Assert.True(Hero.transform.position.x < -100, Icons[i].Name);
			Assert.Equal(0, Hero.nextAction);
			Assert.False(icon.GetComponent<IconScaleToCamera>().on);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void AWallThatClearsTheQueuedActionLetsTheIconGoExceptZipAndSit()
	{
		for (int i = 0; i < Icons.Length; i++)
		{
			Rig.Build();
			MonoBehaviour icon = Plain(i);
			// A wall with right bound 100 stops the hero short of stand point 250 and clears the
			// queued action. Only the zip and sit icons keep their scaler on afterwards.
			Hero.wall = new Vector2(-1000, 100);
			Select(icon);
			Kit.PointAt(-300, 0);
			Assert.False(Acted(3), Icons[i].Name);
			Assert.Equal(100, Hero.transform.position.x);
			Assert.Equal(0, Hero.nextAction);
			Assert.Equal(icon is ZipLineIcon || icon is SitIcon, icon.GetComponent<IconScaleToCamera>().on);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void AnOpenUmbrellaClosesFirstThroughModeMinus2AndLastMode()
	{
		// modes[i] is the mode each action resumes after the umbrella closes through -2: 5, 3, 4,
		// 6, -3 and 30, for the hook icon through the pickup icon. The loop starts at 1, so the
		// fire icon is not checked here.
		int[] modes = { 0, 5, 3, 4, 6, -3, 30 };
		for (int i = 1; i < Icons.Length; i++)
		{
			Rig.Build();
			// The pickup icon gets a log target. pickupLog is set on every icon and skipped where
			// the field is missing.
			NotePickupable log = i == 6 ? Rig.Add<NotePickupable>("Log", null, 260) : null;
			if (log) log.log = true;
			MonoBehaviour icon = Plain(i, log ? log.gameObject : null);
			Set(icon, "pickupLog", true);
			Hero.hasUmbrella = true;
			Rig.Step();
			Kit.ClickAt(0, 0, 1);
			Assert.True(Rig.Run(() => Hero.umbrella, 2));
			Select(icon);
			Reach(-2);
			Assert.Equal(modes[i], Hero.lastMode);
			Reach(modes[i], 2);
			Assert.False(Hero.umbrella);
			Reach(modes[i] == -3 ? -4 : 0);
			Assert.Equal(i == 6 ? 1 : 0, Hero.logs);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void AnIconClickedRightAboveTheHeroStartsItsActionAtItsStandPoint()
	{
		for (int i = 0; i < Icons.Length; i++)
		{
			Rig.Build();
			MonoBehaviour icon = Plain(i);
			// The hero first walks to 200, under the icon. Selecting must still start the action
			// within 3 units of stand point 250.
			Kit.ClickAt(200, 0);
			Assert.True(Rig.Run(() => Hero.mode == 0 && Hero.transform.position.x == 200, 3), Icons[i].Name);
			Select(icon);
			Assert.True(Rig.Run(() => Hero.mode != 0 && Hero.mode != 1, 3), Icons[i].Name);
			Assert.True(Math.Abs(Hero.transform.position.x - 250) < 3, Icons[i].Name + " at " + Hero.transform.position.x);
			Rig.Step(10);
			Assert.Empty(Engine.Errors);
		}
	}
}
