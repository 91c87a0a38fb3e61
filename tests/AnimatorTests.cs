using System;
using System.Collections.Generic;
using Braravex;
using Braravex.Unity.Engine.Animation;
using Braravex.Unity.Engine.Animation.SpriteSheetAnimation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimatorTests
{
	[Fact]
	public void TextDrawersShowTextAtOnceOrTypeItOut()
	{
		Simulator.Reset();
		CustomTime.Update();
		Text plain = new GameObject("TxtPlain").AddComponent<Text>();
		plain.text = "old";
		// Constructing the drawer is expected to clear the Text, so "old" is gone before any
		// SetText.
		UITextDrawer drawer = new UITextDrawer(plain);
		Assert.Equal("", plain.text);
		List<string> shown = new List<string>();
		drawer.OnDisplayStringUpdated += shown.Add;
		drawer.SetText("Hi");
		drawer.AddText(" there");
		Assert.Equal("Hi there", plain.text);
		// SetText and AddText put the whole string on the Text at once, but OnDisplayStringUpdated
		// is expected to fire only on the next frame, once per change: "Hi", then "Hi there".
		Assert.Empty(shown);
		Simulator.Step(0.1f);
		Assert.Equal(new[] { "Hi", "Hi there" }, shown);

		Text typed = new GameObject("TxtTyped").AddComponent<Text>();
		UITextAnimator animator = new UITextAnimator(typed, 0.02f, 0.2f, 8);
		int stops = 0;
		animator.OnAnimationStopped += () => stops++;
		animator.SetText("Ok. Go on and on");
		// After two 0.05 s frames, 0.1 s in all, the first sentence "Ok." is shown.
		Frames(2, 0.05f, animator.Update);
		Assert.Equal("Ok.", typed.text);
		// Two more frames, 0.2 s in all, leave the text at "Ok.", so typing holds after the full
		// stop.
		Frames(2, 0.05f, animator.Update);
		Assert.Equal("Ok.", typed.text);
		// Four more frames, 0.4 s in all, reach "Ok. Go o", eight characters, as many as the last
		// constructor argument, and the stop event has fired once.
		Frames(4, 0.05f, animator.Update);
		Assert.Equal("Ok. Go o", typed.text);
		Assert.Equal(1, stops);

		GameObject box = new GameObject("PnlTyping");
		Text body = box.AddComponent<Text>();
		UITextAnimatorMB typing = box.AddComponent<UITextAnimatorMB>();
		// This Step runs the new component's Start, which the Simulator runs inside a frame,
		// before SetText is called on it.
		Simulator.Step(0.1f);
		typing.SetText("Hello");
		// No update callback is passed: the component is updated by the Simulator steps, and after
		// 0.3 s the whole word is shown.
		Frames(3, 0.1f, null);
		Assert.Equal("Hello", body.text);
	}

	[Fact]
	public void RectTransformAnimatorsMoveGrowAndWiggle()
	{
		Simulator.Reset();
		CustomTime.Update();
		RectTransform rect = new GameObject("Rect").GetComponent<RectTransform>();
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = new Vector2(0.5f, 0.5f);
		RectTransformMovementAnimator move = new RectTransformMovementAnimator();
		int moved = 0;
		// The asserts expect anchorMin at (0.25, 0.25) after one second, halfway from (0, 0), and
		// anchorMax at (1, 1) after two, with the callback run once.
		move.Play(rect, new Vector2(0.5f, 0.5f), Vector2.one, 0.5f, 1, () => moved++);
		Frames(10, 0.1f, move.Update);
		Near(new Vector2(0.25f, 0.25f), rect.anchorMin);
		Frames(10, 0.1f, move.Update);
		Near(Vector2.one, rect.anchorMax);
		Assert.Equal(1, moved);

		rect.anchorMin = new Vector2(0.2f, 0.4f);
		rect.anchorMax = new Vector2(0.6f, 0.8f);
		RectTransformPopupAnimation popup = null;
		// The popup is expected to shrink the rect to its centre at once: ((0.2 + 0.6) / 2, (0.4 +
		// 0.8) / 2) = (0.4, 0.6).
		RectTransformPopupAnimation grow = new RectTransformPopupAnimation(rect, 1, 0.5f, animation => popup = animation);
		Near(new Vector2(0.4f, 0.6f), rect.anchorMax);
		Frames(10, 0.1f, grow.Update);
		// After one second anchorMin is halfway from the centre (0.4, 0.6) back to (0.2, 0.4),
		// which is (0.3, 0.5).
		Near(new Vector2(0.3f, 0.5f), rect.anchorMin);
		// EndInstantly jumps to the full size and hands the finished animation to the callback.
		grow.EndInstantly();
		Near(new Vector2(0.6f, 0.8f), rect.anchorMax);
		Assert.Same(grow, popup);

		RectTransformWiggleAnimator wiggle = new RectTransformWiggleAnimator(rect, 0.1f, 10);
		Frames(1, 0.1f, wiggle.Update);
		Assert.Equal(0, rect.eulerAngles.z);
		wiggle.Play();
		Frames(1, 0.1f, wiggle.Update);
		// Before Play the angle stays 0; one 0.1 s frame after Play gives 10 · sin(1) degrees,
		// checked to three decimals.
		Assert.Equal(10 * Mathf.Sin(1), rect.eulerAngles.z, 3);
		wiggle.PauseAtOrigin();
		// After PauseAtOrigin, three seconds of frames bring the angle back to 0.
		Frames(30, 0.1f, wiggle.Update);
		Assert.Equal(0, rect.eulerAngles.z);
		// The coroutine runs on SlaveMB, so frames pass no update; the angle is off zero after 0.2
		// s and back at 0 by 0.7 s.
		SlaveMB.Self.StartCoroutine(wiggle.StartWiggleCoroutine(0.5f));
		Frames(2, 0.1f, null);
		Assert.NotEqual(0, rect.eulerAngles.z);
		Frames(5, 0.1f, null);
		Assert.Equal(0, rect.eulerAngles.z);

		RectTransformWiggleAnimator tilted = new RectTransformWiggleAnimator(rect, 0.1f, 10, 0, 30);
		SlaveMB.Self.StartCoroutine(tilted.StartWiggleCoroutine(0.5f));
		// After 0.7 s this animator leaves the rect at 30 degrees rather than 0; constructing one
		// with only the rect then puts it back to 0.
		Frames(7, 0.1f, null);
		Assert.Equal(30, rect.eulerAngles.z, 3);
		new RectTransformWiggleAnimator(rect);
		Assert.Equal(0, rect.eulerAngles.z);
	}

	[Fact]
	public void TransformAndRigidbodyAnimatorsMoveSpinAndFreeze()
	{
		Simulator.Reset();
		CustomTime.Update();
		Transform spinner = new GameObject("Spinner").transform;
		TransformRotateAnimator rotate = new TransformRotateAnimator(spinner, -30);
		// -30 per second over one 0.5 s frame is -15 degrees, expected as 345, wrapped into 0 to
		// 360; after Stop a further Update changes nothing.
		Frames(1, 0.5f, rotate.Update);
		Assert.Equal(345, spinner.eulerAngles.z);
		rotate.Stop();
		rotate.Update();
		Assert.Equal(345, spinner.eulerAngles.z);

		TransformMovementAnimator move = new TransformMovementAnimator();
		int moved = 0;
		// From (0, 0, 0) toward (10, 0, 0): x is 5 after 0.5 s; after 1.1 s the transform sits
		// exactly on the target and the callback has run once.
		move.Play(spinner, new Vector3(10, 0, 0), 0, 1, () => moved++);
		Frames(5, 0.1f, move.Update);
		Assert.Equal(5, spinner.position.x, 3);
		Frames(6, 0.1f, move.Update);
		Assert.Equal(1, moved);
		Assert.Equal(new Vector3(10, 0, 0), spinner.position);
		Transform arm = new GameObject("Arm").transform;
		arm.SetParent(spinner);
		arm.localPosition = new Vector3(1, 0, 0);
		// With the final true the test expects movement in local space: the arm starts at local x
		// 1, world 11 under the spinner at 10, and after 0.5 s is at 1 + (3 - 1) · 0.5 = 2.
		move.Play(arm, new Vector3(3, 0, 0), 0, 1, null, true);
		Assert.Equal(new Vector3(1, 0, 0), arm.localPosition);
		Frames(5, 0.1f, move.Update);
		Assert.Equal(2, arm.localPosition.x, 3);

		GameObject crate = new GameObject("Crate");
		Rigidbody body = crate.AddComponent<Rigidbody>();
		RigidbodyMovementAnimator slide = new RigidbodyMovementAnimator();
		// Play puts the body at the start (0, 4, 0) at once; y is 6 after one second and 8 after
		// two, and moved reaches 2 because the transform move already counted once.
		slide.Play(body, new Vector3(0, 4, 0), new Vector3(0, 8, 0), 0.5f, 1, () => moved++);
		Assert.Equal(4, body.position.y);
		Frames(10, 0.1f, slide.Update);
		Assert.Equal(6, body.position.y, 3);
		Frames(10, 0.1f, slide.Update);
		Assert.Equal(8, body.position.y);
		Assert.Equal(2, moved);

		GameObject lid = new GameObject("Lid");
		lid.transform.SetParent(crate.transform);
		Rigidbody lidBody = lid.AddComponent<Rigidbody>();
		lidBody.isKinematic = true;
		lidBody.drag = 2;
		// The lid is a kinematic child with drag 2: after Enable the crate is non-kinematic and
		// the lid still kinematic, the crate's velocity is zero and the lid's drag is 0.
		RigidbodyDisabler disabler = new RigidbodyDisabler(crate);
		disabler.Disable();
		Assert.True(body.isKinematic);
		body.velocity = Vector3.one;
		disabler.Enable();
		Assert.False(body.isKinematic);
		Assert.True(lidBody.isKinematic);
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.Equal(0, lidBody.drag);
	}

	[Fact]
	public void SynchronizerCopiesStateBetweenEquallyNamedTrees()
	{
		Simulator.Reset();
		// Source has Body/Arm, Body/Leg and Body/Extra; Target lacks Extra.
		Transform source = Tree("Source", "Extra"), target = Tree("Target", null);
		source.Find("Body/Arm").localPosition = new Vector3(1, 2, 3);
		source.Find("Body/Leg").gameObject.SetActive(false);
		// log holds what TestGame.Logged returns for the copy; with Extra unmatched the copy is
		// expected to fail, name both roots, list Body/Extra and leave Target unchanged.
		string log = TestGame.Logged(() => new TransformSynchronizer(source).CopyTo(new TransformSynchronizer(target)));
		Assert.Contains("Error: Cannot copy state from Source to Target", log);
		Assert.Contains("\tBody/Extra", log);
		Assert.Equal(Vector3.zero, target.Find("Body/Arm").localPosition);

		// Naming Extra in the second argument lets the copy go through: Arm's local position and
		// Leg's inactive state reach Target.
		new TransformSynchronizer(source, new List<string> { "Extra" }).CopyTo(new TransformSynchronizer(target));
		Assert.Equal(new Vector3(1, 2, 3), target.Find("Body/Arm").localPosition);
		Assert.False(target.Find("Body/Leg").gameObject.activeSelf);
	}

	[Fact]
	public void SpriteAnimatorsGlowAndLoopTheirFrames()
	{
		Simulator.Reset();
		CustomTime.Update();
		GameObject bee = new GameObject("Bee");
		SpriteRenderer sprite = bee.AddComponent<SpriteRenderer>();
		GlowAnimator glow = bee.AddComponent<GlowAnimator>();
		glow.glowMin = new Color32(0, 0, 0, 255);
		glow.glowMax = new Color32(255, 255, 255, 255);
		Simulator.Step(0.1f);
		// From black to white, red is about 0.5 after 0.1 s, checked to one decimal.
		Assert.Equal(0.5f, sprite.color.r, 1);
		Simulator.Step(0.2142f);
		// CustomTime.Update and then a zero-length Step give the glow another Update after
		// CustomTime has caught up, without moving the clock; at 0.3142 s red is 1.
		CustomTime.Update();
		Simulator.Step(0);
		Assert.Equal(1, sprite.color.r, 2);

		SimpleSpriteAnimator animator = new SimpleSpriteAnimator(0.1f, sprite);
		animator.SetAnimation(Resources.LoadAll<Sprite>("Images/Bee"));
		Assert.Equal("Bee_0", sprite.sprite.name);
		// Three 0.11 s updates reach Bee_3; seven more, ten in all for ten sprites, come back to
		// Bee_0.
		Frames(3, 0.11f, animator.Update);
		Assert.Equal("Bee_3", sprite.sprite.name);
		Frames(7, 0.11f, animator.Update);
		Assert.Equal("Bee_0", sprite.sprite.name);
	}

	private static Transform Tree(string name, string extra)
	{
		Transform root = new GameObject(name).transform;
		// Body comes first so root.Find("Body") finds it instead of making a placeholder Body; a
		// null extra is skipped.
		foreach (string part in new[] { "Body", "Arm", "Leg", extra })
			if (part != null)
				new GameObject(part).transform.SetParent(part == "Body" ? root : root.Find("Body"));
		return root;
	}

	private static void Frames(int count, float seconds, Action update)
	{
		for (int frame = 0; frame < count; frame++)
		{
			Simulator.Step(seconds);
			CustomTime.Update();
			update?.Invoke();
		}
	}

	private static void Near(Vector2 expected, Vector2 actual)
	{
		// Passes when the vectors are less than 0.001 apart and prints both otherwise.
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}
}
