/*
 * Covers the objects the hero meets in the world: cards that dry once shown, a log counter and
 * fire pit, stairs and rocks raised by fire, a drywall fire trail, cloud and floating platforms,
 * pouring water lines, water that takes the umbrella, and an owl. Builder helpers attach the
 * renderer, animator, audio, marker Transforms and icon systems each component reads. Clips gives
 * every public AudioClip field a clip named after the field, so played sounds can be checked by
 * name. Tests trigger components by sending "ON", by picking notes up or by moving the hero, then
 * step until a state is reached. Every test ends with Engine.Errors empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	static NoteLogic Card(int n, out SpriteRenderer image)
	{
		// Card n sits under the card manager at x (n-1)*192, so cards 1 to 3 are at 0, 192 and
		// 384. Its animator starts on the wet strip and its collider is 150 by 200.
		NoteLogic c = Clips(Rig.Add<NoteLogic>("Card" + n, Rig.Cards.transform, (n - 1) * 192));
		Add<SpriteRenderer>(c.gameObject);
		Add<Animator>(c.gameObject).runtimeAnimatorController = Rig.Strip("spr_card_wet_strip4");
		Add<BoxCollider2D>(c.gameObject).size = new Vector2(150, 200);
		Add<AudioSource>(c.gameObject);
		c.manager = Rig.Cards;
		c.cardNum = n;
		c.dryCard = new Sprite("card" + n + "_dry");
		image = Add<SpriteRenderer>(Rig.Add<ImageLogic>("Image", c.transform).gameObject);
		return c;
	}

	/// <summary>
	/// The note is sent "ON" one step after it is created, which picks it up. The log flag makes it
	/// a log instead of a note.
	/// </summary>
	static void Pickup(bool log = false)
	{
		NotePickupable note = Rig.Add<NotePickupable>("Note");
		note.log = log;
		Rig.Step();
		note.gameObject.SendMessage("ON");
		Rig.Step();
	}

	static IconSystem Icon(string name, float x = 0)
	{
		IconSystem icon = Rig.Add<IconSystem>(name, null, x);
		icon.Upper = Rig.Add<Transform>("Upper", icon.transform, 0, 1000);
		icon.Lower = Rig.Add<Transform>("Lower", icon.transform, 0, -1000);
		return icon;
	}

	static T Shown<T>(string name, float x = 0, float y = 0, Transform parent = null) where T : Component
	{
		T c = Rig.Add<T>(name, parent, x, y);
		Add<SpriteRenderer>(c.gameObject);
		Add<Animator>(c.gameObject);
		Add<AudioSource>(c.gameObject);
		return c;
	}

	static T Clips<T>(T c) where T : Component
	{
		// Each public AudioClip field gets a clip named after the field, such as logSound1, and
		// the tests match those names in played lists.
		foreach (System.Reflection.FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name));
		return c;
	}

	/// <summary>
	/// Counter sprites logs0 to logs3 stand for 0 to 3 logs and are checked after each pickup.
	/// </summary>
	static Logs Counter()
	{
		Logs logs = Rig.Add<Logs>("Logs", null, 0, 120);
		Add<SpriteRenderer>(logs.gameObject);
		logs.one = new Sprite("logs0");
		logs.two = new Sprite("logs1");
		logs.three = new Sprite("logs2");
		logs.four = new Sprite("logs3");
		return logs;
	}

	/// <summary>
	/// The pit starts with its light icon disabled, its stair actions inactive and its right wall
	/// at 5000, so lighting can be seen moving the wall.
	/// </summary>
	static FirePit Pit(Logs logs)
	{
		FirePit pit = Clips(Shown<FirePit>("FirePit", 300));
		pit.off = new Sprite("FirePit_off");
		pit.pile = Rig.Strip("FirePit_strip4");
		pit.startFlame = Rig.Strip("Firepit_light_strip7");
		pit.flame = Rig.Strip("FirePit_flame_strip4");
		pit.lightIcon = Icon("LightIcon", 300);
		pit.lightIcon.disabled = true;
		pit.logs = logs;
		pit.wall = Rig.Add<Transform>("WallRight", null, 5000);
		pit.stairActions = new GameObject("StairActions");
		pit.stairActions.active = false;
		return pit;
	}

	/// <summary>
	/// The first "ON" piles the logs, reaching animState 2; the second lights the pit.
	/// </summary>
	static void Light(FirePit pit)
	{
		pit.gameObject.SendMessage("ON");
		Assert.True(Rig.Run(() => pit.animState == 2, 2));
		pit.gameObject.SendMessage("ON");
		Assert.True(Rig.Run(() => pit.lit, 2));
	}

	static OffSetRegion Offset()
	{
		OffSetRegion region = Rig.Add<OffSetRegion>("Offset");
		// Both corners share one Transform at x 100000, so the region is a single far point; tests
		// only set or read its offSet.
		region.one = region.two = Rig.Add<Transform>("Corner", null, 100000);
		return region;
	}

	/// <summary>
	/// Setting targetPos as well keeps the hero from walking back to its old target.
	/// </summary>
	static void Place(float x, float y)
	{
		Rig.Player.transform.position = new Vector3(x, y, 0);
		Rig.Player.targetPos = new Vector2(x, y);
	}

	static QueSystem Que()
	{
		QueSystem que = Rig.Add<QueSystem>("QueManager");
		Add<AudioSource>(que.gameObject);
		return que;
	}

	static WaterLine Water(float x)
	{
		WaterLine w = Clips(Rig.Add<WaterLine>("WaterLine", null, x));
		w.source = Rig.Add<Transform>("Source", null, x, 300);
		w.end = Rig.Add<Transform>("End", null, x, -50);
		w.visual = Rig.Add<Transform>("Visual", null, x);
		w.trailObj = Rig.Add<SpriteRenderer>("Trail", null, x);
		w.splashObj = Rig.Add<SpriteRenderer>("Splash", null, x);
		w.sourceSound = Rig.Add<AudioSource>("WaterSound", null, x);
		w.endSplash = new GameObject("EndSplash");
		// endSplash becomes a prefab, and the copy the water spawns is later found as
		// "EndSplash(Clone)".
		Engine.MakePrefab(w.endSplash);
		return w;
	}

	static Transform Mark(float x, float y = 0) { return Rig.Add<Transform>("Mark", null, x, y); }

	/// <summary>
	/// The manager's box spans x 300 to 500 and y -100 to 100, with its middle at 400. The cloud
	/// sits at (400, -48) with its own edges at 350 and 450.
	/// </summary>
	static CloudPlatform Cloud()
	{
		CloudManager m = Rig.Add<CloudManager>("Clouds");
		m.left = Mark(300);
		m.right = Mark(500);
		m.up = Mark(0, 100);
		m.down = Mark(0, -100);
		m.midPoint = Mark(400);
		CloudPlatform c = Clips(Shown<CloudPlatform>("Cloud", 400, -48, m.transform));
		c.left = Mark(350);
		c.right = Mark(450);
		c.idle = Rig.Strip("spr_cloudPlat_idle_strip4");
		c.fall = Rig.Strip("spr_cloudPlat_fall_strip6");
		c.rise = Rig.Strip("spr_cloudPlat_raise_strip6");
		return c;
	}

	/// <summary>
	/// Starts a leap directly, without an icon. The mid point is halfway across and 100 up, the
	/// landing is at x on the same height, both speeds are 300 and the mode is 3. The helper then
	/// waits for idle.
	/// </summary>
	static void Leap(float x)
	{
		Move p = Rig.Player;
		p.midLeapPoint = Mark((p.transform.position.x + x) / 2, p.transform.position.y + 100);
		p.leapLandPoint = Mark(x, p.transform.position.y);
		p.leapState = 1;
		p.xLeapSpeed = p.yLeapSpeed = 300;
		p.mode = 3;
		Assert.True(Rig.Run(() => p.mode == 0, 3));
	}

	static PlatformController Plat(float x)
	{
		PlatformController plat = Clips(Shown<PlatformController>("Plat", x, 1400));
		plat.turnON = Rig.Strip("spr_floatplat_turnOn_strip6");
		plat.turnOFF = Rig.Strip("spr_floatplat_turnOff_strip6");
		plat.ON = Rig.Strip("spr_floatplat_on_strip4");
		plat.OFF = new Sprite("plat_off");
		return plat;
	}

	static int Plays(Component c, AudioClip clip) { return c.audio.played.Count(p => p.clip == clip); }

	/// <summary>
	/// Rests the pointer on the point for one step before the press and release that Kit.ClickAt
	/// performs.
	/// </summary>
	static void Click(float x, float y)
	{
		Kit.PointAt(x, y);
		Rig.Step();
		Kit.ClickAt(x, y);
	}

	[Fact]
	public void AWetCardDriesOncePagesAndCloses()
	{
		Rig.Build();
		SpriteRenderer image1, image2;
		NoteLogic one = Card(1, out image1), two = Card(2, out image2);
		Pickup();
		Pickup();
		// Two pickups give two cards, and opening them selects the latest, card 2.
		Assert.Equal(2, Rig.Cards.cards);
		Rig.Cards.show = true;
		Rig.Step();
		Assert.Equal(2, Rig.Cards.selectedCard);
		// Card 2 is still wet after 80 steps and gets its dry sprite within the next second.
		// Control then returns, ability becomes 1 and wetCard clears.
		Rig.Step(80);
		Assert.False(two.dry);
		Assert.True(Rig.Run(() => two.dry, 1));
		Assert.Equal("card2_dry", Kit.Sprite(two));
		Assert.True(Rig.Run(() => Rig.Cards.allowControl, 5));
		Assert.Equal(1, Rig.Cards.ability);
		Assert.False(Rig.Cards.wetCard);
		// The shown card sits at local y 0 with its image on, and the other card's image is off.
		Assert.Equal(0, two.transform.localPosition.y);
		Assert.True(image2.enabled);
		Assert.False(image1.enabled);

		// Clicking card 1's spot pages to it. It dries the same way and raises ability to 2.
		Click(one.transform.position.x, 0);
		Assert.Equal(1, Rig.Cards.selectedCard);
		Assert.True(Rig.Cards.show);
		Assert.True(Rig.Run(() => one.dry && Rig.Cards.allowControl, 6));
		Assert.Equal(2, Rig.Cards.ability);
		Assert.True(image1.enabled);
		// A click at (0, 130), off the cards, closes them and sets selectedCard to -1 without
		// changing ability.
		Click(0, 130);
		Assert.False(Rig.Cards.show);
		Assert.Equal(-1, Rig.Cards.selectedCard);
		Assert.Equal(2, Rig.Cards.ability);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CardsLockWhileDryingDryOnceAndPageOneStep()
	{
		Rig.Build();
		SpriteRenderer image;
		NoteLogic one = Card(1, out image), two = Card(2, out image), three = Card(3, out image);
		Pickup();
		// Card 2 is not held yet, so it is hidden and its collider is off.
		Assert.False(two.GetComponent<SpriteRenderer>().enabled);
		Assert.False(two.GetComponent<BoxCollider2D>().enabled);
		Rig.Cards.show = true;
		Rig.Step(30);
		// The same closing click is ignored while the card dries, and it closes the cards once
		// control returns.
		Click(0, 130);
		Assert.True(Rig.Cards.show);
		Assert.True(Rig.Run(() => Rig.Cards.allowControl, 6));
		Click(0, 130);
		Assert.False(Rig.Cards.show);
		Rig.Cards.show = true;
		// Reopening keeps card 1 dry; fireSound has played only once.
		Rig.Step(240);
		Assert.Equal(1, Rig.Cards.selectedCard);
		Assert.Equal(0, one.transform.localPosition.y);
		Assert.Equal(1, Rig.Cards.ability);
		Assert.Single(one.audio.played, p => p.clip == one.fireSound);

		Pickup();
		Pickup();
		// With card 3 dry and shown, a click at card 1's current spot moves one page, to card 2,
		// not straight to card 1.
		Assert.True(Rig.Run(() => three.dry && Rig.Cards.allowControl, 6));
		Click(one.transform.position.x, 0);
		Assert.Equal(2, Rig.Cards.selectedCard);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LogsArePiledAndLitRaisingTheStairs()
	{
		Rig.Build();
		Logs logs = Counter();
		// The hint at x 100 shows the counter once the hero walks past it, and is then destroyed.
		ActivateLogGUI hint = Rig.Add<ActivateLogGUI>("LogHint", null, 100);
		hint.player = Rig.Player.transform;
		hint.logGUI = logs;
		IconSystem place = Icon("PlaceIcon", 300);
		Rig.Add<ActivateLogPlace>("LogPlace").icon = place;
		FirePit pit = Pit(logs);
		Rig.Step();
		Assert.Equal("logs0", Kit.Sprite(logs));
		Assert.True(place.shutDown);

		Click(200, 0);
		Assert.True(Rig.Run(() => logs.show, 3));
		Assert.True(hint == null);
		// Each log pickup moves the counter one sprite on. After three, it slides from y 120 to 90
		// and the place icon opens.
		for (int i = 1; i <= 3; i++)
		{
			Pickup(true);
			Assert.Equal("logs" + i, Kit.Sprite(logs));
		}
		Rig.Step(60);
		Assert.Equal(90, logs.transform.localPosition.y, 0);
		Assert.False(place.shutDown);

		// The first "ON" piles the logs with one sound per log, hides the counter and opens the
		// light icon, but the stairs stay inactive.
		pit.gameObject.SendMessage("ON");
		Assert.True(Rig.Run(() => pit.animState == 2, 2));
		Assert.False(logs.show);
		Assert.Equal(new[] { "logSound1", "logSound2", "logSound3" }, pit.audio.played.Select(p => p.clip.name));
		Assert.False(pit.lightIcon.disabled);
		Assert.False(pit.stairActions.active);

		// The second "ON" lights the pit. The stairs activate, the light icon closes, the right
		// wall moves from 5000 to 8735 and engulfSound plays once.
		pit.gameObject.SendMessage("ON");
		Assert.True(Rig.Run(() => pit.lit, 2));
		Assert.True(pit.stairActions.active);
		Assert.True(pit.lightIcon.disabled);
		Assert.Equal(8735, pit.wall.position.x);
		Assert.Equal(1, Plays(pit, pit.engulfSound));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirePitIgnoresOnOutOfTurnAndAFullLoadSkipsTheHint()
	{
		Rig.Build();
		Logs logs = Counter();
		ActivateLogGUI hint = Rig.Add<ActivateLogGUI>("LogHint", null, 100);
		hint.player = Rig.Player.transform;
		hint.logGUI = logs;
		FirePit pit = Pit(logs);
		for (int i = 0; i < 3; i++) Pickup(true);
		// With all three logs already held, placing the hero past the hint skips it: the counter
		// stays hidden and the hint remains.
		Place(200, 0);
		Rig.Step(5);
		Assert.False(logs.show);
		Assert.True(hint != null);

		// An "ON" during piling is ignored: animState stays 1, then reaches 2 and holds the pile's
		// frame _3.
		pit.gameObject.SendMessage("ON");
		Rig.Step(20);
		pit.gameObject.SendMessage("ON");
		Assert.Equal(1, pit.animState);
		Assert.True(Rig.Run(() => pit.animState == 2, 2));
		Rig.Step(60);
		Assert.Equal(2, pit.animState);
		Assert.Equal("FirePit_strip4_3", Kit.Sprite(pit));
		pit.gameObject.SendMessage("ON");
		Assert.True(Rig.Run(() => pit.lit, 2));
		// An "ON" after lighting is ignored too: animState ends at 4, engulfSound still has one
		// play and the flame strip runs.
		Rig.Step(5);
		pit.gameObject.SendMessage("ON");
		Rig.Step(60);
		Assert.Equal(4, pit.animState);
		Assert.Equal(1, Plays(pit, pit.engulfSound));
		Assert.StartsWith("FirePit_flame_strip4_", Kit.Sprite(pit));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StairsRiseInTurnOnceThePitIsLit()
	{
		Rig.Build();
		Que();
		FirePit pit = Pit(Counter());
		Stairs stairs = Clips(Rig.Add<Stairs>("Stairs"));
		pit.stairActions = stairs.gameObject;
		stairs.gameObject.active = false;
		Add<AudioSource>(stairs.gameObject);
		stairs.fire = pit;
		// The zoom region spans ±1000 with zoom 360, and the offset region is handed to the stairs
		// as well.
		stairs.zoomer = Rig.Add<ZoomRegion>("Zoom");
		stairs.zoomer.one = Rig.Add<Transform>("One", null, -1000, -1000);
		stairs.zoomer.two = Rig.Add<Transform>("Two", null, 1000, 1000);
		stairs.zoomer.zoom = 360;
		stairs.offSet = Offset();
		RockLight[] lights = new RockLight[3];
		for (int i = 0; i < 3; i++)
		{
			lights[i] = Shown<RockLight>("Stair" + i, 400 + 50 * i, 0, stairs.transform);
			lights[i].off = new Sprite("rock_off");
			lights[i].on = Rig.Strip("spr_rocklight_strip4");
		}
		stairs.stairRend1 = lights[0];
		stairs.stairRend2 = lights[1];
		stairs.stairRend3 = lights[2];
		stairs.stair1 = lights[0].transform;
		stairs.stair2 = lights[1].transform;
		stairs.stair3 = lights[2].transform;
		Rig.Step();
		Light(pit);
		Rig.Step();
		// Right after lighting, stair 1 is unlit at local y -212, and the stairs' cue is queued as
		// the music system's next clip.
		Assert.Equal(-212, stairs.stair1.localPosition.y);
		Assert.Equal("rock_off", Kit.Sprite(lights[0]));
		Assert.Same(stairs.musicalQue, stairs.musicalSystem.nextClip);

		// The stairs rise one after another. Stair 1 reaches -90 while stair 2 waits at -250, the
		// follow zoom is 300 and stair 1 lights up.
		Assert.True(Rig.Run(() => stairs.stair1.localPosition.y == -90, 2));
		Assert.Equal(-250, stairs.stair2.localPosition.y);
		Assert.Equal(300, Rig.Follow.zoom);
		Assert.StartsWith("spr_rocklight_strip4_", Kit.Sprite(lights[0]));
		Assert.True(Rig.Run(() => stairs.stair3.localPosition.y > -282, 3));
		// Stair 2 ends near -20 and the offset's y is 140. After 120 more steps the three stairs
		// rest near -90, -20 and 70, all lit.
		Assert.Equal(-20, stairs.stair2.localPosition.y, 10.0);
		Assert.Equal(140, stairs.offSet.offSet.y);
		Rig.Step(120);
		for (int i = 0; i < 3; i++) Assert.Equal(new[] { -90f, -20, 70 }[i], lights[i].transform.localPosition.y, 10.0);
		Assert.All(lights, l => Assert.StartsWith("spr_rocklight_strip4_", Kit.Sprite(l)));
		// The hum starts only after the three start sounds, and it loops.
		Assert.False(stairs.audio.isPlaying);
		Assert.True(Rig.Run(() => stairs.audio.isPlaying, 3));
		Assert.Equal(new[] { "startSound1", "startSound2", "startSound3", "humSound" }, stairs.audio.played.Select(p => p.clip.name));
		Assert.True(stairs.audio.loop);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALitFireRaisesSevenRockAndDropsPlatFall()
	{
		Rig.Build();
		QueSystem que = Que();
		Fire fire = Shown<Fire>("Fire", 600);
		fire.offImage = new Sprite("fire_off");
		fire.sitButton = Icon("SitIcon", 600);
		fire.GetComponent<Animator>().runtimeAnimatorController = Rig.Strip("spr_fire_strip4");
		SevenRock rock = Clips(Shown<SevenRock>("SevenRock", 700, 50));
		rock.off = new Sprite("seven_off");
		rock.turnOn = Rig.Strip("Seven_light_strip9");
		rock.floating = Rig.Strip("Seven_float_strip4");
		rock.fire = fire;
		rock.zoom1 = Offset();
		rock.wallRight = Rig.Add<Transform>("WallRight", null, 5000);
		PlatFall plat = Clips(Shown<PlatFall>("PlatFall", 800, 100));
		plat.off = new Sprite("plat_off");
		plat.fire = fire;
		plat.oldWall = Rig.Add<Transform>("OldWall", null, 1000);
		Rig.Step(30);
		Assert.Equal("seven_off", Kit.Sprite(rock));
		Assert.InRange(plat.transform.position.y, 90, 110);

		// Lighting the fire turns the rock on. Its right wall moves from 5000 to 7720, its cue is
		// queued, and it plays the active sound, the fire sound and a looping hum.
		fire.gameObject.SendMessage("ON");
		Assert.True(Rig.Run(() => rock.aniState == 1, 2));
		Rig.Step();
		Assert.Equal(7720, rock.wallRight.position.x);
		Assert.Same(rock.musicalQue, que.nextClip);
		Assert.Equal(new[] { "activeSound", "fireSound", "humSound" }, rock.audio.played.Select(p => p.clip.name));
		Assert.True(rock.audio.loop && rock.audio.isPlaying);
		// The platform drops to local y -45 and moves its old wall from 1000 to 2218, playing the
		// deactive sound and then the land sound. The rock floats up to about y 200.
		Assert.True(Rig.Run(() => plat.landed, 2));
		Assert.Equal(-45, plat.transform.localPosition.y);
		Assert.Equal(2218, plat.oldWall.position.x);
		Assert.Equal(new[] { "deactiveSound", "landSound" }, plat.audio.played.Select(p => p.clip.name));
		Rig.Step(60);
		Assert.InRange(rock.transform.position.y, 180, 220);
		Assert.StartsWith("Seven_float_strip4_", Kit.Sprite(rock));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DrywallTrailDiesInOpenWaterAndBurnsPastTheUmbrella()
	{
		Rig.Build();
		WaterLine water = Water(400);
		Drywall dw = Clips(Rig.Add<Drywall>("Drywall"));
		Add<AudioSource>(dw.gameObject);
		dw.dryWall = Shown<Transform>("DryWall", 700).gameObject;
		dw.rendWall = dw.dryWall.GetComponent<SpriteRenderer>();
		dw.controlWall = dw.dryWall.GetComponent<Animator>();
		dw.controlWall.runtimeAnimatorController = Rig.Strip("spr_drywall_strip1");
		dw.wallBurn = Rig.Strip("spr_drywall_burn_strip14");
		dw.fireTrailRend = Rig.Add<SpriteRenderer>("FireTrail", null, 100);
		dw.fireTrail = dw.fireTrailRend.gameObject;
		dw.waterLine = water.transform;
		dw.waterLineData = water;
		dw.fireCast = Icon("FireCast");
		dw.fireCast.disabled = true;
		dw.wallRight = Rig.Add<Transform>("WallRight", null, 5000);
		Rig.Step();
		// Without the umbrella, the trail moves from 100 to 200 in 60 steps and dies at the water
		// at 400, state 0. It then returns to 100 hidden, and the fire icon reopens.
		dw.gameObject.SendMessage("ON");
		Rig.Step(60);
		Assert.True(dw.fireTrailRend.enabled);
		Assert.Equal(200, dw.fireTrail.transform.position.x, 1.0);
		Assert.True(Rig.Run(() => dw.state == 0, 4));
		Rig.Step();
		Assert.False(dw.fireCast.disabled);
		Assert.False(dw.fireTrailRend.enabled);
		Assert.Equal(100, dw.fireTrail.transform.position.x);

		Rig.Player.hasUmbrella = true;
		// Button 1 at this point opens the umbrella, and the hero then stands under the water at
		// 400.
		Rig.Click(640, 360, 1);
		Assert.True(Rig.Run(() => Rig.Player.umbrella, 2));
		Click(400, 0);
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 5));
		Assert.True(water.umbrella);
		// With the water held off, the trail reaches the wall: state 2, and the wall's right edge
		// moves from 5000 to 9412. The burn strip ends on frame _13 before the wall hides. A later
		// "ON" changes nothing, and burnSound plays once.
		dw.gameObject.SendMessage("ON");
		Assert.True(Rig.Run(() => dw.state == 2, 7));
		Assert.Equal(9412, dw.wallRight.position.x);
		Assert.True(Rig.Run(() => !dw.rendWall.enabled, 2));
		Assert.Equal("spr_drywall_burn_strip14_13", Kit.Sprite(dw.rendWall));
		dw.gameObject.SendMessage("ON");
		Rig.Step();
		Assert.Equal(2, dw.state);
		Assert.Equal(1, Plays(dw, dw.burnSound));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACloudBurstsKillsAndReforms()
	{
		Rig.Build();
		CloudPlatform cloud = Cloud();
		Rig.Step();
		// Walking to 420 bursts the cloud once the hero is between 350 and 365. The hero dies and
		// falls below y -20, and the cloud hides in state 4. After respawn it reforms to state 0.
		Click(420, 0);
		Assert.True(Rig.Run(() => cloud.state == 1, 4));
		Assert.InRange(Rig.Player.transform.position.x, 350, 365);
		Assert.Equal(1, Plays(cloud, cloud.burstSound));
		Assert.True(Rig.Run(() => Rig.Player.mode == -10, 1));
		Rig.Step(10);
		Assert.True(Rig.Player.transform.position.y < -20);
		Assert.True(Rig.Run(() => cloud.state == 4, 1));
		Assert.False(cloud.GetComponent<SpriteRenderer>().enabled);
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 5));
		Assert.True(Rig.Run(() => cloud.state == 0, 2));
		Assert.True(cloud.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(1, Plays(cloud, cloud.reformSound));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnlyTheColumnInsideTheBoxBurstsAndRunningGetsMoreGrace()
	{
		Rig.Build();
		CloudPlatform cloud = Cloud();
		Rig.Cards.ability = 4;
		Rig.Step();
		// At y 150 the hero is above the box's top at 100, so walking across does not burst the
		// cloud.
		Place(300, 150);
		Click(480, 150);
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 3));
		Assert.Equal(0, cloud.state);

		Place(200, 0);
		Rig.Step(30);
		Kit.PointAt(480, 0);
		Rig.Step();
		Kit.ClickAt(480, 0);
		Kit.ClickAt(480, 0);
		// Running in from 200, the burst comes 0.39 to 0.42 seconds after the hero passes x 350.
		Assert.True(Rig.Run(() => Rig.Player.transform.position.x > 350, 2));
		Assert.True(Rig.Player.run);
		float entered = Time.time;
		Assert.True(Rig.Run(() => cloud.state == 1, 1));
		Assert.InRange(Time.time - entered, 0.39, 0.42);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlatformsTurnOnUnderALeapAndDropPastTheNext()
	{
		Rig.Build();
		Place(0, 1448);
		PlatformLogic logic = Rig.Add<PlatformLogic>("Platforms");
		PlatformController one = logic.plat1 = Plat(200), two = logic.plat2 = Plat(400);
		logic.leap1 = Icon("Leap1", 100);
		logic.leap2 = Icon("Leap2", 300);
		logic.leap3 = Icon("Leap3", 500);
		LedgeController ledge = logic.ledge = Shown<LedgeController>("Ledge", 150, 1400);
		ledge.fall = Rig.Strip("spr_ledgecrumble_strip16");
		ledge.ON = new Sprite("ledge_on");
		ledge.OFF = new Sprite("ledge_off");
		Rig.Step(30);
		// The two platforms float around 1400 in opposite phase, so their heights sum to 2800.
		Assert.InRange(one.transform.position.y, 1395, 1405);
		Assert.Equal(2800, one.transform.position.y + two.transform.position.y, 3);
		Assert.Equal("plat_off", Kit.Sprite(one));

		// Landing on platform 1 shuts leap 1, turns the platform on to state 2 and crumbles the
		// ledge to state 2.
		Leap(200);
		Assert.True(logic.leap1.shutDown);
		Assert.True(Rig.Run(() => one.state == 2, 1));
		Assert.Equal(0, two.state);
		Assert.True(Rig.Run(() => ledge.state == 2, 2));
		Assert.Equal("ledge_off", Kit.Sprite(ledge));
		// Landing on platform 2 turns it on and platform 1 off, and the platform that went off
		// drops below 1390 and tilts. Leaping on to 600 drops platform 2 the same way.
		Leap(400);
		Assert.True(Rig.Run(() => two.state == 2 && one.state == 0, 1));
		Rig.Step(30);
		Assert.True(one.transform.position.y < 1390);
		Assert.NotEqual(0, one.transform.eulerAngles.z);
		Leap(600);
		Assert.True(Rig.Run(() => two.state == 0, 1));
		Rig.Step(30);
		Assert.True(two.transform.position.y < 1390);
		Assert.Equal(new[] { "onSound", "offSound" }, one.audio.played.Select(p => p.clip.name));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PullSequenceSwapsPouringLinesAndTheUmbrellaHoldsTheWater()
	{
		Rig.Build();
		WaterLine one = Water(200), two = Water(400);
		Screen3WaterPullSequence seq = Rig.Add<Screen3WaterPullSequence>("PullSequence");
		seq.water1 = one;
		seq.water2 = two;
		seq.leap1 = Icon("Leap1");
		seq.leap2 = Icon("Leap2");
		Rig.Step();
		Assert.True(seq.leap1.shutDown && !seq.leap2.shutDown);
		seq.gameObject.SendMessage("ON");
		Rig.Step();
		Assert.True(one.pour && two.fall);
		Assert.True(!seq.leap1.shutDown && seq.leap2.shutDown);
		// The falling line's source drops to its end at -50. The trail and splash then hide, and
		// an end-splash copy appears at (400, 5).
		Assert.True(Rig.Run(() => two.source.position.y == -50, 2));
		Rig.Step();
		Assert.False(two.trailObj.enabled || two.splashObj.enabled);
		Assert.Equal(new Vector3(400, 5, 0), GameObject.Find("EndSplash(Clone)").transform.position);

		seq.gameObject.SendMessage("ON");
		Rig.Step(2);
		Assert.True(two.pour && one.fall);
		Assert.Equal(300, two.source.position.y);
		Assert.InRange(two.end.position.y, 200, 299);
		Assert.True(Rig.Run(() => two.splashObj.enabled, 2));
		Assert.Equal(-50, two.end.position.y);

		Rig.Player.hasUmbrella = true;
		Rig.Click(640, 360, 1);
		Assert.True(Rig.Run(() => Rig.Player.umbrella, 2));
		Click(400, 0);
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 5));
		Assert.Equal(28, two.end.position.y);
		Assert.Same(two.umbrellaSound, two.sourceSound.clip);
		Assert.True(two.umbrella);
		Rig.Click(640, 360, 1);
		Assert.True(Rig.Run(() => Rig.Player.mode == -10, 2));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WaterFallRunsDownAndTheGeyserRaisesThePlatform()
	{
		Rig.Build();
		WaterFallScreen2 fall = Rig.Add<WaterFallScreen2>("WaterFall", null, 300);
		fall.line = Rig.Add<Transform>("Line", null, 300).gameObject;
		fall.source = Rig.Add<Transform>("Source", fall.line.transform, 0, 400);
		fall.end = Mark(300, -50);
		fall.trail = Rig.Add<SpriteRenderer>("Trail");
		fall.leaper = Icon("Leap");
		fall.leaper.shutDown = true;
		fall.splash = new GameObject("Splash");
		Engine.MakePrefab(fall.splash);
		WaterPlatform plat = Clips(Shown<WaterPlatform>("WaterPlatform", 500));
		plat.idle = new Sprite("platform_idle");
		plat.raise = Rig.Strip("Screen3_platform_raise_strip9");
		plat.up = Rig.Strip("Screen3_platform_up_strip4");
		plat.offSet = Offset();
		plat.offSet.offSet.x = 100;
		PullToRaise pull = Rig.Add<PullToRaise>("PullToRaise");
		pull.waterPlatform = plat;
		pull.leap1 = Icon("Leap1");
		pull.leap2 = Icon("Leap2");
		pull.leap1.shutDown = pull.leap2.shutDown = true;
		Rig.Step();
		Assert.False(fall.trail.enabled);
		// The line runs down and is destroyed within two seconds. This opens its leap and leaves a
		// splash copy at (300, 5).
		fall.gameObject.SendMessage("ON");
		Rig.Step();
		Assert.True(fall.trail.enabled);
		Assert.True(Rig.Run(() => fall.line == null, 2));
		Assert.False(fall.leaper.shutDown);
		Assert.Equal(new Vector3(300, 5, 0), GameObject.Find("Splash(Clone)").transform.position);

		Rig.Step(30);
		Assert.Equal("platform_idle", Kit.Sprite(plat));
		Assert.True(pull.leap1.shutDown);
		// The platform's "ON" opens both leaps and plays the rise sound, then a looping geyser
		// sound. It also brings the offset x from 100 down to 20 or less.
		plat.gameObject.SendMessage("ON");
		Rig.Step();
		Assert.False(pull.leap1.shutDown || pull.leap2.shutDown);
		Assert.True(Rig.Run(() => plat.audio.isPlaying, 2));
		Assert.Equal(new[] { "riseSound", "gyserSound" }, plat.audio.played.Select(p => p.clip.name));
		Assert.True(plat.audio.loop);
		Rig.Step(60);
		Assert.StartsWith("Screen3_platform_up_strip4_", Kit.Sprite(plat));
		Assert.InRange(plat.offSet.offSet.x, 0, 20);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheWaterTakesTheUmbrellaAndDownGradeSlowsTheHero()
	{
		Rig.Build();
		GameObject fly = new GameObject("UmbrellaFly");
		((UmbrellaFly)fly.AddComponent(typeof(UmbrellaFly))).speed = 1;
		Engine.MakePrefab(fly);
		Rig.Display.flyingUmbrella = fly;
		loseUmbrella lose = Rig.Add<loseUmbrella>("LoseUmbrella", null, 100, -100);
		lose.waterLine = Water(300);
		lose.wallLeft = new GameObject("WallLeft");
		Rig.Add<DownGrade>("DownGrade", null, 400, -100);
		Rig.Cards.ability = 2;
		Rig.Player.hasUmbrella = true;
		Rig.Step();
		Click(150, 0);
		// Reaching the region starts mode -20. The left wall moves to 330, the water stops
		// killing, and the flying umbrella appears at (317, 18).
		Assert.True(Rig.Run(() => Rig.Player.mode == -20, 2));
		Assert.Equal(330, lose.wallLeft.transform.position.x);
		Assert.True(lose.waterLine.noDeath);
		Assert.True(Rig.Run(() => GameObject.Find("UmbrellaFly(Clone)") != null, 5));
		Assert.Equal(new Vector3(355 - 38, 18, 0), GameObject.Find("UmbrellaFly(Clone)").transform.position);
		// Afterwards the umbrella and the ability are gone, the target speed is 100 and the walk
		// strip is slowWalk1.
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 4));
		Assert.False(Rig.Player.hasUmbrella);
		Assert.Equal(0, Rig.Cards.ability);
		Assert.Equal(100, Rig.Player.targetSpeed);
		Assert.Same(Rig.Display.slowWalk1, Rig.Display.walk);
		Assert.True(Rig.Run(() => GameObject.Find("UmbrellaFly(Clone)") == null, 5));

		Click(600, 0);
		// Passing the downgrade at 400 goes through mode -30. After it the hero walks 75 units per
		// 60 steps on the slow_walk2 strip.
		Assert.True(Rig.Run(() => Rig.Player.mode == -30, 4));
		Assert.True(Rig.Run(() => Rig.Player.mode == 1, 3));
		Rig.Step(30);
		float x = Rig.Player.transform.position.x;
		Rig.Step(60);
		Assert.Equal(75, Rig.Player.transform.position.x - x, 1);
		Assert.StartsWith("spr_slow_walk2_strip8_", Kit.Sprite(Rig.Display));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheOwlTurnsOnceTheHeroPassesAndStaysOn()
	{
		Rig.Build();
		OwlLogic owl = Clips(Shown<OwlLogic>("Owl", 300, 200));
		owl.off = new Sprite("owl_off");
		owl.on = new Sprite("owl_on");
		owl.GetComponent<Animator>().runtimeAnimatorController = owl.turn = Rig.Strip("spr_owl_turn_strip6");
		owl.endFrame = "spr_owl_turn_strip6_5";
		owl.target = Mark(100, -100);
		owl.allowSound = true;
		Rig.Step(30);
		Assert.Equal("owl_off", Kit.Sprite(owl));
		// Walking past the owl to 200 turns it, state 1, and then sets it on, state 2. Walking
		// back to 0 leaves it on, with the hoot sound and then the neck sound played.
		Click(200, 0);
		Assert.True(Rig.Run(() => owl.state == 1, 2));
		Assert.True(Rig.Run(() => owl.state == 2, 2));
		Click(0, 0);
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 3));
		Assert.Equal(2, owl.state);
		Assert.Equal("owl_on", Kit.Sprite(owl));
		Assert.Equal(new[] { "hootSound", "neckSound" }, owl.audio.played.Select(p => p.clip.name));
		Assert.Empty(Engine.Errors);
	}
}
