using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AtmosphereTests
{
	/// <summary>
	/// Adds T to the same game object as c, so several scripts can share one object, and returns
	/// the new component through a cast to T.
	/// </summary>
	static T On<T>(Component c) where T : Component { return (T)c.gameObject.AddComponent(typeof(T)); }

	/// <summary>
	/// A parentless Transform at (x, y), used only as a point: region corners (one/two) and spawner
	/// bounds.
	/// </summary>
	static Transform At(float x, float y) { return Rig.Add<Transform>("Corner", null, x, y); }

	static void Put(float x, float y)
	{
		Rig.Player.transform.position = new Vector3(x, y, 0);
		Rig.Player.targetPos = new Vector2(x, y);
	}

	/// <summary>
	/// Passes when the two points are under 0.01 units apart; on failure the message shows the
	/// actual vector.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString()); }

	/// <summary>
	/// Clip names in the order the source played them.
	/// </summary>
	static string[] Played(AudioSource s) { return s.played.Select(p => p.clip.name).ToArray(); }

	static Color Alpha(Color c, float a) { c.a = a; return c; }

	/// <summary>
	/// Lists 22 frames from the hero's walk strip, where i % 4 * 2 + 1 cycles through 1, 3, 5, 7 (i
	/// = 5 gives 3), so only odd walk frames trigger a step. Reflection fills dirtSteps, rockSteps
	/// and the rest with three clips each, named type0 to type2, so tests can read the ground and
	/// the clip index from a clip's name.
	/// </summary>
	static FootSteps Steps()
	{
		FootSteps f = Rig.Add<FootSteps>("FootSteps");
		On<AudioSource>(f);
		Sprite[] walk = Engine.Frames(Rig.Display.walk);
		f.frames = Enumerable.Range(0, 22).Select(i => walk[i % 4 * 2 + 1]).ToArray();
		foreach (string t in new[] { "dirt", "rock", "puddle", "grate", "cloud" })
			typeof(FootSteps).GetField(t + "Steps").SetValue(f, Enumerable.Range(0, 3).Select(i => new AudioClip(t + i)).ToArray());
		f.minVolume = 0.2f;
		f.maxVolume = 0.5f;
		return f;
	}

	/// <summary>
	/// Spans x0 to x1 and reaches far enough up and down (-100 to 100) to cover the hero's path. By
	/// the assertions below, type 0 gives dirt, 1 rock, 2 puddle, 3 grate, 4 cloud, and 5 no sound.
	/// </summary>
	static StepRegion Ground(int type, float x0, float x1)
	{
		StepRegion r = Rig.Add<StepRegion>("StepRegion");
		r.one = At(x0, -100);
		r.two = At(x1, 100);
		r.type = type;
		return r;
	}

	/// <summary>
	/// Three pooled RainDrops start named [Available]; a drop counts as claimed on the frame its
	/// name turns to [Used].
	/// </summary>
	[Fact]
	public void RainDropsComeFromThePoolNearTheCameraAndSpawnedRainRespawnsOnTheGround()
	{
		Rig.Build();
		RainSpawner near = Rig.Add<RainSpawner>("Rain");
		near.lowerLeft = At(-200, 100);
		near.upperRight = At(200, 300);
		near.freq = 0.1f;
		RainSpawner far = Rig.Add<RainSpawner>("Far Rain");
		far.lowerLeft = At(5000, 100);
		far.upperRight = At(5400, 300);
		RainDrop[] drops = new RainDrop[3];
		for (int i = 0; i < 3; i++)
		{
			drops[i] = Rig.Add<RainDrop>("RainDrop[Available]");
			On<SpriteRenderer>(drops[i]);
			On<Animator>(drops[i]);
			drops[i].idle = Rig.Strip("spr_rain_idle_strip1");
			drops[i].drop = Rig.Strip("spr_raindrop_strip4", "spr_rainsplatter_strip3");
		}
		GameObject rain = new GameObject("Particle");
		rain.AddComponent<Particle>();
		rain.AddComponent<SpriteRenderer>();
		Engine.MakePrefab(rain);
		SpwanRain cloud = Rig.Add<SpwanRain>("Cloud", null, 0, 300);
		cloud.rain = rain;
		cloud.goal = 5;
		BoxCollider2D floor = Rig.Add<BoxCollider2D>("Floor");
		floor.size = new Vector2(1000, 40);
		floor.gameObject.layer = LayerMask.NameToLayer("Ground");

		Rig.Step(7);
		List<Particle> fall = new List<Particle>();
		// The loop renames each clone it collects to Drop, so the next Find returns a different
		// clone, and it stops once none is left.
		for (GameObject go; (go = GameObject.Find("Particle(Clone)")) != null; go.name = "Drop") fall.Add(go.GetComponent<Particle>());
		Assert.Equal(5, fall.Count);
		Assert.All(fall, p => Assert.Equal(cloud.transform, p.transform.parent));
		Assert.All(fall, p => Assert.Equal(0, p.renderer.material.color.r));
		int claims = 0, respawns = 0;
		bool[] used = new bool[3];
		float[] lastY = new float[5];
		for (int f = 0; f < 150; f++)
		{
			Rig.Step();
			for (int i = 0; i < 3; i++)
			{
				bool nowUsed = drops[i].name == "RainDrop[Used]";
				if (nowUsed && !used[i])
				{
					claims++;
					Vector3 p = drops[i].transform.position;
					// A claimed drop must appear inside the near spawner's box (-200..200,
					// 100..300), with one unit of slack at the top of each range.
					Assert.InRange(p.x, -200, 201);
					Assert.InRange(p.y, 100, 301);
				}
				used[i] = nowUsed;
			}
			for (int i = 0; i < 5; i++)
			{
				float y = fall[i].transform.position.y;
				Assert.True(y > -20);
				// Falling only lowers y, so a height that rises between frames means the particle
				// was sent back up.
				if (f > 0 && y > lastY[i]) respawns++;
				lastY[i] = y;
			}
		}
		Assert.True(near.run);
		// The far spawner's box lies thousands of units to the right, so it must never start.
		Assert.False(far.run);
		Assert.True(claims > 3);
		Assert.Contains(drops, d => d.GetComponent<SpriteRenderer>().enabled);
		Assert.Contains(drops, d => !d.GetComponent<SpriteRenderer>().enabled);
		Assert.True(respawns >= 5);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThunderRumblesWithGreySkyFlashesInsideItsBoxAndFadesOutside()
	{
		Rig.Build();
		Color sky = new Color(0.1f, 0.2f, 0.4f);
		Rig.Camera.backgroundColor = sky;
		BackgroundFlash back = Rig.Add<BackgroundFlash>("Sky");
		back.cam = Rig.Camera;
		ThunderBox box = Rig.Add<ThunderBox>("Thunder");
		AudioSource src = On<AudioSource>(box);
		box.one = At(-100, -100);
		box.two = At(100, 100);
		box.wait1 = box.wait2 = box.wait3 = 1;
		box.maxVolume = 0.8f;
		box.back = back;
		box.rumble1 = new AudioClip("rumble1");
		box.rumble2 = new AudioClip("rumble2");
		box.rumble3 = new AudioClip("rumble3");
		int grey = 0;
		Assert.True(Rig.Run(() =>
		{
			Color c = Rig.Camera.backgroundColor;
			// The sky (0.1, 0.2, 0.4) has unequal channels, so only a flash counts: a colour whose
			// three channels match and exceed the sky's 0.4 blue.
			if (c.r == c.g && c.g == c.b && c.b > sky.b) grey++;
			return src.played.Count == 3;
		}, 3));
		Assert.Equal(new[] { "rumble1", "rumble2", "rumble3" }, Played(src));
		Assert.All(src.played, p => Assert.Equal(0.8f, p.volume));
		// The three one-second waits give 30 to 40 grey frames in total.
		Assert.InRange(grey, 30, 40);
		// Moving the hero to x = 500 leaves the box (-100..100). Over the next 3 s no fourth
		// rumble plays, the volume falls from 0.8 into 0.1–0.3, and the sky returns to its own
		// colour.
		Put(500, 0);
		Rig.Step(180);
		Assert.Equal(3, src.played.Count);
		Assert.InRange(src.volume, 0.1f, 0.3f);
		Assert.Equal(sky.r, Rig.Camera.backgroundColor.r, 2);
		Assert.Equal(sky.g, Rig.Camera.backgroundColor.g, 2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AudioRegionFadesTheMusicManagerAndRadioRegionFadesUpAfterItsWait()
	{
		Rig.Build();
		MusicManager music = Rig.Add<MusicManager>("MusicManager");
		string[] names = { "lightIndoorRain", "lightOutdoorRain", "heavyIndoorRain", "heavyOutdoorRain", "birds", "crickets", "frogs" };
		// Reflection fills each named AudioSource field of MusicManager with a child source of the
		// same name.
		foreach (string n in names) typeof(MusicManager).GetField(n).SetValue(music, Rig.Add<AudioSource>(n, music.transform));
		AudioRegion inside = Rig.Add<AudioRegion>("Forest");
		inside.one = At(-100, -100);
		inside.two = At(100, 100);
		inside.speed = 0.5f;
		inside.lightIndoorRain = 0.2f;
		inside.birds = 1;
		AudioRegion cave = Rig.Add<AudioRegion>("Cave");
		cave.one = At(1000, -100);
		cave.two = At(1200, 100);
		cave.speed = 1;
		cave.frogs = 1;
		Steps();
		RadioRegion radio = Rig.Add<RadioRegion>("Radio");
		AudioSource air = On<AudioSource>(radio);
		radio.one = At(-100, -100);
		radio.two = At(100, 100);
		radio.transmission = new AudioClip("transmission");
		radio.maxVolume = 0.7f;
		radio.speed = 0.5f;
		radio.waitTime = 1;
		// After 57 frames of 1/60 s at speed 0.5, birds reaches 57 / 60 × 0.5 = 0.475 on its way
		// to 1. The lightIndoorRain target of 0.2 is already reached, and the frogs target of the
		// far cave stays 0.
		Rig.Step(57);
		Assert.Equal(0.2f, music.lightIndoorRainVolume);
		Assert.Equal(0.475f, music.birdsVolume, 3);
		Assert.Equal(0, music.frogsVolume);
		Assert.Equal(0.2f, music.lightIndoorRain.volume);
		Assert.Equal(new[] { "transmission" }, Played(air));
		// The transmission starts looping at volume 0 and stays silent while the one-second
		// waitTime has not passed (57 frames < 60).
		Assert.Equal(0, air.played[0].volume);
		Assert.True(air.loop && air.isPlaying);
		Assert.Equal(0, air.volume);
		Rig.Step(64);
		// After 121 frames, birds has climbed 121 / 60 × 0.5 ≈ 1.008, so it holds at its target of
		// 1.
		Assert.Equal(1, music.birds.volume, 3);
		Assert.InRange(air.volume, 0.45f, 0.5f);
		// Inside the cave, speed 1 moves each volume 0.5 in 30 frames: birds 1 → 0.5 and frogs 0 →
		// 0.5. Leaving the radio box lowers the radio to about 0, and the clip is not started
		// again.
		Put(1100, 0);
		Rig.Step(30);
		Assert.InRange(music.birds.volume, 0.5f, 0.52f);
		Assert.InRange(music.frogs.volume, 0.48f, 0.5f);
		Assert.InRange(air.volume, 0, 0.01f);
		Assert.Single(air.played);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RadioRegion_OnlyAWholeStayOfWaitTimeUnlocksTheFadeAndLeavingFadesDownAtOnePerSecond()
	{
		Rig.Build();
		Steps();
		RadioRegion radio = Rig.Add<RadioRegion>("Radio");
		AudioSource air = On<AudioSource>(radio);
		radio.one = At(-100, -100);
		radio.two = At(100, 100);
		radio.maxVolume = 1;
		radio.speed = 2;
		radio.waitTime = 1;
		Rig.Step(30);
		// x = 100 lies on the box's edge and counts as outside here, because the 30 frames before
		// it do not count toward the wait. After the return, 58 frames (under 1 s) still leave
		// wait set, and the volume stays at 0.
		Put(100, 0);
		Rig.Step(12);
		Put(0, 0);
		Rig.Step(58);
		Assert.True(radio.wait);
		Assert.Equal(0, air.volume);
		// Once 60 frames have passed inside, the fade at speed 2 reaches maxVolume 1 within the
		// remaining frames.
		Rig.Step(42);
		Assert.False(radio.wait);
		Assert.Equal(1, air.volume);
		// Leaving by the other edge sets wait again and fades at 1 per second rather than at speed
		// 2: 30 frames take 1 down to 0.5.
		Put(-100, 0);
		Rig.Step(30);
		Assert.True(radio.wait);
		Assert.Equal(0.5f, air.volume, 2);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// The music manager with a source, maxVolume 0.8 and masterVolume 1; cues add to its nextClip.
	/// </summary>
	static QueSystem Music()
	{
		QueSystem q = Rig.Add<QueSystem>("QueManager");
		On<AudioSource>(q);
		q.maxVolume = 0.8f;
		q.masterVolume = 1;
		return q;
	}

	/// <summary>
	/// A cue at (x, -100), below the hero, that fires for a hero on its right side by default; vol
	/// is the level passed on with the clip.
	/// </summary>
	static StartQue Cue(string clip, float x, float vol)
	{
		StartQue c = Rig.Add<StartQue>("StartQue", null, x, -100);
		c.musicalQue = new AudioClip(clip);
		c.right = true;
		c.vol = vol;
		return c;
	}

	[Fact]
	public void StartQueQueuesItsCueOnceAndQueSystemFadesTheOldTrackOutBeforePlayingIt()
	{
		Rig.Build();
		QueSystem q = Music();
		AudioSource src = q.audio;
		StartQue first = Cue("theme", -50, 0.2f);
		first.fadeSpeed = 0.25f;
		first.loop = true;
		Rig.Step(2);
		Assert.Equal("theme", q.nextClip.name);
		Assert.Empty(src.played);
		// Queueing does not start playback at once: the clip first plays about 3.5 s later, at
		// volume 0 and looping.
		Assert.True(Rig.Run(() => src.played.Count > 0, 4));
		Assert.InRange(Time.time, 3.5f, 3.7f);
		Assert.Equal(new[] { "theme" }, Played(src));
		Assert.Equal(0, src.played[0].volume);
		Assert.True(src.loop);
		Rig.Step(60);
		// The volume rises at fadeSpeed 0.25 per second, so 60 frames give 0.25.
		Assert.Equal(0.25f, src.volume, 2);
		// The kickstart cue starts storm at once at its own vol of 0.6. The fadeOut cue only
		// lowers masterVolume and plays nothing.
		StartQue kick = Cue("storm", -40, 0.6f);
		kick.kickstart = true;
		StartQue fade = Cue("none", -30, 0);
		fade.fadeOut = true;
		Rig.Step(2);
		Assert.Equal(new[] { "theme", "storm" }, Played(src));
		Assert.Equal(0.6f, src.played[1].volume);
		Rig.Step(118);
		Assert.Equal(0.5f, q.masterVolume, 2);
		// After 120 frames masterVolume is 0.5, and the source's 0.4 matches maxVolume 0.8 ×
		// masterVolume 0.5.
		Assert.Equal(0.4f, src.volume, 2);
		Assert.Equal(2, src.played.Count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StartQue_QueuesOnlyAboveItOnItsSideWithEnoughAbilityAndOnlyOnce()
	{
		Rig.Build();
		QueSystem q = Music();
		// Cues at -50 with right set fire in the other tests, so both cues at x = 50 lie right of
		// the hero. Only the one flagged left can fire, and it still waits for Rig.Cards.ability
		// to reach skillReq 2.
		StartQue left = Cue("left", 50, 0);
		left.right = false;
		left.left = true;
		left.skillReq = 2;
		Cue("wrong side", 50, 0);
		// Moved to y = 100, this cue sits above the hero, so the hero is not above it and it never
		// fires.
		Cue("below", -50, 0).transform.position = new Vector3(-50, 100, 0);
		Rig.Step(10);
		Assert.Null(q.nextClip);
		Rig.Cards.ability = 2;
		Rig.Step();
		Assert.Equal("left", q.nextClip.name);
		// Overwriting both clips with "later" and seeing them unchanged after 10 frames shows the
		// left cue does not queue a second time.
		q.nextClip = q.currentClip = new AudioClip("later");
		Rig.Step(10);
		Assert.Equal("later", q.nextClip.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachListedWalkFramePlaysOneStepOfTheGroundTypeThatTheStepRegionSet()
	{
		Rig.Build();
		FootSteps steps = Steps();
		Ground(0, -100, 200);
		Ground(1, 200, 400);
		Ground(4, 400, 700);
		Rig.Step();
		// The walk to x = 600 crosses dirt (-100..200), rock (200..400) and cloud (400..700).
		Kit.ClickAt(600, 0);
		List<string> shown = new List<string>();
		Rig.Run(() => { shown.Add(Kit.Sprite(Rig.Display)); return Rig.Player.mode == 0; }, 6);
		// Counts each change of the shown sprite to an odd walk frame (1, 3, 5 or 7), the frames
		// that Steps lists. The played clips may be one fewer than this count.
		int listed = shown.Where((n, i) => i > 0 && n != shown[i - 1] && n != null && "1357".Contains(n.Last()) && n.StartsWith("spr_walk_")).Count();
		PlayedClip[] played = steps.audio.played.ToArray();
		Assert.InRange(played.Length, listed - 1, listed);
		Assert.Equal(new[] { "dirt", "rock", "cloud" }, played.Select(p => p.clip.name.TrimEnd('0', '1', '2')).Distinct());
		foreach (PlayedClip p in played)
		{
			string t = p.clip.name.TrimEnd('0', '1', '2');
			if (t == "dirt") Assert.InRange(p.volume, 0.2f, 0.5f);
			// The base range is 0.2–0.5. Rock steps are expected at 0.325–0.626 and cloud steps at
			// 0.75 times the base range (0.15–0.375).
			if (t == "rock") Assert.InRange(p.volume, 0.325f, 0.626f);
			if (t == "cloud") Assert.InRange(p.volume, 0.15f, 0.375f);
		}
		Assert.Empty(Engine.Errors);
	}

	static void WalkTo(float x)
	{
		// Walks in hops of at most 200 units, waiting up to 3 s for mode 0 after each. It stops
		// when x equals the target exactly, or after 20 hops.
		for (int i = 0; i < 20 && Rig.Player.transform.position.x != x; i++)
		{
			Kit.ClickAt(Mathf.MoveTowards(Rig.Player.transform.position.x, x, 200), 0);
			Rig.Run(() => Rig.Player.mode == 0, 3);
		}
	}

	[Fact]
	public void FootSteps_ClipsNeverRepeatBackToBackAndAnUnknownGroundIsSilent()
	{
		Rig.Build();
		FootSteps steps = Steps();
		Ground(2, -1000, 300);
		Ground(3, 300, 1000);
		Ground(5, 1000, 2000);
		Rig.Step();
		WalkTo(600);
		WalkTo(-400);
		WalkTo(600);
		int[] order = steps.audio.played.Select(p => p.clip.name.Last() - '0').ToArray();
		Assert.True(order.Length > 60);
		Assert.Equal(new[] { 0, 1, 2 }, order.Distinct().OrderBy(i => i));
		// Subtracts each clip index from the one before it; no difference may be 0, so no clip
		// plays twice in a row.
		Assert.All(order.Skip(1).Select((c, i) => c - order[i]), d => Assert.NotEqual(0, d));
		Assert.Equal(new[] { "puddle", "grate" }, steps.audio.played.Select(p => p.clip.name.TrimEnd('0', '1', '2')).Distinct());
		Assert.All(steps.audio.played, p => Assert.InRange(p.volume, 0.2f, 0.5f));
		// The count is read after arriving at x = 1010, just inside ground type 5. Walking on to
		// 1400 must add no clip.
		WalkTo(1010);
		int heard = steps.audio.played.Count;
		WalkTo(1400);
		Assert.Equal(heard, steps.audio.played.Count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FireFuseAndNoSoundIfNotShownSilenceTheirSourceWhileHidden()
	{
		Rig.Build();
		FireFuse fuse = Rig.Add<FireFuse>("Fuse");
		On<AudioSource>(fuse);
		fuse.rend = On<SpriteRenderer>(fuse);
		NoSoundIfNotShown hum = Rig.Add<NoSoundIfNotShown>("Hum");
		On<AudioSource>(hum).volume = 0.6f;
		SpriteRenderer humRend = On<SpriteRenderer>(hum);
		Rig.Step();
		// Shown, the fuse's source is held at 0.75. Hidden, it drops to 0 within 60 frames.
		Assert.Equal(0.75f, fuse.audio.volume);
		fuse.rend.enabled = humRend.enabled = false;
		Rig.Step(60);
		Assert.Equal(0, fuse.audio.volume);
		// The hidden hum falls 0.5 per second: 0.6 − 0.5 = 0.1 after 60 frames, and 0 after 13
		// more. Shown again, it rises at the same rate, to 0.25 in 30 frames, and stops at its
		// starting 0.6.
		Assert.Equal(0.1f, hum.audio.volume, 3);
		Rig.Step(13);
		Assert.Equal(0, hum.audio.volume);
		fuse.rend.enabled = humRend.enabled = true;
		Rig.Step(30);
		Assert.Equal(0.75f, fuse.audio.volume);
		Assert.Equal(0.25f, hum.audio.volume, 3);
		Rig.Step(60);
		Assert.Equal(0.6f, hum.audio.volume);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheIntroRunsItsLogoAndCreditsThenTheFirstClickZoomsInAndReleasesTheIcons()
	{
		Rig.Build();
		IntroSequence intro = Rig.Intro;
		intro.skip = false;
		intro.sundaeLogo.color = Alpha(Color.white, 0);
		Rig.Icons.engineYield = true;
		Rig.Step();
		// Before any click the cursor is hidden and the cover is fully opaque.
		Assert.False(Screen.showCursor);
		Assert.Equal(1, intro.cover.color.a);
		Kit.ClickAt(0, 0);
		List<string> credits = new List<string>();
		float logo = 0;
		Assert.True(Rig.Run(() =>
		{
			logo = System.Math.Max(logo, intro.sundaeLogo.color.a);
			// A credit is recorded each time the visible text box shows a text different from the
			// last one recorded.
			if (intro.textBox.color.a > 0 && credits.LastOrDefault() != intro.textBox.text) credits.Add(intro.textBox.text);
			return intro.allowStart;
		}, 45));
		// The logo and credits take 33–36 s before allowStart is set. The cover is then clear, the
		// cursor shown and the quit menu unlocked.
		Assert.InRange(Time.time, 33, 36);
		Assert.Equal(1, logo);
		Assert.Equal(0, intro.sundaeLogo.color.a);
		Assert.Equal(new[] { "A Game By", "Alex Doe\nDesign & Programming", "Sam Roe\nArt", "Kim Poe\nMusic and Sound Design" }, credits);
		Assert.Equal(new[] { "introMusic" }, Played(intro.audio));
		Assert.Equal(0, intro.cover.color.a);
		Assert.True(Screen.showCursor);
		Assert.False(Rig.Quit.lockQuit);
		Assert.Equal(360, Rig.Follow.zoom);
		// The first click drops the follow zoom from 360 to 150 and clears engineYield. Over 4 s
		// the camera's orthographicSize closes in on 150.
		Kit.ClickAt(0, 0);
		Assert.Equal(150, Rig.Follow.zoom);
		Assert.False(Rig.Icons.engineYield);
		Assert.False(intro.allow);
		Rig.Step(240);
		Assert.InRange(Rig.Camera.orthographicSize, 150, 160);
		Assert.InRange(intro.logoRend.color.a, 0.01f, 0.05f);
		Assert.Empty(Engine.Errors);
	}

	static Button Menu(string name, bool quit, float x)
	{
		// A child of the quit menu at x offset from it, with a 100 × 40 box so that clicks at its
		// centre land on it.
		Button b = Rig.Add<Button>(name, Rig.Quit.transform, x, 0);
		On<SpriteRenderer>(b);
		On<BoxCollider2D>(b).size = new Vector2(100, 40);
		b.manager = Rig.Quit;
		b.quit = quit;
		return b;
	}

	/// <summary>
	/// Holds the key for one frame and releases it for the next, so scripts see a single press.
	/// </summary>
	static void Key(KeyCode key)
	{
		Engine.SetKey(key, true);
		Rig.Step();
		Engine.SetKey(key, false);
		Rig.Step();
	}

	static void ClickOn(Component c, int button = 0) { Kit.ClickAt(c.transform.position.x, c.transform.position.y, button); }

	[Fact]
	public void EscapeSlidesTheMenuInAndItsButtonsCloseItOrQuit()
	{
		Rig.Build();
		Quit menu = Rig.Quit;
		Button leave = Menu("Quit Button", true, -60);
		Button back = Menu("Back Button", false, 60);
		menu.cover.color = new Color(0, 0, 0, 0);
		Rig.Step();
		menu.lockQuit = false;
		Key(KeyCode.Escape);
		Assert.True(menu.show);
		Rig.Step(60);
		// Within 60 frames the menu slides to a local y of about 70 and the cover reaches half
		// alpha.
		Assert.InRange(menu.transform.localPosition.y, 70, 75);
		Assert.InRange(menu.cover.color.a, 0.49f, 0.5f);
		Kit.PointAt(back.transform.position.x, back.transform.position.y);
		Rig.Step(60);
		Assert.True(back.over);
		Color dim = back.GetComponent<SpriteRenderer>().color;
		Assert.Equal(dim.r, dim.b);
		// Hovering tints the back button green (red equal to blue, green about 0.5) and leaves the
		// quit button's green at 1.
		Assert.InRange(dim.g, 0.5f, 0.52f);
		Assert.Equal(1, leave.GetComponent<SpriteRenderer>().color.g);
		ClickOn(back);
		Assert.False(menu.show);
		Assert.False(Engine.QuitRequested);
		Rig.Step(60);
		// Closing slides the menu back to about y = -142 and clears the cover.
		Assert.InRange(menu.transform.localPosition.y, -145, -140);
		Assert.InRange(menu.cover.color.a, 0, 0.01f);
		Key(KeyCode.Escape);
		// A click away from both buttons also closes an open menu.
		Kit.ClickAt(300, 200);
		Assert.False(menu.show);
		Key(KeyCode.Escape);
		Rig.Step(60);
		ClickOn(leave);
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Quit_LockQuitKeepsTheMenuShutAndLockAnyKeepsItOpenOverTheQuitButton()
	{
		Rig.Build();
		Quit menu = Rig.Quit;
		Button leave = Menu("Quit Button", true, -60);
		Rig.Step();
		// A fresh build has lockQuit set, so Escape does not open the menu and the quit button
		// does not quit.
		Key(KeyCode.Escape);
		Assert.False(menu.show);
		ClickOn(leave);
		Assert.False(Engine.QuitRequested);
		menu.lockQuit = false;
		Key(KeyCode.Escape);
		// After unlocking, two presses open and then shut the menu.
		Key(KeyCode.Escape);
		Assert.False(menu.show);
		Key(KeyCode.Escape);
		Rig.Step(60);
		Kit.PointAt(leave.transform.position.x, leave.transform.position.y);
		Rig.Step();
		// Pointing at the quit button sets lockAny, and a right-click then leaves the menu open.
		// Pointing away clears lockAny, and a right-click then closes it.
		Assert.True(menu.lockAny);
		Engine.SetMouseButton(1, true);
		Rig.Step();
		Engine.SetMouseButton(1, false);
		Assert.True(menu.show);
		Kit.PointAt(300, 200);
		Rig.Step();
		Assert.False(menu.lockAny);
		Kit.ClickAt(300, 200, 1);
		Assert.False(menu.show);
		Key(KeyCode.Escape);
		// Setting lockQuit while the menu is open shuts it on the next frame and keeps Escape from
		// reopening it.
		menu.lockQuit = true;
		Rig.Step();
		Assert.False(menu.show);
		Key(KeyCode.Escape);
		Assert.False(menu.show);
		Assert.False(Engine.QuitRequested);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheEndingKneelsFallsStrikesThreeTimesFadesHumsAndQuits()
	{
		Rig.Build();
		FinalMoment final = Rig.Add<FinalMoment>("Final Moment", null, 100, -50);
		final.quitter = Rig.Quit;
		LightningStrike end = Rig.Add<LightningStrike>("Lightning");
		On<AudioSource>(end);
		end.symbolAni = On<Animator>(end.symbolRend = Rig.Add<SpriteRenderer>("Symbol"));
		end.symbolIdle = Rig.Strip("spr_symbol_strip4");
		end.symbolGlow = Rig.Strip("spr_symbol_glow_strip4");
		end.strikeAni = On<Animator>(end.strikeRend = Rig.Add<SpriteRenderer>("Strike"));
		end.strikeRend.enabled = false;
		end.cover = Rig.Add<SpriteRenderer>("End Cover");
		end.coverSymbol = Rig.Add<SpriteRenderer>("End Symbol");
		end.cover.color = end.coverSymbol.color = Alpha(Color.white, 0);
		end.whiteCover = Rig.Add<SpriteRenderer>("White");
		end.endHum = Rig.Add<AudioSource>("End Hum");
		end.cam = Rig.Follow;
		end.camOff = Rig.Add<OffSetRegion>("End Offset");
		end.camZoom = Rig.Add<ZoomRegion>("End Zoom");
		// The ending's camera regions sit at 5000, far from where the hero moves.
		end.camOff.one = end.camZoom.one = At(5000, 5000);
		end.camOff.two = end.camZoom.two = At(5100, 5100);
		end.strike1 = new AudioClip("strike1");
		end.strike2 = new AudioClip("strike2");
		end.strike3 = new AudioClip("strike3");
		Rig.Display.ending = end;
		Rig.Step(30);
		Assert.Equal(0, Rig.Player.mode);
		Put(150, 0);
		Rig.Step();
		// Reaching x = 150, past the FinalMoment at x = 100, puts the hero in mode -100, locks
		// quitting and hides the cursor.
		Assert.Equal(-100, Rig.Player.mode);
		Assert.True(Rig.Quit.lockQuit);
		Assert.False(Screen.showCursor);
		List<string> poses = new List<string>();
		Assert.True(Rig.Run(() =>
		{
			string pose = Kit.Sprite(Rig.Display);
			// Cuts the frame index after the last '_', so each strip is recorded once in the order
			// it appears.
			pose = pose.Substring(0, pose.LastIndexOf('_'));
			if (poses.LastOrDefault() != pose) poses.Add(pose);
			return end.go;
		}, 10));
		Assert.Equal(new[] { "spr_idle_strip4", "spr_kneedrop_strip15", "spr_kneeidle_strip4", "spr_facefall_strip7", "spr_faceidle_strip4" }, poses);
		List<int> shakes = new List<int>();
		Assert.True(Rig.Run(() =>
		{
			if (Rig.Follow.shake && shakes.LastOrDefault() != Rig.Follow.shakePower) shakes.Add(Rig.Follow.shakePower);
			return end.endHum.isPlaying;
		}, 10));
		// Each of the three strikes shakes the camera harder: power 5, then 10, then 15.
		Assert.Equal(new[] { 5, 10, 15 }, shakes);
		Assert.Equal(new[] { "strike1", "strike2", "strike3" }, Played(end.audio));
		Assert.StartsWith("spr_symbol_glow_strip4_", Kit.Sprite(end.symbolRend));
		Assert.False(end.strikeRend.enabled || end.whiteCover.enabled);
		Rig.Step(240);
		// Four seconds after the hum starts, the cover and the hum are both at half. Both are full
		// when the quit request is made.
		Assert.Equal(0.5f, end.cover.color.a, 2);
		Assert.Equal(0.5f, end.endHum.volume, 2);
		Assert.True(Rig.Run(() => Engine.QuitRequested, 30));
		Assert.Equal(1, end.cover.color.a);
		Assert.Equal(1, end.endHum.volume);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheRightClickHintShowsOnceTheHeroHasTheUmbrellaStopsOnItsLastFrameAndFades()
	{
		Rig.Build();
		ShowRightClick hint = Rig.Add<ShowRightClick>("Right Click");
		SpriteRenderer rend = On<SpriteRenderer>(hint);
		On<Animator>(hint).runtimeAnimatorController = Rig.Strip("Rightclick_strip10");
		hint.player = Rig.Player;
		Rig.Step(30);
		// Until the hero has the umbrella, the hint is hidden and held on frame 0.
		Assert.False(rend.enabled);
		Assert.Equal("Rightclick_strip10_0", Kit.Sprite(rend));
		Rig.Player.hasUmbrella = true;
		Rig.Step(120);
		Assert.True(rend.enabled);
		// Once shown, the hint plays to its last frame (9) and stays there.
		Assert.Equal("Rightclick_strip10_9", Kit.Sprite(rend));
		Assert.Equal(1, rend.color.a);
		Kit.ClickAt(0, 0, 1);
		Assert.True(Rig.Run(() => Rig.Player.umbrella, 2));
		Rig.Step(60);
		// After the umbrella opens, the hint fades to 0.1–0.2 alpha in 60 frames.
		Assert.InRange(rend.color.a, 0.1f, 0.2f);
		Assert.Equal("Rightclick_strip10_9", Kit.Sprite(rend));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheCursorFollowsTheMouseInTheWorldAndSetCursorAppliesItsTexture()
	{
		Rig.Build();
		Cursor cursor = Rig.Add<Cursor>("Cursor", null, 0, 0);
		// The cursor starts at z = 5; the expected points below have z = 0.
		cursor.transform.position = new Vector3(0, 0, 5);
		SetCursor set = Rig.Add<SetCursor>("Set Cursor");
		set.cursorTexture = new Texture2D("cursor");
		Kit.PointAt(120, -40);
		Rig.Step();
		Assert.Equal(set.cursorTexture, Engine.CursorTexture);
		Near(new Vector3(120, -40, 0), cursor.transform.position);
		Kit.ClickAt(300, 100);
		Rig.Step(30);
		Kit.PointAt(250, 60);
		Rig.Step();
		Near(new Vector3(250, 60, 0), cursor.transform.position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TrailGhostsCopyTheHeroAndFadeBackWhileOneShotEffectsEndAtTheirFrame()
	{
		Rig.Build();
		KillOnFrame splash = Rig.Add<KillOnFrame>("Splash");
		On<SpriteRenderer>(splash).sprite = new Sprite("spr_splash_strip4_0");
		On<Animator>(splash).runtimeAnimatorController = Rig.Strip("spr_splash_strip4");
		splash.killFrame = "spr_splash_strip4_3";
		PulseIcon pulse = Rig.Add<PulseIcon>("Pulse");
		pulse.rend = On<SpriteRenderer>(pulse);
		pulse.rend.sprite = new Sprite("pulse_icon_strip3_0");
		On<Animator>(pulse).runtimeAnimatorController = Rig.Strip("pulse_icon_strip3");
		Rig.Step();
		// The implicit bool of a component is false once its object is destroyed. The pulse goes
		// after about 0.16–0.2 s, and the splash when its animation reaches killFrame, at about
		// 0.25–0.3 s.
		Assert.True(pulse && splash);
		Assert.True(Rig.Run(() => !pulse, 1));
		Assert.InRange(Time.time, 0.16f, 0.2f);
		Assert.True(splash);
		Assert.True(Rig.Run(() => !splash, 1));
		Assert.InRange(Time.time, 0.25f, 0.3f);
		Put(40, 10);
		Rig.Player.transform.localScale = new Vector3(-1, 1, 1);
		TrailObject ghost = GameObject.Find("TrailObjectAvailable").GetComponent<TrailObject>();
		// Renaming a pooled ghost to TrailObjectStart makes it copy the hero on the next frame. It
		// takes the hero's sprite, position and mirrored x scale, and its name becomes
		// TrailObjectUsed.
		ghost.name = "TrailObjectStart";
		Rig.Step();
		Assert.Equal("TrailObjectUsed", ghost.name);
		Assert.Equal(Kit.Sprite(Rig.Display), ghost.rend.sprite.name);
		Near(new Vector3(40, 10, 0), ghost.transform.position);
		Assert.Equal(-1, ghost.transform.localScale.x);
		// Alpha falls 4 per second, so after one frame it is 1 − 4 × Rig.Frame. It reaches 0
		// within 0.25 s, inside the 0.3 s allowed, and the ghost returns to the pool.
		Assert.Equal(1 - 4 * Rig.Frame, ghost.rend.color.a, 4);
		Assert.True(Rig.Run(() => ghost.name == "TrailObjectAvailable", 0.3f));
		Assert.Equal(0, ghost.rend.color.a);
		Assert.Null(GameObject.Find("Splash"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LookHelpersSetSpeedOrderStretchWiggleAndColour()
	{
		Rig.Build();
		GeneralAnimationSpeed[] birds = Enumerable.Range(0, 8).Select(i => Rig.Add<GeneralAnimationSpeed>("Bird")).ToArray();
		foreach (GeneralAnimationSpeed b in birds)
		{
			On<Animator>(b);
			b.speed = 0.4f;
			b.flip = true;
		}
		LayerSet set = Rig.Add<LayerSet>("Back");
		On<SpriteRenderer>(set);
		set.layer = -3;
		LayerSetEditor edit = Rig.Add<LayerSetEditor>("Front");
		On<SpriteRenderer>(edit);
		edit.layer = 7;
		LINE line = Rig.Add<LINE>("Rope");
		line.Pos1 = At(0, 0);
		line.Pos2 = At(30, 40);
		WaterWiggle water = Rig.Add<WaterWiggle>("Water");
		water.transform.localScale = new Vector3(10, 1, 1);
		HookNodeTest node = Rig.Add<HookNodeTest>("Node");
		On<SpriteRenderer>(node);
		Rig.Step(2);
		Assert.All(birds, b => Assert.Equal(0.4f, b.control.speed));
		// With flip set, the eight birds must include both mirrored (-1) and unmirrored (1) x
		// scales.
		Assert.Equal(new[] { -1f, 1f }, birds.Select(b => b.transform.localScale.x).Distinct().OrderBy(x => x));
		Assert.Equal(-3, set.renderer.sortingOrder);
		Assert.Equal(7, edit.renderer.sortingOrder);
		// The rope from (0, 0) to (30, 40) sits at the midpoint (15, 20), with length 50 as its z
		// scale. Facing along (30, 40, 0) gives yaw atan2(30, 0) = 90 and pitch −atan2(40, 30) =
		// −53.13°, which reads back as 360 − 53.13.
		Near(new Vector3(15, 20, 0), line.transform.position);
		Assert.Equal(50, line.transform.localScale.z);
		Assert.Equal(90, line.transform.eulerAngles.y, 3);
		Assert.Equal(360 - 53.1301f, line.transform.eulerAngles.x, 3);
		Assert.Equal(Color.red, node.renderer.material.color);
		node.gameObject.SendMessage("ON");
		Assert.Equal(Color.green, node.renderer.material.color);
		HashSet<float> widths = new HashSet<float>();
		for (int i = 0; i < 120; i++)
		{
			Rig.Step();
			// Every wiggle target stays within about ±25% of the starting x scale of 10.
			Assert.InRange(water.targetX, 7.5f, 12.6f);
			Assert.InRange(water.transform.localScale.x, 7.5f, 12.6f);
			widths.Add(water.targetX);
		}
		// The target changes several times over 120 frames: between 8 and 20 distinct widths.
		Assert.InRange(widths.Count, 8, 20);
		Assert.Empty(Engine.Errors);
	}
}
