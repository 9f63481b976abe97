// The console program that plays the part of the Unity player: `dotnet run --project host --
// [scene] [--data folder] [--coupon-server url]`, then one command a line from the keyboard, a pipe or a file (README).
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = "GameScene", data = Path.Combine(Environment.CurrentDirectory, "save");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--coupon-server" && i + 1 < args.Length) AllalorAppCounpon.COUPON_API_URL = args[++i];
			else scene = args[i];
		}
		GamePlayer player = new GamePlayer(data, Console.Out);
		player.Start(scene);
		string line;
		while (!player.Quit && (line = Console.ReadLine()) != null)
			player.Run(line);
		UnityEngine.Application.Quit();
		return 0;
	}
}
