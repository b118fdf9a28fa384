/* Stand-in for the Google Play Games plugin: activating the platform prints a line; Social (engine stand-in) signs in. */
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Activate()
		{
			Console.WriteLine("[social] Google Play Games activated");
			return new PlayGamesPlatform();
		}
	}
}
