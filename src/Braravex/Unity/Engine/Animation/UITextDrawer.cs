/*
 * Shows text in a UI Text element all at once and defines the events that animated drawers raise.
 * SetText writes the text immediately and hands SlaveMB.Self.ExecuteNextFrame a delegate that
 * raises both events. AddText goes through SetText by rebuilding the whole string.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Braravex.Unity.Engine.Animation
{
    public class UITextDrawer
    {
        #region Events

        public event Action<string> OnDisplayStringUpdated;

        public event Action OnAnimationStopped;

        #endregion

        #region Protected Fields

        protected readonly Text textContainer;

        #endregion

        #region Public Methods

        public UITextDrawer(Text textContainer)
        {
            this.textContainer = textContainer;
            // Clears whatever the Text held, so a new drawer always starts empty.
            this.textContainer.text = string.Empty;
        }

        public void Clear()
        {
            this.textContainer.text = string.Empty;
        }
        public virtual void AddText(string text)
        {
            SetText(textContainer.text + text);
        }

        public virtual void SetText(string text)
        {
            this.textContainer.text = text;
            SlaveMB.Self.ExecuteNextFrame(delegate
            {
                RaiseOnDisplayStringUpdated(text);
                RaiseOnAnimationStopped();
            });
        }

        /// <summary>
        /// Does nothing here. Subclasses that animate override it and need it called every frame.
        /// </summary>
        public virtual void Update()
        {
        }

        protected void RaiseOnDisplayStringUpdated(string displayString)
        {
            if (OnDisplayStringUpdated != null)
            {
                OnDisplayStringUpdated(displayString);
            }
        }

        protected void RaiseOnAnimationStopped()
        {
            if (OnAnimationStopped != null)
            {
                OnAnimationStopped();
            }
        }

        #endregion
    }
}
