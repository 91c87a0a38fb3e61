/*
 * Shows a stop button for one sound clip. ShowAndSetSoundClip stores the clip and activates the
 * widget through the base Show, because the overridden Show always throws. Pressing stop hands the
 * stored clip to the audio controller.
 */
using Braravex;
using Braravex.Extensions;
using Braravex.Unity.Engine.Audio;
using UnityEngine;
using UnityEngine.UI;

public class SoundControlWidget : UIWidget
{
    private SoundClip currentlyControlledSoundClip;

    /// <param name="root">The root of the widget</param>
    public SoundControlWidget(RectTransform root) : base(root)
    {
        Button stopButton = Root.FindComponent<Button>("BtnStop");

        stopButton.onClick.AddListener(OnStopClicked);
    }

    public void ShowAndSetSoundClip(SoundClip soundClip)
    {
        // The clip stays stored after the widget is hidden, so stop still targets the last clip
        // shown.
        currentlyControlledSoundClip = soundClip;

        base.Show();
    }

    [System.Obsolete("Use ShowAndSetSoundClip")]
    public override void Show()
    {
        throw new System.NotSupportedException("Please use the ShowAndSetSoundClip method instead");
    }

    /// <summary>
    /// The stop button was pressed, tell the sound to stop
    /// </summary>
    void OnStopClicked()
    {
        AudioController.Stop(currentlyControlledSoundClip);
    }
}
