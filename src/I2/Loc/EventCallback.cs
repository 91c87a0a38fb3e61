/*
 * Execute sends MethodName to Target with the sender as argument, only in play mode and while
 * Target is set and not destroyed, and ignores a method that does not exist.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
    // Simple structure for storing a target MonoBehaviour and the function name to call
    [Serializable]
    public class EventCallback
    {
        public MonoBehaviour   Target;
        public string          MethodName = string.Empty;

        public void Execute ( UnityEngine.Object Sender = null)
        {
            if (Target && Application.isPlaying)
                Target.SendMessage(MethodName, Sender, SendMessageOptions.DontRequireReceiver);
        }
    }
}
