/*
 * Reveals text in a UI Text element a few characters at a time instead of all at once. Added text
 * goes into a bounded character queue. On each Update, once the timer passes the interval,
 * characters move from the queue into the displayed string. The base class's update event is
 * raised for every character, and the stopped event when the queue empties. After a full stop,
 * exclamation mark or question mark, it waits the longer punctuation interval before continuing.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Braravex.Unity.Engine.Animation
{
    public class UITextAnimator : UITextDrawer
    {
        #region Private Fields

        private const float MINIMUM_FRAME_DURATION = 0.03F;

        private static readonly HashSet<Char> hardPunctuations = new HashSet<Char>
                {
                        '.',
                        '!',
                        '?'
                };

        private readonly float updateInterval;
        private readonly float updateIntervalAfterPunctuation;
        private readonly int updateCharCount;
        private readonly int maxCharCount;

        private string displayString;
        private float timer;

        private Queue<char> charBuffer;

        private char lastPrintedChar;

        private bool BufferIsEmpty
        {
            get { return charBuffer.Count == 0; }
        }

        private char NextChar
        {
            get { return charBuffer.Peek(); }
        }

        #endregion

        #region Public Methods

        public UITextAnimator(Text textContainer, float updateInterval, float updateIntervalAfterPunctuation,
                int maxCharCount) : base(textContainer)
        {
            this.updateInterval = updateInterval;
            this.updateCharCount = 1;

            // Intervals below 0.03 seconds are turned into fewer, larger steps. For example, 0.02
            // becomes 0.04 with two characters per step. updateInterval must be positive for this
            // loop to end.
            while (this.updateInterval < MINIMUM_FRAME_DURATION)
            {
                this.updateInterval += updateInterval;
                this.updateCharCount++;
            }
            this.updateIntervalAfterPunctuation = updateIntervalAfterPunctuation;
            this.maxCharCount = maxCharCount;
            this.displayString = string.Empty;

            this.charBuffer = new Queue<char>(maxCharCount);
        }

        /// <summary>
        /// Appends to the queue without clearing it, keeping the characters still waiting to be
        /// shown.
        /// </summary>
        public override void AddText(string text)
        {
            AddText(text, false);
        }

        public void AddText(string text, bool clearCurrentBuffer = false)
        {
            if (clearCurrentBuffer)
            {
                charBuffer.Clear();
            }

            Enqueue(text.ToCharArray());
        }

        /// <summary>
        /// Starts over: the shown string and the queue are emptied before the new text is queued.
        /// textContainer keeps its old text until the first new character is revealed.
        /// </summary>
        public override void SetText(string text)
        {
            this.lastPrintedChar = 'A';
            this.displayString = string.Empty;
            this.charBuffer.Clear();
            Enqueue(text.ToCharArray());
        }

        public void RevealInstantly()
        {
            while (!BufferIsEmpty)
            {
                Next();
            }
            // Raised even when the queue was already empty.
            RaiseOnAnimationStopped();
        }

        public override void Update()
        {
            if (BufferIsEmpty)
            {
                return;
            }

            this.timer += CustomTime.deltaTime;

            if (this.timer > this.updateInterval)
            {
                float interval = this.updateInterval;
                for (int i = 0; i < updateCharCount; i++)
                {
                    Next();

                    if (BufferIsEmpty)
                    {
                        RaiseOnAnimationStopped();
                        break;
                    }

                    // Example: with an interval of 0.04 and a punctuation interval of 0.2, a timer
                    // of 0.05 reveals a '.' and then drops to -0.15. The next character waits
                    // about 0.19 seconds more.
                    if (hardPunctuations.Contains(lastPrintedChar))
                    {
                        interval = this.updateIntervalAfterPunctuation;
                        break;
                    }
                }

                this.timer -= interval;
            }
        }

        #endregion

        #region Private Methods

        private void Enqueue(char[] chars)
        {
            for (int i = 0; i < chars.Length; i++)
            {
                // Characters that would push the queue past maxCharCount are dropped. The limit
                // counts queued characters, not the displayed string.
                if (charBuffer.Count >= maxCharCount)
                {
                    return;
                }

                this.charBuffer.Enqueue(chars[i]);
            }
        }

        private void Next()
        {
            char nextChar = charBuffer.Dequeue();
            this.lastPrintedChar = nextChar;
            this.displayString += nextChar;
            textContainer.text = displayString;
            RaiseOnDisplayStringUpdated(displayString);
        }

        #endregion
    }
}
