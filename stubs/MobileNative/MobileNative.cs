/*
 * Stand-in for the native dialog plugin: Alert prints the dialog and keeps it open; the host's
 * `alert N` (Press) runs button N's action and closes it.
 */
using System;

public static class MobileNative
{
	static string[] buttons;
	static Action[] actions;

	public static void Alert(string title, string message, string button1, Action action1, string button2, Action action2, string button3 = null, Action action3 = null)
	{
		buttons = new[] { button1, button2, button3 };
		actions = new[] { action1, action2, action3 };
		Console.WriteLine("[dialog] " + title + " | " + message + " | 1: " + button1 + " | 2: " + button2 + (button3 != null ? " | 3: " + button3 : ""));
	}

	/// <summary>Presses button 1, 2 or 3 of the open dialog.</summary>
	public static void Press(int button)
	{
		if (buttons == null || button < 1 || button > 3 || buttons[button - 1] == null)
		{
			Console.WriteLine("[dialog] no button " + button + " is open");
			return;
		}
		Action action = actions[button - 1];
		Console.WriteLine("[dialog] pressed " + buttons[button - 1]);
		buttons = null;
		actions = null;
		if (action != null) action();
	}
}
