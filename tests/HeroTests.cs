/*
 * Drives the hero through the shared test rig. Each test rebuilds the scene with Rig.Build, feeds
 * mouse input through Kit in world units or through Rig.Click, and advances frames with Rig.Step
 * or Rig.Run. It then checks the hero's mode, position, shown sprite frame and played sounds.
 * Small helpers lay out walls, slopes, camera regions and water lines as child Transforms placed
 * by coordinate. The rig is static state used by every test, and the assembly attribute below runs
 * the tests one at a time. Each test ends by asserting that Engine.Errors stayed empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HeroTests
{
	/// <summary>
	/// Returns the name of the sprite on the rig's Display renderer, or null when it shows none.
	/// Tests match frames by name prefix.
	/// </summary>
	static string Sprite() { return Kit.Sprite(Rig.Display); }

	[Fact]
	public void LeftClickWalksTheHeroToTheClickedX()
	{
		Rig.Build();
		Rig.Step();
		// Rig.Click works in different units from Kit.ClickAt: this point leads the hero to x 260.
		// The later asserts show the arrival x is the click target rounded, so the fraction does
		// not reach the position.
		Rig.Click(900.4f, 360);
		// In these tests mode 1 is walking and 0 is idle. A scale x of 1 faces right and -1 faces
		// left.
		Assert.Equal(1, Rig.Player.mode);
		Assert.Equal(1, Rig.Player.transform.localScale.x);
		float x0 = Rig.Player.transform.position.x;
		Rig.Step(60);
		// A walk covers 125 units in 60 steps, checked to two decimals.
		Assert.Equal(125, Rig.Player.transform.position.x - x0, 2);
		Assert.StartsWith("spr_walk_strip8_", Sprite());
		// Rig.Run steps until the condition holds or the limit runs out, and returns which
		// happened. Its result must be asserted, or a timeout would pass unnoticed.
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 5));
		Assert.Equal(260, Rig.Player.transform.position.x);
		Rig.Step(2);
		Assert.StartsWith("spr_idle_strip4_", Sprite());

		Rig.Click(100, 360);
		Assert.Equal(-1, Rig.Player.transform.localScale.x);
		float target = Rig.Player.targetPos.x;
		Assert.True(target < 200);
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 5));
		// The target comes from a click and can hold a fraction; the hero's final x equals it
		// rounded.
		Assert.Equal(System.Math.Round(target), Rig.Player.transform.position.x);
		Assert.Empty(Engine.Errors);
	}

	static Move Hero { get { return Rig.Player; } }
	static float X() { return Hero.transform.position.x; }

	/// <summary>
	/// The ability is set on the cards before the first Step, so the hero's first frame already
	/// sees it.
	/// </summary>
	static void Start(int ability = 0)
	{
		Rig.Build();
		Rig.Cards.ability = ability;
		Rig.Step();
	}

	[Fact]
	public void DoubleClickRunsWithAbility4AndWalksBelow()
	{
		foreach (int ability in new[] { 4, 3 })
		{
			Start(ability);
			// Two ClickAt calls back to back put their presses two steps apart, which counts as a
			// double click.
			Kit.ClickAt(400, 0);
			Kit.ClickAt(400, 0);
			float x0 = X();
			Rig.Step(30);
			// With ability 4 the hero runs 100 units in 30 steps. With ability 3 it only walks,
			// covering 62.5, the same pace as a plain walk.
			Assert.Equal(ability == 4 ? 100 : 62.5f, X() - x0, 2);
			Assert.StartsWith(ability == 4 ? "spr_run_strip8_" : "spr_walk_strip8_", Sprite());
			Assert.True(Rig.Run(() => Hero.mode == 0, 5));
			Assert.Equal(400, X());
			Assert.False(Hero.run);
			Assert.Empty(Engine.Errors);
		}
	}

	static string[] Sounds() { return Rig.Display.audio.played.Select(p => p.clip.name).ToArray(); }

	// Steps until done() holds; returns the hero's frame shown just before.
	static string Until(System.Func<bool> done)
	{
		string last = null;
		// The frame is recorded on each step where done() is still false. A done() that holds at
		// once therefore returns null. The step limit is 3.
		Assert.True(Rig.Run(() => { if (done()) return true; last = Sprite(); return false; }, 3));
		return last;
	}

	static string UntilUmbrella(bool open) { return Until(() => Hero.umbrella == open); }

	[Fact]
	public void RightClickOpensAndClosesTheUmbrella()
	{
		Start();
		// Button 1 is the right button. With no umbrella the click changes nothing and plays no
		// sound.
		Kit.ClickAt(0, 0, 1);
		Assert.Equal(0, Hero.mode);
		Assert.False(Hero.umbrella);
		Assert.Empty(Sounds());

		Hero.hasUmbrella = true;
		Kit.ClickAt(0, 0, 1);
		// Mode -1 is opening the umbrella and -2, below, is closing it. Each strip ends on frame
		// _7 before the flag flips and the mode returns to 0.
		Assert.Equal(-1, Hero.mode);
		Assert.Equal("spr_umbrella_open_strip8_7", UntilUmbrella(true));
		Assert.Equal(0, Hero.mode);
		Assert.Equal(new[] { "openBrellaSound" }, Sounds());

		Kit.ClickAt(0, 0, 1);
		Assert.Equal(-2, Hero.mode);
		Assert.Equal("spr_umbrella_close_strip8_7", UntilUmbrella(false));
		Assert.Equal(0, Hero.mode);
		Assert.Equal(new[] { "openBrellaSound", "closeBrellaSound" }, Sounds());
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Rig.Add places left and right only in x, and bottom and top only in y, all as children of
	/// the wall.
	/// </summary>
	static Wall AddWall(float left, float right, float bottom, float top)
	{
		Wall w = Rig.Add<Wall>("Wall");
		w.left = Rig.Add<Transform>("left", w.transform, left);
		w.right = Rig.Add<Transform>("right", w.transform, right);
		w.bottom = Rig.Add<Transform>("bottom", w.transform, 0, bottom);
		w.top = Rig.Add<Transform>("top", w.transform, 0, top);
		return w;
	}

	static LineSlope AddSlope(float x1, float y1, float x2, float y2, float bottom, float top)
	{
		LineSlope s = Rig.Add<LineSlope>("Slope");
		s.point1 = Rig.Add<Transform>("p1", s.transform, x1, y1);
		s.point2 = Rig.Add<Transform>("p2", s.transform, x2, y2);
		s.bottom = Rig.Add<Transform>("bottom", s.transform, 0, bottom);
		s.top = Rig.Add<Transform>("top", s.transform, 0, top);
		return s;
	}

	[Fact]
	public void WallClampsTheWalkAndSlopeSetsY()
	{
		Rig.Build();
		Wall wall = AddWall(-300, 300, -100, 100);
		Rig.Step();
		Assert.Equal(wall.gameObject, Hero.activeWall);
		// An action queued here by hand is dropped when the walk ends against the wall.
		Hero.nextAction = 1;
		// A click at x 500 stops at the wall's right edge, 300, and later steps do not push past
		// it.
		Kit.ClickAt(500, 0);
		Assert.True(Rig.Run(() => Hero.mode == 0, 5));
		Assert.Equal(300, X());
		Assert.Equal(0, Hero.nextAction);
		Rig.Step(30);
		Assert.Equal(300, X());

		// The slope rises from (0,0) to (200,100), half a unit per unit of x. The hero's y is the
		// line plus 48, so at x 100 it stands at 98.
		AddSlope(0, 0, 200, 100, -100, 200);
		Kit.ClickAt(100, 0);
		Assert.True(Rig.Run(() => X() < 200, 2));
		Rig.Step();
		Assert.Equal(X() / 2 + 48, Hero.transform.position.y, 3);
		Assert.True(Rig.Run(() => Hero.mode == 0, 5));
		Assert.Equal(98, Hero.transform.position.y, 3);
		Assert.Empty(Engine.Errors);
	}

	static Vector3 Cam() { return Rig.Camera.transform.position; }

	/// <summary>
	/// Sets fields named one (left, bottom) and two (right, top) by reflection. For a type without
	/// those fields GetField returns null, and the SetValue call then throws.
	/// </summary>
	static T AddRegion<T>(float left, float right, float bottom, float top) where T : Component
	{
		T r = Rig.Add<T>(typeof(T).Name);
		typeof(T).GetField("one").SetValue(r, Rig.Add<Transform>("one", r.transform, left, bottom));
		typeof(T).GetField("two").SetValue(r, Rig.Add<Transform>("two", r.transform, right, top));
		return r;
	}

	[Fact]
	public void CameraFollowsZoomsShakesAndTakesRegions()
	{
		Start();
		Rig.Follow.targetOffSet = new Vector2(0, 50);
		Kit.ClickAt(200, 0);
		Assert.Equal(150, Rig.Follow.zoom);
		Vector3 before = Cam();
		float size = Rig.Camera.orthographicSize;
		Rig.Step();
		// Each step, the camera closes 5/60 of its gap to the hero plus offset, and the
		// orthographic size closes 1/60 of its gap to the zoom. For example, with x at 0 and goal
		// at 200, one step gives about 16.67. z stays at -10.
		Vector3 goal = Hero.transform.position + (Vector3)Rig.Follow.offSet;
		Assert.Equal(before.x + (goal.x - before.x) * 5 / 60, Cam().x, 3);
		Assert.Equal(before.y + (goal.y - before.y) * 5 / 60, Cam().y, 3);
		Assert.Equal(-10, Cam().z);
		Assert.Equal(size + (150 - size) / 60, Rig.Camera.orthographicSize, 3);
		Rig.Step(600);
		Assert.Equal(200, Cam().x, 1);
		Assert.Equal(50, Cam().y, 1);
		Assert.Equal(150, Rig.Camera.orthographicSize, 1);

		Vector3 rest = Cam();
		Rig.Follow.shakePower = 4;
		Rig.Follow.shake = true;
		bool moved = false;
		// While shaking, each step keeps x and y within shakePower of the rest point and z at -10,
		// and at least one step must move.
		for (int i = 0; i < 20; i++)
		{
			Rig.Step();
			Assert.InRange(Cam().x - rest.x, -4, 4);
			Assert.InRange(Cam().y - rest.y, -4, 4);
			Assert.Equal(-10, Cam().z);
			moved |= Cam() != rest;
		}
		Assert.True(moved);
		Rig.Follow.shake = false;

		// Both regions span x 300 to 500. Inside them the region offset (0, -40) replaces the
		// target offset, so the camera settles at y -40 instead of 50. The zoom region sets zoom
		// 250, and offSpeed becomes its zoomSpeed of 2.
		AddRegion<OffSetRegion>(300, 500, -100, 100).offSet = new Vector2(0, -40);
		ZoomRegion zoom = AddRegion<ZoomRegion>(300, 500, -100, 100);
		zoom.zoom = 250;
		zoom.zoomSpeed = 2;
		Kit.ClickAt(400, 0);
		Assert.True(Rig.Run(() => Hero.mode == 0, 5));
		Assert.Equal(2, Rig.Follow.offSpeed);
		Assert.Equal(250, Rig.Follow.zoom);
		Rig.Step(600);
		Assert.Equal(400, Cam().x, 1);
		Assert.Equal(-40, Cam().y, 1);
		Assert.Equal(250, Rig.Camera.orthographicSize, 1);
		Assert.Empty(Engine.Errors);
	}

	static WaterLine AddWater(float x, float top, float bottom)
	{
		WaterLine w = Rig.Add<WaterLine>("WaterLine", null, x);
		w.source = Rig.Add<Transform>("source", w.transform, 0, top);
		w.end = Rig.Add<Transform>("end", w.transform, 0, bottom);
		w.visual = Rig.Add<Transform>("visual", w.transform);
		w.trailObj = Rig.Add<SpriteRenderer>("trail", w.transform);
		w.splashObj = Rig.Add<SpriteRenderer>("splash", w.transform);
		w.endSplash = Rig.Add<Transform>("endSplash").gameObject;
		w.sourceSound = Rig.Add<AudioSource>("waterSound", w.transform);
		w.groundSound = new AudioClip("groundSound");
		w.umbrellaSound = new AudioClip("umbrellaSound");
		return w;
	}

	[Fact]
	public void WaterKillsAndTheHeroRespawnsAtTheCheckPoint()
	{
		Rig.Build();
		// The checkpoint stands at x 100. Walking past it turns it on and makes (100, 0) the
		// respawn point.
		CheckPoint check = Rig.Add<CheckPoint>("CheckPoint", null, 100);
		check.distance = 50;
		AddWater(250, 300, -100);
		Rig.Step();
		Assert.False(check.on);
		Kit.ClickAt(400, 0);
		Assert.True(Rig.Run(() => check.on, 2));
		Assert.Equal(new Vector2(100, 0), Hero.respawnPoint);
		// Mode -10 is death. The hero stops between x 238 and 240, short of the water at 250.
		Assert.True(Rig.Run(() => Hero.mode == -10, 5));
		Assert.InRange(X(), 238, 240);
		Assert.Equal("spr_dead_die_strip8_7", Until(() => Rig.Display.deathState == 1));
		// On the way back, a used trail object showing a dead frame must appear between the
		// checkpoint and the death spot.
		bool ghost = false;
		Assert.True(Rig.Run(() =>
		{
			GameObject g = GameObject.Find("TrailObjectUsed");
			ghost |= g != null && Kit.Sprite(g.transform).StartsWith("spr_dead_") && g.transform.position.x > 100 && g.transform.position.x < 240;
			return Rig.Display.deathState == 2;
		}, 1));
		Assert.True(ghost);
		// The hero respawns at the checkpoint x and y 48. The respawn strip runs to frame _11
		// before control returns, and the target is reset to the respawn point.
		Assert.Equal(new Vector3(100, 48, 0), Hero.transform.position);
		Assert.Equal("spr_dead_respawn_strip12_11", Until(() => Hero.mode == 0));
		Assert.Equal(new Vector2(100, 0), Hero.targetPos);
		Assert.Equal(new Vector3(100, 48, 0), Hero.transform.position);
		Assert.Equal(new[] { "deathSound", "spawnSound" }, Sounds());
		Assert.True(check.on);
		Rig.Step(30);
		Assert.Null(GameObject.Find("TrailObjectUsed"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DoubleClickCountsOnlyTwoPressesWithinAQuarterSecond()
	{
		// Kit.ClickAt spends two steps per click, so gaps of 10 and 16 steps put the presses 12
		// and 18 steps apart. Only the first counts as a double click.
		foreach (int gap in new[] { 10, 16 })
		{
			Start(4);
			Kit.ClickAt(400, 0);
			Rig.Step(gap);
			Kit.ClickAt(400, 0);
			Assert.Equal(gap == 10, Hero.run);
		}
		Assert.True(Rig.Run(() => Hero.mode == 0, 5));

		// Holding the button for 10 steps and releasing it is one press, so no run starts. The
		// later single click walks 25 units in 12 steps.
		Kit.PointAt(0, 0);
		Engine.SetMouseButton(0, true);
		Rig.Step(10);
		Engine.SetMouseButton(0, false);
		Assert.False(Hero.run);
		Rig.Step(20);
		Kit.ClickAt(500, 0);
		Assert.False(Hero.run);
		float x0 = X();
		Rig.Step(12);
		Assert.Equal(25, X() - x0, 2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UmbrellaReturnsToTheModeBeforeIt()
	{
		Start(4);
		Hero.hasUmbrella = true;
		Kit.ClickAt(300, 0);
		Kit.ClickAt(300, 0);
		Assert.True(Hero.run);
		// Right-clicking mid-run opens the umbrella, stops the run and stores walking, mode 1, as
		// the mode to return to. The hero holds its x while the umbrella opens.
		Kit.ClickAt(0, 0, 1);
		Assert.Equal(-1, Hero.mode);
		Assert.Equal(1, Hero.lastMode);
		Assert.False(Hero.run);
		float x0 = X();
		UntilUmbrella(true);
		Assert.Equal(x0, X());
		Assert.Equal(1, Hero.mode);
		Rig.Step(12);
		Assert.StartsWith("spr_walk_umbrella_strip8_", Sprite());
		// The hero's right marker sits at local x 33 while the umbrella is open and at 12 after it
		// closes.
		Assert.Equal(33, Hero.right.localPosition.x);
		Assert.True(Rig.Run(() => Hero.mode == 0, 5));
		Assert.Equal(300, X());
		Rig.Step();
		Assert.StartsWith("spr_idle_umbrella_strip4_", Sprite());

		// Taking the umbrella away makes the next step close it, with idle as the mode to return
		// to.
		Hero.hasUmbrella = false;
		Rig.Step();
		Assert.Equal(-2, Hero.mode);
		Assert.Equal(0, Hero.lastMode);
		UntilUmbrella(false);
		Assert.Equal(0, Hero.mode);
		Assert.Equal(12, Hero.right.localPosition.x);
		Assert.Equal(new[] { "openBrellaSound", "closeBrellaSound" }, Sounds());

		Hero.hasUmbrella = true;
		Kit.ClickAt(0, 0, 1);
		UntilUmbrella(true);
		// With the umbrella open and action -5 queued, arrival first closes the umbrella: mode -2
		// with lastMode -3. The hero then goes on to -3 and -4.
		Hero.nextAction = -5;
		Kit.ClickAt(200, 0);
		Assert.True(Rig.Run(() => Hero.mode == -2, 5));
		Assert.Equal(-3, Hero.lastMode);
		UntilUmbrella(false);
		Assert.Equal(-3, Hero.mode);
		Assert.True(Rig.Run(() => Hero.mode == -4, 2));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WallAndSlopeHoldOnlyStrictlyInsideTheirBoxes()
	{
		Rig.Build();
		// Neither wall holds the hero at the origin: y 0 lies on the first box's bottom edge and x
		// 0 on the second box's left edge. Inside the second box, a click at -200 clamps both the
		// x and the target to 0.
		AddWall(-300, 300, 0, 100);
		Wall wall = AddWall(0, 300, -100, 100);
		Rig.Step();
		Assert.Null(Hero.activeWall);
		Kit.ClickAt(100, 0);
		Assert.True(Rig.Run(() => Hero.mode == 0, 3));
		Assert.Equal(wall.gameObject, Hero.activeWall);
		Kit.ClickAt(-200, 0);
		Assert.True(Rig.Run(() => Hero.mode == 0, 3));
		Assert.Equal(0, X());
		Assert.Equal(0, Hero.targetPos.x);

		Rig.Build();
		// Walking to 250 follows x/2 + 48 until near the top bound 120. The line would give 173 at
		// x 250, but the hero ends between 120 and 121.1.
		AddSlope(0, 0, 200, 100, -100, 120);
		Rig.Step(2);
		Assert.Equal(0, Hero.transform.position.y);
		Kit.ClickAt(250, 0);
		Rig.Step(30);
		Assert.Equal(X() / 2 + 48, Hero.transform.position.y, 3);
		Assert.True(Rig.Run(() => Hero.mode == 0, 3));
		Assert.InRange(Hero.transform.position.y, 120, 121.1f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DeathStopsControlAndEachDeathPlaysThrough()
	{
		Start(4);
		Rig.Add<CheckPoint>("CheckPoint", null, 100).distance = 50;
		AddWater(250, 300, -100);
		AddWater(-50, 300, -100);
		// Dying clears both the queued action and the run flag, and a click during death leaves
		// the mode at -10.
		Hero.nextAction = 1;
		Kit.ClickAt(400, 0);
		Kit.ClickAt(400, 0);
		Assert.True(Hero.run);
		Assert.True(Rig.Run(() => Hero.mode == -10, 3));
		Rig.Step();
		Assert.False(Hero.run);
		Assert.Equal(0, Hero.nextAction);
		Kit.ClickAt(0, 0);
		Assert.Equal(-10, Hero.mode);
		Assert.True(Rig.Run(() => Hero.mode == 0, 3));
		Assert.Equal(new Vector3(100, 48, 0), Hero.transform.position);

		// With fall set, walking left into the water at -50 kills the hero between -40 and -38. By
		// the time deathState is 1, fall is cleared and y is below 0.
		Hero.fall = true;
		Kit.ClickAt(-100, 48);
		Assert.True(Rig.Run(() => Hero.mode == -10, 3));
		Assert.InRange(X(), -40, -38);
		Assert.True(Rig.Run(() => Rig.Display.deathState == 1, 1));
		Assert.False(Hero.fall);
		Assert.True(Hero.transform.position.y < 0);
		Assert.True(Rig.Run(() => Hero.mode == 0, 3));
		Assert.Equal(new Vector3(100, 48, 0), Hero.transform.position);
		Assert.Equal(new[] { "deathSound", "spawnSound", "deathSound", "spawnSound" }, Sounds());

		// With the umbrella open, the same walk crosses the water at -50 and reaches -100 alive.
		Hero.hasUmbrella = true;
		Kit.ClickAt(0, 0, 1);
		UntilUmbrella(true);
		Kit.ClickAt(-100, 48);
		Assert.True(Rig.Run(() => Hero.mode == 0, 3));
		Assert.Equal(-100, X());
		Assert.Empty(Engine.Errors);
	}
}
