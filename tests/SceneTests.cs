/*
 * Runs the loading and ending scenes frame by frame and checks their texts, panel alphas and leaf
 * positions, and which scene ends up current. It also checks AppInitializerMB's refusals to
 * activate a scene. Alphas reads each active panel's CanvasGroup.
 */
using System;
using Braravex.Unity.Engine;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void LoadingSceneShowsItsProgressThenActivatesTheMainScene()
	{
		TestGame.Start();
		Simulator.LoadScene("LoadingScene");
		Simulator.Step(Program.FRAME_SECONDS);
		Simulator.Step(Program.FRAME_SECONDS);
		// After two frames the loading text reads "30 %".
		Assert.Equal("30 %", TestGame.Text("TxtProgress"));

		// One second later it reads "DONE!" while the loading scene is still current; after 1.5 s
		// more the main scene is active and the loading canvas is gone.
		Program.Wait(1);
		Assert.Equal("LoadingScene", Simulator.CurrentScene);
		Assert.Equal("DONE!", TestGame.Text("TxtProgress"));

		Program.Wait(1.5f);
		Assert.Equal("MainScene", Simulator.CurrentScene);
		Assert.Null(Program.FindActive("LoadingScreenCanvas"));
		Assert.NotNull(Program.FindActive("GameInit"));
	}

	[Fact]
	public void EndingSceneFadesItsPanelsShakesAndSlidesItsLeavesThenLoadsTheMainScene()
	{
		TestGame.Start();
		Simulator.LoadScene("EndingScene");
		float shaken = 0;
		// The loop runs 19 × 30 frames and reads the alphas at frames 180 and 300. It keeps the
		// largest distance of ImgLeaves1 from the origin as proof of shaking.
		for (int frame = 1; frame <= 19 * 30; frame++)
		{
			Simulator.Step(Program.FRAME_SECONDS);
			shaken = Math.Max(shaken, Program.FindActive("ImgLeaves1").transform.position.magnitude);
			if (frame == 6 * 30)
				Assert.Equal(new[] { 1f, 0f, 0f }, Alphas("PnlLogo", "PnlThanksForPlaying", "PnlTheEnd"));
			if (frame == 10 * 30)
				Assert.Equal(new[] { 1f, 1f, 0f }, Alphas("PnlLogo", "PnlThanksForPlaying", "PnlTheEnd"));
		}
		Assert.Equal(new[] { 0f, 0f, 1f, 0f }, Alphas("PnlLogo", "PnlThanksForPlaying", "PnlTheEnd", "PnlBlack"));
		Assert.True(shaken > 1);

		// After 4 s the leaves are back at the origin, after 5 s more the black panel is opaque,
		// and 3.5 s later the main scene has loaded.
		Program.Wait(4);
		Assert.Equal(Vector3.zero, Program.FindActive("ImgLeaves1").transform.position);
		Program.Wait(5);
		Assert.Equal(1f, Alphas("PnlBlack")[0]);
		Program.Wait(3.5f);
		Assert.Equal("MainScene", Simulator.CurrentScene);
		Assert.NotNull(Program.FindActive("GameInit"));
	}

	[Fact]
	public void ActivateSceneRefusesWithoutManualActivationAndBeforeTheSceneIsLoaded()
	{
		TestGame.Start();
		AppInitializerMB automatic = new GameObject("Initializer").AddComponent<AppInitializerMB>();
		// A fresh initializer without manual activation refuses with a message naming
		// requireManualActivation.
		Assert.Contains("requireManualActivation", Assert.Throws<Exception>(() => automatic.ActivateScene(true)).Message);

		Simulator.LoadScene("LoadingScene");
		AppInitializerMB manual = GameObject.Find("ApplicationInitialization").GetComponent<AppInitializerMB>();
		// The scene's own initializer refuses while loading, also after the two frames that bring
		// the text to "30 %".
		Assert.Contains("not done loading", Assert.Throws<Exception>(() => manual.ActivateScene(true)).Message);
		Simulator.Step(Program.FRAME_SECONDS);
		Simulator.Step(Program.FRAME_SECONDS);
		Assert.Contains("not done loading", Assert.Throws<Exception>(() => manual.ActivateScene(true)).Message);
	}

	private static float[] Alphas(params string[] panels)
	{
		return Array.ConvertAll(panels, name => Program.FindActive(name).GetComponent<CanvasGroup>().alpha);
	}
}
