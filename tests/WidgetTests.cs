/*
 * Exercises the UI widgets one at a time on the simulator, without loading a scene. Each test
 * resets the simulator, then builds its own objects or copies UI prefabs through Instance. It
 * drives time with Simulator.Step or Program.Wait and checks transforms, images and the events the
 * widgets raise. FadingPanel and Near are helpers shared by the tests.
 */
using System.Collections.Generic;
using Braravex;
using Braravex.QuestionnaireSystem.View;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class WidgetTests
{
	[Fact]
	public void SlidePanelSlidesOutTowardsItsAnchorAndBack()
	{
		Simulator.Reset();
		RectTransform panel = new GameObject("PnlSlide").GetComponent<RectTransform>();
		panel.sizeDelta = new Vector2(200, 100);
		panel.anchoredPosition = new Vector2(10, 0);
		// Hiding slides the panel down and left by its own size, from (10, 0) to (10 - 200, 0 -
		// 100) = (-190, -100), so after 0.25 of the 0.5 seconds it is halfway, at (-90, -50).
		SlidePanelWidget slide = new SlidePanelWidget(panel, SlidePanelWidget.Anchor.BOTTOM_LEFT, 0.5f);
		List<string> events = new List<string>();
		slide.OnHideComplete += widget => events.Add("hidden");
		slide.OnShowComplete += widget => events.Add("shown");

		slide.Hide();
		Simulator.Step(0.25f);
		Near(new Vector2(-90, -50), panel.anchoredPosition);
		// Once the slide ends the panel is deactivated, and Show reactivates it at once, before it
		// moves back.
		Program.Wait(0.3f);
		Near(new Vector2(-190, -100), panel.anchoredPosition);
		Assert.False(panel.gameObject.activeSelf);
		slide.Show();
		Assert.True(panel.gameObject.activeSelf);
		Program.Wait(0.6f);
		Near(new Vector2(10, 0), panel.anchoredPosition);
		Assert.Equal(new[] { "hidden", "shown" }, events);
		// Hidden in the frame it is shown, it has not left the hidden spot: it hides at once.
		slide.Hide();
		Program.Wait(0.6f);
		slide.Show();
		slide.Hide();
		Assert.False(panel.gameObject.activeSelf);
		// The instant hide still raises OnHideComplete, which adds the second "hidden".
		Assert.Equal(new[] { "hidden", "shown", "hidden", "hidden" }, events);
	}

	[Fact]
	public void ButtonWidgetsRaiseTheirClicks()
	{
		Simulator.Reset();
		GameObject notify = Instance("BtnNotify");
		NotificationButtonWidget notification = new NotificationButtonWidget(notify.GetComponent<RectTransform>());
		Image dot = notify.transform.Find("ImgNotificationIcon").GetComponent<Image>();
		Assert.False(dot.enabled);
		notification.ShowNotificationIcon();
		bool dotSeen = false;
		// The handler samples the dot during the click: it is still lit then and is cleared only
		// after the handlers ran.
		notification.OnClick += widget => dotSeen = dot.enabled;
		Simulator.Click(notify);
		Assert.True(dotSeen);
		Assert.False(dot.enabled);

		GameObject plain = Instance("BtnPlain");
		ButtonWidget button = new ButtonWidget(plain.GetComponent<RectTransform>());
		ButtonWidget pressed = null;
		// OnPress hands over the pressed widget itself.
		button.OnPress += widget => pressed = widget;
		Simulator.Click(plain);
		Assert.Same(button, pressed);

	}

	[Fact]
	public void ToggleAnimatesItsCheckmarkAndReportsItsState()
	{
		Simulator.Reset();
		GameObject answer = Instance("PnlToggle");
		ToggleWidget toggle = new ToggleWidget(answer.GetComponent<RectTransform>(), false, true);
		GameObject box = answer.transform.Find("BtnCheckbox").gameObject;
		Image check = answer.transform.Find("ImgCheckmark").GetComponent<Image>();
		List<bool> states = new List<bool>();
		toggle.OnStateChanged += (state, byUser) => states.Add(state);
		Assert.Equal("T_Toggle_MultipleChoice", box.GetComponent<Image>().sprite.name);
		Assert.False(check.enabled);

		// The checkmark appears at once and then scales up: it is partway at 0.1 s and at full
		// size 1 by 0.3 s.
		Simulator.Click(box);
		Program.Wait(0.1f);
		Assert.True(check.enabled);
		Assert.InRange(check.rectTransform.localScale.x, 0.1f, 0.9f);
		Program.Wait(0.2f);
		Assert.Equal(1, check.rectTransform.localScale.x);

		toggle.SetInteractable(false);
		// A non-interactable toggle refuses the click, so Click returns false and no state is
		// recorded, but Toggle still flips it; that leaves just true, then false.
		Assert.False(Simulator.Click(box));
		toggle.Toggle();
		Program.Wait(0.3f);
		Assert.False(check.enabled);
		Assert.Equal(new[] { true, false }, states);
	}

	[Fact]
	public void GridAnchorsEachCopyToItsCell()
	{
		Simulator.Reset();
		RectTransform parent = new GameObject("Grid").GetComponent<RectTransform>();
		GameObject cell = new GameObject("Cell");
		// Four columns and two rows make cells 0.25 wide and 0.5 high, and RIGHT_DOWN puts row 0
		// at the top, so cell (1, 0) spans x 0.25 to 0.5 and y 0.5 to 1. Only six copies are made:
		// row 0 takes four and row 1 takes two, so (2, 1) stays empty.
		UIGrid down = new UIGrid(4, 2, parent, cell, UIGrid.FillDirection.RIGHT_DOWN, 6);
		RectTransform second = down.Get(1, 0).GetComponent<RectTransform>();
		Assert.Same(parent, second.parent);
		Near(new Vector2(0.25f, 0.5f), second.anchorMin);
		Near(new Vector2(0.5f, 1), second.anchorMax);
		Assert.NotNull(down.Get(1, 1));
		Assert.Null(down.Get(2, 1));

		// RIGHT_UP puts row 0 at the bottom, and with no count given, cell (3, 1) exists as well.
		UIGrid up = new UIGrid(4, 2, parent, cell, UIGrid.FillDirection.RIGHT_UP);
		Near(new Vector2(0.25f, 0), up.Get(1, 0).GetComponent<RectTransform>().anchorMin);
		Assert.NotNull(up.Get(3, 1));
	}

	[Fact]
	public void FadingElementFadesItsCanvasGroupAfterTheDelay()
	{
		Simulator.Reset();
		// Brings CustomTime up to the reset clock before the panel reads it; each frame below
		// updates it again after stepping.
		CustomTime.Update();
		FadingPanel panel = new FadingPanel(new GameObject("PnlFade"), 1, false);
		CanvasGroup group = panel.RectTransform.GetComponent<CanvasGroup>();
		Assert.Equal(0, group.alpha);
		panel.FadeIn(0.5f);
		for (int frame = 0; frame < 10; frame++)
		{
			Simulator.Step(0.1f);
			CustomTime.Update();
			// The simulator does not update the panel, so the test calls Update itself.
			panel.Update();
		}
		// Ten 0.1 s frames make one second of game time.
		Assert.Equal(0.5f, group.alpha, 3);
		panel.Hide();
		Assert.False(panel.RectTransform.gameObject.activeSelf);

		FadingPanel instant = new FadingPanel(new GameObject("PnlInstant"), 0, true);
		// With a duration of zero, the fade is complete inside the call.
		instant.FadeOut(1);
		Assert.Equal(0, instant.RectTransform.GetComponent<CanvasGroup>().alpha);
		instant.Destroy();
		// The destroyed transform only compares equal to null through Unity's == operator, so the
		// check uses == rather than Assert.Null.
		Assert.True(instant.RectTransform == null);
	}

	[Fact]
	public void EventListenerForwardsPointerEventsToItsActions()
	{
		Simulator.Reset();
		GameObject target = new GameObject("Target");
		MBEventListener listener = target.AddComponent<MBEventListener>();
		List<string> events = new List<string>();
		listener.Init(data => events.Add("begin"), null, null, null, null, data => events.Add("tap"));
		// The first click runs the tap action given to Init. SetOnTap without true keeps that
		// action, so the second click logs "tap" again, while SetOnTap with true replaces it.
		Simulator.Click(target);
		listener.SetOnTap(data => events.Add("other"));
		Simulator.Click(target);
		listener.SetOnTap(data => events.Add("other"), true);
		Simulator.Click(target);
		listener.OnBeginDrag(new PointerEventData());
		// The drag action was passed as null, so OnDrag logs nothing.
		listener.OnDrag(new PointerEventData());

		Assert.Equal(new[] { "tap", "tap", "other", "begin" }, events);
	}

	private class FadingPanel : FadingUIElement
	{
		/// <summary>
		/// Builds the element's RectTransform from the given object; the base constructor takes the
		/// fade duration and whether the element starts visible.
		/// </summary>
		public FadingPanel(GameObject prefab, float duration, bool visible) : base(duration, visible)
		{
			this.CreateRectTransform(prefab);
		}
	}

	private static GameObject Instance(string name)
	{
		// Loads a UI prefab by name and returns a new copy, which the test then changes.
		return Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/" + name));
	}

	private static void Near(Vector2 expected, Vector2 actual)
	{
		// Compares with Vector2's == and shows both vectors when the check fails.
		Assert.True(expected == actual, expected + " != " + actual);
	}
}
