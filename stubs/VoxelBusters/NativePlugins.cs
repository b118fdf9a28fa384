/*
 * Stand-in for the VoxelBusters Native Plugins: every share service and the mail service are
 * there; ShowView prints what would be shared and calls back as closed; the store link prints.
 */
using System;
using System.Linq;

namespace VoxelBusters.NativePlugins
{
	public enum eShareOptions { MESSAGE, MAIL, FB, TWITTER, WHATSAPP }
	public enum eShareResult { CLOSED }

	public abstract class ShareComposer
	{
		internal bool screenShot;
		internal abstract string Describe();
		public void AttachScreenShot() { screenShot = true; }
	}

	public class FBShareComposer : ShareComposer
	{
		public string Text;
		internal override string Describe() { return "Facebook: " + Text; }
	}

	public class TwitterShareComposer : ShareComposer
	{
		public string Text;
		internal override string Describe() { return "Twitter: " + Text; }
	}

	public class ShareSheet : ShareComposer
	{
		public string Text;
		public eShareOptions[] ExcludedShareOptions;
		internal override string Describe() { return "share sheet: " + Text; }
	}

	public class MailShareComposer : ShareComposer
	{
		public string[] ToRecipients;
		public string Subject;
		internal override string Describe() { return "mail to " + string.Join(", ", ToRecipients ?? new string[0]) + ": " + Subject; }
	}

	public class Sharing
	{
		public delegate void SharingCompletion(eShareResult result);

		public bool IsFBShareServiceAvailable() { return true; }
		public bool IsTwitterShareServiceAvailable() { return true; }
		public bool IsMailServiceAvailable() { return true; }

		public void ShowView(ShareComposer composer, SharingCompletion onCompletion)
		{
			Console.WriteLine("[share] " + composer.Describe() + (composer.screenShot ? " (with screenshot)" : ""));
			if (onCompletion != null) onCompletion(eShareResult.CLOSED);
		}
	}

	public class NativeUI
	{
		public void SetPopoverPointAtLastTouchPosition() { }
	}

	public class Utility
	{
		public void OpenStoreLink(string applicationID) { Console.WriteLine("[url] store page " + applicationID); }
	}

	public static class NPBinding
	{
		public static readonly Sharing Sharing = new Sharing();
		public static readonly NativeUI UI = new NativeUI();
		public static readonly Utility Utility = new Utility();
	}
}

namespace VoxelBusters.iOSNativePlugins
{
	// The game imports this namespace only; the stand-in has nothing in it to call.
	internal static class Nothing { }
}
