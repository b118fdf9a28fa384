// The engine's host part: starts at scene 0 or at the scene named or numbered on the command line,
// then reads the commands of README.md from standard input, one a line.
using System;

namespace GameHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : "0";
			int index = int.TryParse(scene, out int n) ? n : Array.IndexOf(Scenes.Names, scene);
			if (index < 0 || index >= Scenes.Names.Length)
			{
				Console.Error.WriteLine("Unknown scene " + scene + "; the scenes are " + string.Join(", ", Scenes.Names));
				return 2;
			}
			Commands.Start(index);
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!Commands.Run(line)) break;
			return 0;
		}
	}
}
