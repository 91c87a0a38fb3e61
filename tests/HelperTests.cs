/*
 * Tests engine helpers: debug keys, the action timer, the ticker, the coroutine helper for delayed
 * and repeated actions, the resource cache, audio playback, and colour setters fed from a palette.
 * Time is driven through the simulator, and for the timer CustomTime and Update are also advanced
 * by hand each frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Audio;
using Braravex.Utility.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class HelperTests
{
	[Fact]
	public void DebugKeysLogAndRequestAScreenshot()
	{
		TestGame.Start();
		string log = TestGame.Logged(() =>
		{
			Simulator.PressKey(KeyCode.F1);
			Simulator.PressKey(KeyCode.P);
			Program.Wait(0.1f);
		});
		Assert.Contains("InputActionHandler Test", log);
		Assert.Contains("Screenshot requested", log);
	}

	[Fact]
	public void ActionTimerFiresRepeatsPausesAndStops()
	{
		Simulator.Reset();
		CustomTime.Update();
		ActionTimer timer = new ActionTimer();
		int fired = 0;
		// Pausing a timer that was never fired logs an error rather than throwing.
		Assert.Contains("Error: Can't Pause timer", TestGame.Logged(timer.Pause));

		timer.Fire(() => fired++, 0.25f, 1);
		// A 0.25 s delay with one repeat fires twice within the stepped second.
		Run(timer, 1);
		Assert.Equal(2, fired);

		// A repeat count of -1 fires without end, with delays between 0.2 and 0.3 s. No firing
		// happens while paused. After Resume, 1.05 s allows three to five more firings (1.05 / 0.3
		// and 1.05 / 0.2), hence 5 to 7.
		timer.Fire(() => fired++, new floatRange(0.2f, 0.3f), -1);
		timer.Pause();
		Run(timer, 1);
		Assert.Equal(2, fired);
		timer.Resume();
		Run(timer, 1.05f);
		Assert.InRange(fired, 5, 7);
		timer.Stop();
		int stopped = fired;
		Run(timer, 1);
		Assert.Equal(stopped, fired);
	}

	[Fact]
	public void TickerCountsWhileRunningAndResetRestartsTheCount()
	{
		Simulator.Reset();
		Ticker ticker = new Ticker(0.5f, true);
		List<int> ticks = new List<int>();
		ticker.OnTick += ticks.Add;
		// With a 0.5 s period, 1.6 s gives ticks 1, 2 and 3, and the paused second adds none.
		// After Reset the count starts again at 1.
		Program.Wait(1.6f);
		ticker.Pause();
		Program.Wait(1);
		Assert.Equal(new[] { 1, 2, 3 }, ticks);

		ticker.Reset();
		ticker.Start();
		Program.Wait(0.5f);
		Assert.Equal(new[] { 1, 2, 3, 1 }, ticks);
	}

	[Fact]
	public void SlaveRunsActionsNextFrameDelayedAndRepeated()
	{
		Simulator.Reset();
		List<string> calls = new List<string>();
		SlaveMB.Self.ExecuteNextFrame(() => calls.Add("next"));
		SlaveMB.Self.ExecuteDelayed(() => calls.Add("delayed"), 1);
		SlaveMB.Self.ExecuteRepeated(() => calls.Add("thrice"), 0.5f, 3);
		Coroutine endless = SlaveMB.Self.ExecuteRepeated(() => calls.Add("endless"), 0.5f);
		// The limited repeat stops at three on its own. The endless one has run four times when
		// stopped, and the extra second adds no more.
		Program.Wait(1.8f);
		SlaveMB.Self.StopCoroutine(endless);
		Program.Wait(1);

		Assert.Single(calls, "next");
		Assert.Single(calls, "delayed");
		Assert.Equal(3, calls.FindAll(call => call == "thrice").Count);
		Assert.Equal(4, calls.FindAll(call => call == "endless").Count);
	}

	[Fact]
	public void ResourceManagerCachesUnloadsAndRejectsUnknownAssets()
	{
		Simulator.Reset();
		ResourceManager resources = ResourceManager.Self;
		Sprite sprite = resources.Get<Sprite>("Images/CacheTest");
		Assert.Same(sprite, resources.Get<Sprite>("Images/CacheTest"));
		// The cached sprite is returned for the path whatever type is requested, so asking for a
		// Texture2D throws rather than loading anew.
		Assert.Throws<InvalidCastException>(() => resources.Get<Texture2D>("Images/CacheTest"));

		resources.UnloadAsset(sprite);
		// Unloading drops the cache entry, so the next Get returns a new object. Unloading the old
		// object again, or an unknown path, throws, and null throws for either overload.
		Assert.NotSame(sprite, resources.Get<Sprite>("Images/CacheTest"));
		Assert.StartsWith("ValueNotFoundException:", Assert.Throws<Exception>(() => resources.UnloadAsset(sprite)).Message);
		resources.UnloadAsset(resources.Get<GameObject>("Prefabs/CacheTest"));
		resources.UnloadAsset("Images/CacheTest");
		Assert.Throws<KeyNotFoundException>(() => resources.UnloadAsset("Images/CacheTest"));
		Assert.Throws<ArgumentNullException>(() => resources.UnloadAsset((string)null));
		Assert.Throws<ArgumentNullException>(() => resources.UnloadAsset((Sprite)null));
	}

	[Fact]
	public void AudioControllerPlaysLoopsStopsAndReportsCompletion()
	{
		Simulator.Reset();
		// Reset destroyed the sources in AudioController's static list, and Play would take a
		// destroyed one (equal to null) and play nothing; cleared, the list gets new ones.
		Sources().Clear();
		SoundClip ring = new SoundClip("Ring"), tap = new SoundClip("Tap", 0.25f), chirp = new SoundClip("Chirp", new floatRange(2, 2));
		List<string> completed = new List<string>();
		ring.OnClipCompleted += () => completed.Add("ring");
		tap.OnClipCompleted += () => completed.Add("tap");
		StoppableSoundController stoppable = new StoppableSoundController();
		SoundClip announced = null;
		stoppable.OnStoppableSoundPlay += clip => announced = clip;
		stoppable.StoppableSoundPlayed(tap);
		Assert.Same(tap, announced);

		AudioController.PlayLooped(ring);
		AudioController.Play(tap);
		AudioController.Play(chirp, 0.5f);
		Assert.Equal(0.5f, Source(tap).volume);
		Assert.Equal(1f, Source(chirp).pitch);
		AudioController.SetVolume(tap, 0.1f);
		Assert.Equal(0.1f, Source(tap).volume);
		GameObject control = Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/PnlSoundControl"));
		SoundControlWidget widget = new SoundControlWidget(control.GetComponent<RectTransform>());
		// Show alone is not supported; ShowAndSetSoundClip opens the widget, and its stop button
		// halts that clip.
		Assert.Throws<NotSupportedException>(() => widget.Show());
		widget.Hide();
		widget.ShowAndSetSoundClip(tap);
		Assert.True(control.activeSelf);
		Assert.True(AudioController.isPlaying(tap));
		Simulator.Click(control.transform.Find("BtnStop").gameObject);
		Assert.False(AudioController.isPlaying(tap));
		Program.Wait(1);
		Assert.True(AudioController.isPlaying(ring));
		// At half pitch a 2 s clip plays for 4 s.
		SoundClip slow = new SoundClip("Hum");
		slow.Clip.length = 2;
		AudioController.Play(slow, 0.5f);
		Program.Wait(3);
		Assert.True(AudioController.isPlaying(slow));

		AudioController.StopAll();
		Assert.False(AudioController.isPlaying(ring));
		// Only tap and ring have completion handlers. They report in the order they stopped: tap
		// by the stop button, ring by StopAll.
		Assert.Equal(new[] { "tap", "ring" }, completed);
	}

	[Fact]
	public void ColorSettersPaintTheirTargetsFromThePalette()
	{
		Simulator.Reset();
		DefaultColorPalette palette = new DefaultColorPalette();
		Assert.Equal(palette.GetColor("White"), palette.GetColor("PhonecallTextboxAnswerLeftFG"));
		// An unknown colour name gives magenta instead of throwing.
		Assert.Equal(new Color32(255, 0, 255, 255), palette.GetColor("NoSuchColor"));

		GameObject panel = new GameObject("Panel");
		Image own = panel.AddComponent<Image>();
		GameObject child = new GameObject("Child");
		child.transform.SetParent(panel.transform);
		Image inner = child.AddComponent<Image>();
		Text text = child.AddComponent<Text>();
		Camera camera = child.AddComponent<Camera>();
		ImageColorSetter images = panel.AddComponent<ImageColorSetter>();
		images.colorIdentifier = "Strike";
		images.includeChildren = true;
		TextColorSetter texts = child.AddComponent<TextColorSetter>();
		texts.colorIdentifier = "TextColor";
		CameraColorSetter cameras = child.AddComponent<CameraColorSetter>();
		cameras.colorIdentifier = "MapBG";
		// After one step, each setter has painted: with includeChildren the image setter colours
		// both images, and the text and camera setters colour their own component.
		Simulator.Step(0.1f);

		Assert.Equal((Color)palette.GetColor("Strike"), own.color);
		Assert.Equal((Color)palette.GetColor("Strike"), inner.color);
		Assert.Equal((Color)palette.GetColor("TextColor"), text.color);
		Assert.Equal((Color)palette.GetColor("MapBG"), camera.backgroundColor);
	}

	private static List<AudioSource> Sources()
	{
		// Reads AudioController's private static source list by reflection, so the tests can clear
		// it and find the source holding a clip.
		FieldInfo field = typeof(AudioController).GetField("audioSources", BindingFlags.NonPublic | BindingFlags.Static);
		return (List<AudioSource>)field.GetValue(null);
	}

	private static AudioSource Source(SoundClip clip)
	{
		return Sources().Find(source => source.clip == clip.Clip);
	}

	/// <summary>
	/// Steps the simulator, CustomTime and the timer together in 0.1 s frames until at least the
	/// given seconds have passed.
	/// </summary>
	private static void Run(ActionTimer timer, float seconds)
	{
		for (float waited = 0; waited < seconds; waited += 0.1f)
		{
			Simulator.Step(0.1f);
			CustomTime.Update();
			timer.Update();
		}
	}
}
