/*
 * Drives the Start scene through the Play harness: each test starts a scene, advances time with
 * Run("wait …"), then checks the returned log text, stored preferences and scene objects such as
 * MUSIC.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstRunStoresDefaultsAndLoadsTheMainMenuAfterTwoSeconds()
	{
		using var play = new Play("Start");
		string first = play.Run("wait 1.5");
		Assert.Equal("1", play.Pref("MusicControl"));
		Assert.Equal("1", play.Pref("SamEnkratKoSeZazene"));
		Assert.Equal(0.75f, GameObject.Find("MUSIC").GetComponent<AudioSource>().volume);
		Assert.Contains("[anim] black.Play()", first);
		// After 1.5 s the scene load has not happened yet.
		Assert.DoesNotContain("[scene] load 1", first);
		// The second wait brings time to 2.5 s, past the 2.00 s load.
		Assert.Contains("[scene] load 1 MainMenu at 2.00 s", play.Run("wait 1"));
		Assert.NotNull(GameObject.Find("MUSIC"));

		// Cups is set before a second start, so reading 3 afterwards shows that start leaves an
		// existing value alone.
		PlayerPrefs.SetInt("Cups", 3);
		play.Start("Start");
		play.Run("wait 0.1");
		Assert.Equal("3", play.Pref("Cups"));
	}

	[Fact]
	public void MusicPlaysOnlyWithSoundOnAndCyclesItsFirstThreeClips()
	{
		using var play = new Play("Start");
		play.Run("wait 0.1");
		AudioSource source = GameObject.Find("MUSIC").GetComponent<AudioSource>();
		var clips = new[] { source.clip.name };
		// Sampling every 3 s gives Song1, Song2, Song0, Song1, so playback wraps after the third
		// clip.
		for (int i = 0; i < 3; i++) { play.Run("wait 3"); clips = clips.Append(source.clip.name).ToArray(); }
		Assert.Equal(new[] { "Song1", "Song2", "Song0", "Song1" }, clips);

		PlayerPrefs.SetInt("SoundSettings", 1);
		play.Start("Start");
		play.Run("wait 0.1");
		Assert.False(GameObject.Find("MUSIC").GetComponent<AudioSource>().isPlaying);
	}

	static IEnumerator Steps(System.Collections.Generic.List<string> log)
	{
		log.Add("begun");
		yield return new WaitForSeconds(1);
		log.Add("ended");
	}

	[Fact]
	public void CoroutinerRunsTheEnumeratorAcrossALoadAndThenDestroysItsObject()
	{
		using var play = new Play("Start");
		var log = new System.Collections.Generic.List<string>();
		Coroutiner.StartCoroutine(Steps(log));
		// The first step runs at once, before any wait.
		Assert.Equal(new[] { "begun" }, log);
		play.Run("wait 0.5");
		Assert.NotNull(GameObject.Find("Coroutiner"));
		Application.LoadLevel("MainMenu");
		// 0.5 + 0.6 = 1.1 s clears the one-second wait despite the load.
		play.Run("wait 0.6");
		Assert.Equal(new[] { "begun", "ended" }, log);
		Assert.Null(GameObject.Find("Coroutiner"));
	}
}
