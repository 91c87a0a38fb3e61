using System;

using Braravex.Unity.Engine.Audio;

/// <summary>
/// Monitors the sounds being played
/// </summary>
public class StoppableSoundController {

    public StoppableSoundController()
    {
        
    }
    
    /// <param name="soundClip"></param>
    public void StoppableSoundPlayed(SoundClip soundClip)
    {
        // first call OnStoppableSoundPlay to shut up anything else which may be playing
        if(OnStoppableSoundPlay != null)
            OnStoppableSoundPlay(soundClip);
    }

    /// <summary>
    /// Anything that plays a 2d sound which requires that only one audio plays at a time
    /// should call this event. And if they are playing a loop should listen to this and stop their loop
    /// </summary>
    public event Action<SoundClip> OnStoppableSoundPlay;
}
