using System;
using System.Globalization;

/// <summary>
/// Does the engine's part for one left click: builds the rig, clicks at the given screen pixel and
/// steps frames until the hero stands still, printing where he is once per second of play.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		float x = 0, y = 0;
		if (args.Length != 2 || !float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			|| !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			Console.Error.WriteLine("usage: example SCREEN_X SCREEN_Y   (a left click at that pixel of a 1280x720 screen)");
			return 2;
		}
		Rig.Build();
		Rig.Step();
		Rig.Click(x, y);
		int frames = 2;
		Rig.Run(() =>
		{
			if (++frames % 60 == 0) Report(frames);
			return Rig.Player.mode == 0 && Rig.Player.transform.position.x == Rig.Player.targetPos.x;
		}, 30);
		Report(frames);
		return 0;
	}

	static void Report(int frames)
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:0.00}s x={1} mode={2} sprite={3}",
			frames * Rig.Frame, Rig.Player.transform.position.x, Rig.Player.mode, Rig.Display.GetComponent<UnityEngine.SpriteRenderer>().sprite.name));
	}
}
