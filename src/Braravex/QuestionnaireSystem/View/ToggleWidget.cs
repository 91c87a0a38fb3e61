/*
 * Runs a checkbox whose check mark grows in or shrinks out. SetState is the single path for
 * changes: it stores the new state and cancels any running animation. It then either starts a
 * scale animation on the shared coroutine runner or snaps the mark to its final scale, and finally
 * raises OnStateChanged. Clicks and Toggle both flip the stored state with animation and report
 * the change as user-triggered. Single-choice and multiple-choice toggles differ only in the
 * checkbox sprite.
 */
using System.Collections;
using System.Collections.Generic;
using Braravex.Extensions;
using Braravex.Unity.Engine;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.QuestionnaireSystem.View
{
    public class ToggleWidget : UIWidget 
    {
        /// <summary>
        /// Receives the new state and whether the change is reported as coming from the user.
        /// </summary>
        public delegate void StateChangedHandler(bool state, bool triggeredByUser);

        private const string NAME_BTN_CHECKBOX = "BtnCheckbox";
        private const string NAME_IMG_CHECKMARK = "ImgCheckmark";
        private const string NAME_TXT_LABEL = "TxtAnswer";
        private const string RESOURCE_PATH_BASE = "Images/Sprites/UI/Questionnaire/";

        private const string PATH_SPR_CHECKBOX_SINGLE_CHOICE = "Images/Sprites/UI/Questionnaire/T_Toggle_SingleChoice";
        private const string PATH_SPR_CHECKBOX_MULTIPLE_CHOICE = "Images/Sprites/UI/Questionnaire/T_Toggle_MultipleChoice";

        private const float ANIMATION_DURATION_ENABLE = 0.2f;
        private const float ANIMATION_DURATION_DISABLE = 0.2f;
        private const float ANIMATION_SIZE_ENABLED = 1.0f;
        private const float ANIMATION_SIZE_DISABLED = 0.0f;

        private readonly Button btnCheckbox;
        private readonly Image imgCheckbox;
        private readonly Image imgCheckmark;

        /// <summary>
        /// Logical state, updated at once even while the check mark is still animating.
        /// </summary>
        private bool isEnabled;

        /// <summary>
        /// The running check mark animation, or null; it is kept so a new SetState can stop it
        /// before starting another.
        /// </summary>
        private Coroutine animationCoroutine;

        public event StateChangedHandler OnStateChanged;

        public ToggleWidget(RectTransform root, bool initialState, bool isMultipleChoice = false) : base(root) 
        {
            this.btnCheckbox = this.Root.FindComponent<Button>(NAME_BTN_CHECKBOX);
            this.imgCheckbox = this.Root.FindComponent<Image>(NAME_BTN_CHECKBOX);
            this.imgCheckmark = this.Root.FindComponent<Image>(NAME_IMG_CHECKMARK);

            this.btnCheckbox.onClick.AddListener(HandleButtonClick);

            // Runs before any caller can subscribe, so the initial state snaps into place without
            // notifying any listener.
            this.SetState(initialState, animate: false);

            if(isMultipleChoice == true) {

                this.imgCheckbox.sprite = ResourceManager.Self.Get<Sprite>(PATH_SPR_CHECKBOX_MULTIPLE_CHOICE);
            }
            else {

                this.imgCheckbox.sprite = ResourceManager.Self.Get<Sprite>(PATH_SPR_CHECKBOX_SINGLE_CHOICE);
            }
        }

        public void SetState(bool isEnabled, bool animate = true, bool triggeredByUser = true) 
        {
            this.isEnabled = isEnabled;

            // Stopping first means rapid clicks never leave two animations competing for the
            // mark's scale.
            if (animationCoroutine != null)
            {
                SlaveMB.Self.StopCoroutine(animationCoroutine);
                animationCoroutine = null;
            }

            if (this.isEnabled == false)
            {
                if (animate == true)
                {
                    animationCoroutine = SlaveMB.Self.StartCoroutine(AnimateToggleImageCo(ANIMATION_SIZE_ENABLED,
                            ANIMATION_SIZE_DISABLED,
                            ANIMATION_DURATION_DISABLE,
                            endState: false));
                }
                else
                {
                    imgCheckmark.enabled = false;
                    imgCheckmark.rectTransform.localScale = Vector3.one * ANIMATION_SIZE_DISABLED;
                }
            }
            else
            {
                if (animate == true)
                {
                    animationCoroutine = SlaveMB.Self.StartCoroutine(AnimateToggleImageCo(ANIMATION_SIZE_DISABLED,
                            ANIMATION_SIZE_ENABLED,
                            ANIMATION_DURATION_ENABLE,
                            endState: true));
                }
                else
                {
                    imgCheckmark.enabled = true;
                    imgCheckmark.rectTransform.localScale = Vector3.one * ANIMATION_SIZE_ENABLED;
                }

            }

            // Raised on every call, even when the state did not change.
            if(this.OnStateChanged != null) {

                this.OnStateChanged(this.isEnabled, triggeredByUser);
            }
        }

        public void SetInteractable(bool interactable) {

            // Disabling the Button component makes clicks do nothing, but Toggle and SetState
            // still work from code.
            this.btnCheckbox.enabled = interactable;
        }

        public void Toggle() {

            this.HandleButtonClick();
        }

        public void SetColor(Color32 color) {

            this.imgCheckmark.color = color;
        }

        private void HandleButtonClick() 
        {
            // Uses the default triggeredByUser of true, so both clicks and Toggle report a user
            // change.
            this.SetState(!this.isEnabled, animate: true);
        }

        private IEnumerator AnimateToggleImageCo(float startSize, float endSize, float duration, bool endState)
        {
            float startTime = UnityEngine.Time.time;
            float endTime = (startTime + duration);
            imgCheckmark.enabled = true;
            imgCheckmark.rectTransform.localScale = Vector3.one * startSize;

            while (UnityEngine.Time.time < endTime)
            {
                // Example: in the 0.2 second shrink, 0.1 seconds in gives progress 0.5 and a scale
                // of 0.5.
                float progress = Mathf.Clamp01((UnityEngine.Time.time - startTime) / (endTime - startTime));
                float size = Mathf.Lerp(startSize, endSize, progress);
                Vector3 scale = (Vector3.one * size);
                imgCheckmark.rectTransform.localScale = scale;

                yield return null;
            }

            // The loop can end short of the target value, so the final scale is set exactly here;
            // the mark stays visible during the shrink and is hidden only here.
            imgCheckmark.rectTransform.localScale = Vector3.one * endSize;

            imgCheckmark.enabled = endState;
            animationCoroutine = null;
        }
    }
}
