/*
 * Wraps a UITextAnimator in a component with inspector settings and drives it from Unity's Update.
 * The animator is built in Start around the first Text found on this object or its children, so
 * AddText and SetText work only after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.Unity.Engine.Animation
{
    public class UITextAnimatorMB : MonoBehaviour
    {
        private UITextAnimator uiTextAnimator;

        [SerializeField]
        private float updateInterval = 0.01F;

        [SerializeField]
        private float updateIntervalAfterPunctuation = 0.2f;

        [SerializeField]
        private int maxChars = 1000;

        public void AddText(string text)
        {
            uiTextAnimator.AddText(text, false);
        }

        public void SetText(string text)
        {
            uiTextAnimator.SetText(text);
        }

        private void Start()
        {
            Text textContainer = gameObject.GetComponentInChildren<Text>();
            uiTextAnimator = new UITextAnimator(textContainer, updateInterval, updateIntervalAfterPunctuation, maxChars);
        }

        private void Update()
        {
            uiTextAnimator.Update();
        }
    }
}
