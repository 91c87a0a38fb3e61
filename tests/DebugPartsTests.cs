/*
 * Exercises the debug and test-scene components: the self-test result log at two logging levels,
 * event loggers that log only the events switched on, a resource test that creates and removes
 * copies over time, the input module chosen on desktop, and a phone-call test scene driven by
 * clicks. Each test resets the simulator and reads its results from the captured log or from scene
 * objects.
 */
using System;
using System.IO;
using Braravex;
using Braravex.SN.PhonecallSystem.Testing;
using Braravex.Testing;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DebugPartsTests
{
	[Fact]
	public void SelfTestsLogTheirResultsByLoggingLevel()
	{
		Simulator.Reset();
		// At level ALL both self-tests and the summary are logged. At FAILED the summary is still
		// written, but passing tests are left out.
		string all = TestGame.Logged(() => new TestController(TestController.LoggingLevel.ALL).Run());
		Assert.Contains("TOTAL: 2, <color=green>SUCCESS: 2, FAILURE: 0", all);
		Assert.Contains("Braravex.Testing.ExampleTest: <color=green>SUCCESS", all);
		Assert.Contains("Braravex.SN.Stations.Testing.StationTest: <color=green>SUCCESS", all);
		Assert.Contains("OnComplete: ", all);
		Assert.EndsWith("END OF TEST RESULTS</color>", all.TrimEnd());

		string failed = TestGame.Logged(() => new TestController(TestController.LoggingLevel.FAILED).Run());
		Assert.Contains("TOTAL: 2", failed);
		Assert.DoesNotContain("ExampleTest", failed);
	}

	[Fact]
	public void EventLoggersLogTheEventsSwitchedOn()
	{
		Simulator.Reset();
		GameObject list = new GameObject("ScrollList");
		EventSystemDebug debug = list.AddComponent<EventSystemDebug>();
		ScrollListEventsHandler handler = list.AddComponent<ScrollListEventsHandler>();
		PointerEventData data = new PointerEventData();
		string log = TestGame.Logged(() =>
		{
			Simulator.Click(list);
			debug.OnDrag(data);
			debug.onDrag = true;
			debug.OnDrag(data);
			handler.OnPointerDown(data);
			handler.onPointerDown = true;
			handler.OnPointerDown(data);
			handler.OnBeginDrag(data);
		});
		// The single click yields two OnPointerClick lines. The first OnDrag and the first
		// OnPointerDown are absent because each was called before its flag was set, while
		// OnBeginDrag is logged without any flag being set here.
		Assert.Equal(new[] { "OnPointerClick @ ScrollList", "OnPointerClick @ ScrollList", "OnDrag @ ScrollList",
			"OnPointerDown @ ScrollList", "OnBeginDrag @ ScrollList" }, log.TrimEnd().Split(Environment.NewLine));
	}

	[Fact]
	public void ResourceTestLoadsAHundredCopiesThenUnloadsThem()
	{
		Simulator.Reset();
		new GameObject("ResourceTest").AddComponent<ResourceManagementTestMB>();
		// Each 4.1 s wait passes one stage of the resource test: the first leaves 100 clones in
		// the scene and the second removes them all.
		string log = TestGame.Logged(() => Program.Wait(4.1f));
		Assert.Contains("Loading 1000 Sprites from Resources", log);
		Assert.Equal(100, Copies());
		log = TestGame.Logged(() => Program.Wait(4.1f));
		Assert.Contains("Unloading Sprites", log);
		Assert.Equal(0, Copies());
	}

	[Fact]
	public void DesktopUsesTheStandaloneInputModule()
	{
		Simulator.Reset();
		GameObject events = new GameObject("EventSystem");
		TouchInputModule touch = events.AddComponent<TouchInputModule>();
		StandaloneInputModule standalone = events.AddComponent<StandaloneInputModule>();
		// The standalone module starts disabled and touch enabled, so the assertions show that the
		// selector switched both after one step.
		standalone.enabled = false;
		events.AddComponent<PlatformDependentInputModuleSelector>();
		Simulator.Step(0.1f);
		Assert.False(touch.enabled);
		Assert.True(standalone.enabled);
	}

	[Fact]
	public void PhonecallTestSceneStartsAnsweringAndEndsTheTemplateCall()
	{
		Simulator.Reset();
		GameObject canvas = new GameObject("Canvas");
		Add(canvas.transform, "BtnStartPhonecall").AddComponent<Button>();
		Transform box = Add(canvas.transform, "PnlTextbox").transform;
		Add(box, "TxtBody").AddComponent<Text>();
		foreach (string name in new[] { "BtnContinue", "BtnEnd", "BtnAnswer1", "BtnAnswer2" })
			Add(box, name).AddComponent<Button>();
		Text answer1 = Add(box.Find("BtnAnswer1"), "TxtAnswer1").AddComponent<Text>();
		Add(box.Find("BtnAnswer2"), "TxtAnswer2").AddComponent<Text>();
		new GameObject("PhonecallTestView").AddComponent<PhonecallTestView>();
		Simulator.Step(0.1f);
		Assert.False(box.gameObject.activeSelf);

		TestGame.Click("BtnStartPhonecall");
		Assert.Equal("DLG_TEMPLATE_ENTRY_INTRO", TestGame.Text("TxtBody"));
		Assert.Equal("DLG_TEMPLATE_ENTRY_ANSWER_A", answer1.text);
		// While the first message shows its answers, Continue is inactive. After answer 2, END_2_1
		// offers Continue, and at END_2_2 Continue is gone again, leaving BtnEnd to hide the box.
		Assert.Null(Program.FindActive("BtnContinue"));
		TestGame.Click("BtnAnswer2");
		Assert.Equal("DLG_TEMPLATE_ENTRY_END_2_1", TestGame.Text("TxtBody"));
		TestGame.Click("BtnContinue");
		Assert.Equal("DLG_TEMPLATE_ENTRY_END_2_2", TestGame.Text("TxtBody"));
		Assert.Null(Program.FindActive("BtnContinue"));
		TestGame.Click("BtnEnd");
		Assert.False(box.gameObject.activeSelf);
	}

	/// <summary>
	/// FindObjectsOfType returns only active objects, so destroyed clones no longer count.
	/// </summary>
	private static int Copies()
	{
		return Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(),
			transform => transform.name == "ResourceManagementTestObject(Clone)").Length;
	}

	/// <summary>
	/// The view and TestGame find controls by these names, so each child is created with the exact
	/// name.
	/// </summary>
	private static GameObject Add(Transform parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent);
		return child;
	}
}
