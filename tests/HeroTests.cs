using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HeroTests
{
	static string Sprite() { return Kit.Sprite(Rig.Display); }

	[Fact]
	public void J1_LeftClickWalksTheHeroToTheClickedX()
	{
		Rig.Build();
		Rig.Step();
		Rig.Click(900.4f, 360);
		Assert.Equal(1, Rig.Player.mode);
		Assert.Equal(1, Rig.Player.transform.localScale.x);
		float x0 = Rig.Player.transform.position.x;
		Rig.Step(60);
		Assert.Equal(125, Rig.Player.transform.position.x - x0, 2);
		Assert.StartsWith("spr_walk_strip8_", Sprite());
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 5));
		Assert.Equal(260, Rig.Player.transform.position.x);
		Rig.Step(2);
		Assert.StartsWith("spr_idle_strip4_", Sprite());

		Rig.Click(100, 360);
		Assert.Equal(-1, Rig.Player.transform.localScale.x);
		float target = Rig.Player.targetPos.x;
		Assert.True(target < 200);
		Assert.True(Rig.Run(() => Rig.Player.mode == 0, 5));
		Assert.Equal(System.Math.Round(target), Rig.Player.transform.position.x);
		Assert.Empty(Engine.Errors);
	}
}
