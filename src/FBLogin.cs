/* Opens the Facebook login dialog and calls back once it is answered, whatever the answer. */
using System;
using Facebook.Unity;

public static class FBLogin
{
	public static void PromptForLogin(Action callback)
	{
		FB.LogInWithReadPermissions(new[] { "public_profile", "user_friends" }, result => callback());
	}
}
