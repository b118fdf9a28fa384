// Scene "PVP": see ../shared/design.md for what it holds.
using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		static void BuildPVP()
		{
		}
	}
}
