/*
 * A UIElement whose visibility fades through a CanvasGroup's alpha. FadeIn and FadeOut record a
 * start alpha, a target and a start time. Each Update, called by the owner, interpolates toward
 * the target until the ratio reaches 1. CreateRectTransform must run before any fade, because it
 * supplies the CanvasGroup and sets the initial alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadingUIElement : UIElement 
{
    protected CanvasGroup canvasGroup;

    private float fadeDuration;
	private float fadeTarget;
	private float fadeStart;
	private float fadeStartTime;
	private bool isAnimating;
    private bool visibleAtStart;

	public FadingUIElement(float fadeDuration, bool visibleAtStart = true)
	{
		this.fadeDuration = fadeDuration;
        this.visibleAtStart = visibleAtStart;
	}

	private float FadeEndTime
	{
		get
		{
			return fadeStartTime + fadeDuration;
		}
	}

	public void FadeIn(float delay)
	{
		StartFade( 1, delay );
    }

    public void FadeOut(float delay)
    {
		StartFade( 0, delay );
	}

	public override void Update()
	{
		base.Update();

		if (isAnimating)
		{
			// A delay puts fadeStartTime in the future, so the ratio clamps to 0 and holds the
			// start alpha. For example, with delay 1 and duration 2, alpha is halfway 2 seconds
			// after the call.
			float ratio = Mathf.Clamp01((CustomTime.time - fadeStartTime) / fadeDuration);
			SetAlpha( Mathf.Lerp(fadeStart, fadeTarget, ratio) );

			// Clamp01 makes the ratio exactly 1 once the end time passes, so this check ends the
			// animation reliably.
			if (ratio == 1 )
			{
				OnFadeComplete();
			}
		}
    }

    protected override RectTransform CreateRectTransform( GameObject prefab )
    { 
        RectTransform rt = base.CreateRectTransform( prefab );

        canvasGroup = this.rectTransform.gameObject.GetComponent<CanvasGroup>();
        
        if( canvasGroup == null )
            canvasGroup = this.rectTransform.gameObject.AddComponent<CanvasGroup>();

        if ( this.visibleAtStart )
        {
            this.SetAlpha( 1 );
        }
        else
        {
            this.SetAlpha( 0 );
        }

        return rt;
    }

	private void StartFade(float target, float delay)
	{
        fadeTarget = target;

		// A zero or negative duration applies the target at once and ignores the delay, which also
		// avoids dividing by zero in Update.
		if (fadeDuration > 0)
		{
			isAnimating = true;
			// Starting from the current alpha lets a fade that interrupts another continue
			// smoothly from where it stopped.
			fadeStart = canvasGroup.alpha;
			fadeStartTime = CustomTime.time + delay;
		}
		else
		{
			SetAlpha(fadeTarget);
		}
    }

	private void SetAlpha(float alpha)
	{
		canvasGroup.alpha = alpha;
	}

	private void OnFadeComplete()
	{
		isAnimating = false;
	}
}
