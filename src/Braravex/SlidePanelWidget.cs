/*
 * On construction, stores the panel's anchoredPosition as its shown position and computes the
 * hidden position by moving it one panel size toward the anchor. Show and Hide stop any slide in
 * progress and start ShowHideCo on SlaveMB. That coroutine moves the panel from wherever it is
 * toward the goal over animationDuration, so reversing a slide halfway continues from the current
 * point. The panel is activated before sliding in and deactivated only after sliding out, and a
 * completion event is raised at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex {
  /// <summary>
  /// A widget that slides its panel out of the screen towards an anchor
  /// when hidden and back to its original position when shown.
  /// </summary>
  public class SlidePanelWidget : UIWidget {
    public enum Anchor {
      TOP_LEFT,
      TOP_CENTER,
      TOP_RIGHT,
      MIDDLE_LEFT,
      MIDDLE_RIGHT,
      BOTTOM_LEFT,
      BOTTOM_CENTER,
      BOTTOM_RIGHT
    }

    /// <summary>
    /// Direction per anchor, later multiplied by sizeDelta; for example size (300,200), BOTTOM_LEFT
    /// and start (50,40) give a hidden position of (-250,-160).
    /// </summary>
    private readonly Dictionary<Anchor, Vector2> offsetValues = new Dictionary<Anchor, Vector2>() {
      { Anchor.TOP_LEFT, new Vector2(-1,  1) },
      { Anchor.TOP_CENTER, new Vector2( 0, 1) },
      { Anchor.TOP_RIGHT, new Vector2( 1, 1) },

      { Anchor.MIDDLE_LEFT, new Vector2(-1, 0) },
      { Anchor.MIDDLE_RIGHT, new Vector2(1, 0) },

      { Anchor.BOTTOM_LEFT, new Vector2(-1, -1) },
      { Anchor.BOTTOM_CENTER, new Vector2(0, -1) },
      { Anchor.BOTTOM_RIGHT, new Vector2(1, -1) }
    };
    private readonly Vector2 startPosition;
    private readonly Vector2 targetPosition;
    private readonly float animationDuration;
    /// <summary>
    /// The one slide currently running, so a new Show or Hide can stop it.
    /// </summary>
    private Coroutine coroutine;

    public event Action<SlidePanelWidget> OnHideComplete;
    public event Action<SlidePanelWidget> OnShowComplete;

    public SlidePanelWidget(RectTransform rootInstance, Anchor anchor, float animationDuration) : base(rootInstance) {
      startPosition = rootInstance.anchoredPosition;
      
      this.animationDuration = animationDuration;

      Vector2 offsetValue = offsetValues[anchor];

      targetPosition = startPosition + Vector2.Scale(rootInstance.sizeDelta, offsetValue);
      Debug.Log("ctor@SlidePanelWidget(" + Root.name + "): StartPosition = " + startPosition + ", TargetPosition = " + targetPosition) ;
    }

    public override void Show() {
      if (coroutine != null) {
        // Stopping first keeps two slides from moving the same panel at once.
        SlaveMB.Self.StopCoroutine(coroutine);
      }
      coroutine = SlaveMB.Self.StartCoroutine(ShowHideCo(true));
    }

    public override void Hide() {
      if (coroutine != null) {
        SlaveMB.Self.StopCoroutine(coroutine);
      }
      coroutine = SlaveMB.Self.StartCoroutine(ShowHideCo(false));
    }

    public override void Destroy() {
      if (coroutine != null) {
        // Stopped before destruction so the coroutine no longer touches Root.
        SlaveMB.Self.StopCoroutine(coroutine);
      }
      base.Destroy();
    }

    private System.Collections.IEnumerator ShowHideCo(bool isShow) {
      if (isShow) {
        // Activates the panel before it slides in so it is visible while moving.
        base.Show();
      }
      // Starts from the current position, not from a stored endpoint.
      Vector2 origin = Root.anchoredPosition;
      Vector2 target = isShow ? startPosition : targetPosition;

      float startTime = Time.time;
      // If already at specific destination, skip the slide and finish right away
      while (origin != target) {
        // Progress is measured in time from the start of this slide; with a duration of 0.5 and
        // 0.25 s elapsed, prct is 0.5 and the panel is halfway. A slide that starts partway still
        // takes the full duration.
        float prct = Mathf.Clamp01((Time.time - startTime) / animationDuration);
        Vector2 newPosition = Vector2.Lerp(origin, target, prct);

        Root.anchoredPosition = newPosition;

        // Ends the loop once prct reaches 1, even if the computed position does not compare
        // exactly equal to the target.
        if (prct == 1.0f) {
          break;
        }

        yield return null;
      }

      if (isShow) {
        if (OnShowComplete != null) {
          OnShowComplete(this);
        }
      } else {
        // Deactivated only after the slide out finishes, so the panel stays visible while moving.
        base.Hide();
        if (OnHideComplete != null) {
          OnHideComplete(this);
        }
      }
    }
  }
}
