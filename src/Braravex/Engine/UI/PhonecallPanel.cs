/*
 * Drives the on-screen phone call. StartPhonecall either queues a call or shows the panel and
 * hands the call to the PhonecallController, which reports back through OnNextPhoneMessageLoaded
 * and OnEndPhonecall. Each loaded message stops the previous audio, plays its own clip or waits a
 * reading delay, and types its text through the UITextAnimator; when typing stops, the answer,
 * Continue or End buttons appear. Button clicks feed back into the controller and are ignored
 * while isInteractable is false. When a call ends, its callback runs and the next queued call
 * starts, or the panel slides out and only then hides.
 */
using DialogueSystem;
using Braravex.Engine.Core;
using Braravex.Extensions;
using Braravex.SN.PhonecallSystem;
using Braravex.SN.UI;
using Braravex.Unity.Engine.Animation;
using Braravex.Unity.Engine.Audio;
using Braravex.Utility.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.Engine.UI
{
    public class PhonecallPanel : View
    {
        private const float X_MIN_TEXT_BODY_OVERLAY = 280; // X anchor position of phonecall text body in "overlay" mode.
        private const float X_MIN_TEXT_BODY_FULLSCREEN = 20; // X anchor position of phonecall text body in "fullscreen" mode.

        /// <summary>
        /// Right anchor of the text body as a fraction of its parent's width, narrowed as more
        /// answer buttons need room beside it; chosen in OnNextPhoneMessageLoaded.
        /// </summary>
        private const float X_MAX_TEXT_BODY_NO_QUESTIONS = 1f;
        private const float X_MAX_TEXT_BODY_1_QUESTION = 0.82f;
        private const float X_MAX_TEXT_BODY_2_QUESTIONS = 0.65f;

        private const float TOGGLE_ARROW_VISIBILITY_INTERVAL = 0.7f; // Interval seconds for arrow blink when message body has completed.

        private const float OFFSET_TEXT_BUTTONS = 20f;
        /// <summary>
        /// Min and max seconds for mouth image toggling, set to 0.1–0.2 in Init and handed to
        /// mouthToggleTimer.
        /// </summary>
        private floatRange mouthAnimIntervalRange;

        private SoundClip sndIncoming;

        /* Buttons */
        private Button btnAnswer1;
        private Button btnAnswer2;
        private Button btnAnswerSingle;
        private Button btnContinue;
        private Button btnEnd;
        private Button btnSkipAnimation;
        private Button btnEntry;
        private Button btnSkip;

        /* Text */
        private Text txtBody;

        /* RectTransforms */
        private RectTransform pnlTextbox;
        private RectTransform pnlFullScreen;
        private RectTransform pnlEntry;

        /* Images */
        private Image imgAvatar;
        private Image imgEntryPhone;
        private Image imgEntryCircle;
        private Image imgMouth;
        private Image imgArrow;

        private Answer[] answers;

        private UITextAnimator uiTextDrawer;
        private RectTransformWiggleAnimator wiggleAnimator;
        private TransformRotateAnimator rotateAnimator;

        private Phonecall currentPhonecall;
        private PhoneMessage currentMessage;
        private SoundClip currentSoundClip;

        /// <summary>
        /// Handle for the pending end-of-speech callback, from either WaitForSoundCompleteCo or the
        /// reading-time delay; stopped when the next message loads so an old callback cannot pause
        /// the mouth during a new message.
        /// </summary>
        private Coroutine waitForSoundCompleteCo;
        private Coroutine toggleArrowVisibilityCo;

        /// <summary>
        /// Which answer each answer button currently stands for; entries are overwritten by later
        /// SetAnswers calls and never removed.
        /// </summary>
        private Dictionary<Button, Answer> answerMapping;
        private ActionTimer mouthToggleTimer;

        private SlidePanelWidget phonecallSlidePanel;

        /// <summary>
        /// True from StartPhonecall until OnEndPhoneCall; while set, new calls are queued rather
        /// than started.
        /// </summary>
        private bool isPhonecallActive;
        private Queue<Phonecall> queuedPhoneCalls;

        /// <summary>
        /// True from Show until Hide; every button handler returns early when it is false, so
        /// clicks during the slide-out do nothing.
        /// </summary>
        private bool isInteractable;
        /// <summary>
        /// False while a message is still typing and true once typing stops;
        /// ToggleArrowVisibilityCo blinks the arrow only while it is true.
        /// </summary>
        private bool doShowArrowAnimation;

        /// <summary>
        /// At most one completion callback per phonecall, invoked and removed in OnEndPhoneCall.
        /// </summary>
        private Dictionary<Phonecall, Action<Phonecall>> onPhonecallCompleteMap;

        public override void Init(params object[] args)
        {
            base.Init(args);

            mouthAnimIntervalRange = new floatRange(0.1f, 0.2f);
            onPhonecallCompleteMap = new Dictionary<Phonecall, Action<Phonecall>>();
            answerMapping = new Dictionary<Button, Answer>();

            Debug.Log("Init@PhonecallPanel. Transform:" + transform);
            PhonecallController controller = GameController.Self.PhonecallController;
            controller.OnNextPhoneMessageLoaded += OnNextPhoneMessageLoaded;
            controller.OnEndPhonecall += OnEndPhoneCall;

            btnAnswer1 = transform.FindComponent<Button>("BtnAnswer1");
            btnAnswer2 = transform.FindComponent<Button>("BtnAnswer2");
            btnAnswerSingle = transform.FindComponent<Button>("BtnAnswerSingle");
            btnContinue = transform.FindComponent<Button>("BtnContinue");
            btnEnd = transform.FindComponent<Button>("BtnEnd");
            btnSkipAnimation = transform.FindComponent<Button>("BtnSkipAnimation");
            btnEntry = transform.FindComponent<Button>("BtnEntry");
            btnSkip = transform.FindComponent<Button>("BtnSkip");

            txtBody = transform.FindComponent<Text>("TxtBody");
            pnlTextbox = transform.FindComponent<RectTransform>("PnlTextbox");
            pnlFullScreen = transform.FindComponent<RectTransform>("PnlFullScreen");
            pnlEntry = transform.FindComponent<RectTransform>("PnlEntry");

            imgAvatar = pnlTextbox.FindComponent<Image>("ImgAvatar");
            imgArrow = pnlTextbox.FindComponent<Image>("ImgArrow");

            imgEntryPhone = transform.FindComponent<Image>("ImgPhone");
            imgEntryCircle = transform.FindComponent<Image>("ImgCircle");

            imgMouth = transform.FindComponent<Image>("ImgMouth");

            phonecallSlidePanel = new SlidePanelWidget(pnlTextbox, SlidePanelWidget.Anchor.BOTTOM_CENTER, 0.5f);
            phonecallSlidePanel.OnHideComplete += HandleOnSlidePanelHideComplete;

            btnAnswer1.onClick.AddListener(() => { OnAnswerPressed(btnAnswer1); });
            btnAnswer2.onClick.AddListener(() => { OnAnswerPressed(btnAnswer2); });
            btnAnswerSingle.onClick.AddListener(() => { OnAnswerPressed(btnAnswerSingle); });
            btnContinue.onClick.AddListener(Continue);
            btnEnd.onClick.AddListener(End);
            btnSkipAnimation.onClick.AddListener(SkipAnimation);
            btnEntry.onClick.AddListener(OnHideEntry);
            btnSkip.onClick.AddListener(CancelPhonecall);

            uiTextDrawer = new UITextAnimator(txtBody, 0.015f, 0.5f, 1024);
            uiTextDrawer.OnAnimationStopped += OnMessageAnimationComplete;

            wiggleAnimator = new RectTransformWiggleAnimator(imgEntryPhone.rectTransform, 0.2f, 20f, 0f, 0f);
            rotateAnimator = new TransformRotateAnimator(imgEntryCircle.transform, 120);
            wiggleAnimator.Play();

            btnSkipAnimation.gameObject.SetActive(false);
            btnAnswerSingle.gameObject.SetActive(false);

            btnSkip.gameObject.SetActive(!GameController.Self.HideDebugUI);

            mouthToggleTimer = new ActionTimer();

            sndIncoming = new SoundClip("PHONECALL_INCOMING");
            queuedPhoneCalls = new Queue<Phonecall>();
        }

        public override void Show(params object[] args)
        {
            isInteractable = true;

            base.Show(args);

            // Stops any running blink loop first so two loops never toggle the arrow at once.
            if (toggleArrowVisibilityCo != null)
            {
                SlaveMB.Self.StopCoroutine(toggleArrowVisibilityCo);
            }
            toggleArrowVisibilityCo = SlaveMB.Self.StartCoroutine(ToggleArrowVisibilityCo());

            phonecallSlidePanel.Show();
        }

        public override void Hide(params object[] args)
        {
            // Only the slide-out starts here; the base Hide follows in
            // HandleOnSlidePanelHideComplete, so the view stays visible while it slides away.
            isInteractable = false;

            phonecallSlidePanel.Hide();
        }

        public void StartPhonecall(Phonecall phonecall, Action<Phonecall> onPhonecallComplete = null)
        {
            // A call is already running: keep the callback only if this phonecall has none yet,
            // and queue the call; OnEndPhoneCall later starts it without a callback, relying on
            // the one stored here.
            if (isPhonecallActive)
            {
                if (onPhonecallComplete != null && !onPhonecallCompleteMap.ContainsKey(phonecall))
                {
                    onPhonecallCompleteMap.Add(phonecall, onPhonecallComplete);
                }
                queuedPhoneCalls.Enqueue(phonecall);
                return;
            }

            Show();

            if (onPhonecallComplete != null)
            {
                // Dictionary.Add throws if this phonecall already has a callback stored.
                onPhonecallCompleteMap.Add(phonecall, onPhonecallComplete);
            }

            GameController.Self.PhonecallController.LoadPhonecall(phonecall);

            pnlFullScreen.gameObject.SetActive(phonecall.IsFullScreen);
            imgAvatar.gameObject.SetActive(!phonecall.IsFullScreen);
            pnlTextbox.gameObject.SetActive(true);
            btnEnd.gameObject.SetActive(false);


            currentPhonecall = phonecall;

            uiTextDrawer.Clear();

            // Fullscreen calls wait behind the entry panel, ringing and toggling the mouth, until
            // OnHideEntry starts the call; overlay calls start at once.
            if (phonecall.IsFullScreen)
            {
                pnlEntry.gameObject.SetActive(true);
                Debug.Log("Range: " + mouthAnimIntervalRange);
                mouthToggleTimer.Fire(ToggleMouthState, mouthAnimIntervalRange, -1);
                AudioController.PlayLooped(sndIncoming);
            }
            else
            {
                pnlEntry.gameObject.SetActive(false);
                GameController.Self.PhonecallController.StartPhonecall(currentPhonecall);
            }

            // Set on both paths, so a fullscreen call still waiting at its entry panel already
            // counts as active and later calls queue behind it.
            isPhonecallActive = true;
        }

        /// <summary>
        /// The animators and timer are created with new rather than added as components, so they
        /// advance only when ticked here each frame.
        /// </summary>
        private void Update()
        {
            uiTextDrawer.Update();
            wiggleAnimator.Update();
            rotateAnimator.Update();
            mouthToggleTimer.Update();
        }

        private void OnHideEntry()
        {
            if (!isInteractable)
            {
                return;
            }

            pnlEntry.gameObject.SetActive(false);
            GameController.Self.PhonecallController.StartPhonecall(currentPhonecall);
            AudioController.Stop(sndIncoming);
        }

        private void OnAnswerPressed(Button button)
        {
            if (!isInteractable)
            {
                return;
            }

            Answer answer = answerMapping[button];
            uiTextDrawer.Clear();
            GameController.Self.PhonecallController.SelectAnswer(answer);
        }

        private void MapButton(Button button, Answer answer)
        {
            if (answerMapping.ContainsKey(button))
            {
                answerMapping[button] = answer;
            }
            else
            {
                answerMapping.Add(button, answer);
            }

            button.GetComponentInChildren<Text>().text = answer.GetText();
        }

        /// <summary>
        /// Expects at least one answer. Two or more fill BtnAnswer1 and BtnAnswer2 with the first
        /// two answers, and later ones are not shown; a single answer goes to both BtnAnswerSingle
        /// and BtnAnswer2.
        /// </summary>
        private void SetAnswers(Answer[] answers)
        {
            this.answers = answers;

            btnContinue.gameObject.SetActive(false);

            if (answers.Length > 1)
            {
                btnAnswer1.gameObject.SetActive(true);
                btnAnswer2.gameObject.SetActive(true);
                btnAnswerSingle.gameObject.SetActive(false);

                MapButton(btnAnswer1, answers[0]);
                MapButton(btnAnswer2, answers[1]);
            }
            else
            {
                btnAnswer1.gameObject.SetActive(false);
                btnAnswer2.gameObject.SetActive(true);
                btnAnswerSingle.gameObject.SetActive(true);

                MapButton(btnAnswerSingle, answers[0]);
                MapButton(btnAnswer2, answers[0]);
            }
        }

        /// <summary>
        /// Also shows Continue, so a message without answers can be advanced; HideAllButtons hides
        /// it again afterwards.
        /// </summary>
        private void HideAnswers()
        {
            answers = null;
            btnAnswer1.gameObject.SetActive(false);
            btnAnswer2.gameObject.SetActive(false);
            btnAnswerSingle.gameObject.SetActive(false);
            btnContinue.gameObject.SetActive(true);
        }

        /// <summary>
        /// Waits the clip's length in seconds, then runs the callback and clears the handle so
        /// OnNextPhoneMessageLoaded finds nothing left to stop.
        /// </summary>
        private IEnumerator WaitForSoundCompleteCo(SoundClip soundClip, Action callback)
        {
            yield return new WaitForSeconds(soundClip.Clip.length);
            callback();
            waitForSoundCompleteCo = null;
        }

        private void OnNextPhoneMessageLoaded(PhoneMessage message)
        {
            doShowArrowAnimation = false;

            imgArrow.gameObject.SetActive(false);

            currentMessage = message;

            // 1. Print DialogueSystem Message via UITextAnimator
            string fullText = message.Message;

            // Must run before currentSoundClip is replaced below, because it stops the clip held
            // there, which still belongs to the previous message.
            TryStopAudioPlayback();

            // Cancel audio end callback
            if (waitForSoundCompleteCo != null)
            {
                SlaveMB.Self.StopCoroutine(waitForSoundCompleteCo);
            }

            currentSoundClip = message.SoundClip;

            if (currentSoundClip != null)
            {
                // StopAll also silences the incoming-call loop before the message clip plays.
                AudioController.StopAll();
                AudioController.Play(currentSoundClip);

                waitForSoundCompleteCo = SlaveMB.Self.StartCoroutine(WaitForSoundCompleteCo(currentSoundClip, OnMessageAudioClipComplete));
            }
            else
            {
                int length = fullText.Length;

                // Guess how long it takes for the user to read the text
                float seconds = Mathf.Min(2, 0.02f * length);

                // Without a clip, the mouth stops after 0.02 s per character, capped at 2 s: 50
                // characters wait 1 s, while 200 characters would need 4 s and are capped to 2.
                waitForSoundCompleteCo = SlaveMB.Self.ExecuteDelayed(OnMessageAudioClipComplete, seconds);
            }

            // Left edge is 20 in fullscreen mode and 280 in overlay mode, the mode that shows the
            // avatar.
            float x = 0;
            if (currentPhonecall.IsFullScreen)
            {
                x = X_MIN_TEXT_BODY_FULLSCREEN;
            }
            else
            {
                x = X_MIN_TEXT_BODY_OVERLAY;
            }

            float maxX = 0;
            // No answers gives the full width 1.0, one answer gives 0.82, and any other non-null
            // array, including an empty one, gives 0.65.
            if (currentMessage.Answers == null)
            {
                maxX = X_MAX_TEXT_BODY_NO_QUESTIONS;
            }
            else if (currentMessage.Answers.Length == 1)
            {
                maxX = X_MAX_TEXT_BODY_1_QUESTION;
            }
            else
            {
                maxX = X_MAX_TEXT_BODY_2_QUESTIONS;
            }

            // Reposition text body
            txtBody.rectTransform.anchoredPosition = new Vector2(x, txtBody.rectTransform.anchoredPosition.y);
            // Right edge sits 20 units inside the chosen anchor.
            txtBody.rectTransform.offsetMax = new Vector2(-20, txtBody.rectTransform.offsetMax.y);
            txtBody.rectTransform.anchorMax = new Vector2(maxX, txtBody.rectTransform.anchorMax.y);

            uiTextDrawer.SetText(fullText);

            // 2. Show/Hide question buttons or Continue button
            HideAllButtons();
            // While text is typing only the skip button is available; answers, Continue and End
            // wait for OnMessageAnimationComplete.
            btnSkipAnimation.gameObject.SetActive(true);

            if (currentPhonecall.IsFullScreen)
            {
                mouthToggleTimer.Resume();
            }
        }

        /// <summary>
        /// HideAnswers turns Continue on, so it is hidden again here to leave every button off.
        /// </summary>
        private void HideAllButtons()
        {
            HideAnswers();
            btnContinue.gameObject.SetActive(false);
            btnEnd.gameObject.SetActive(false);
        }

        private void OnMessageAnimationComplete()
        {
            doShowArrowAnimation = true;

            PhoneMessage message = currentMessage;

            btnSkipAnimation.gameObject.SetActive(false);

            if (message.Answers != null)
            {
                SetAnswers(message.Answers);
            }
            else
            {
                HideAnswers();
            }

            // On the last message End replaces Continue; any answer buttons set above stay
            // visible.
            if (message.IsLastMessage)
            {
                btnContinue.gameObject.SetActive(false);
                btnEnd.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Runs once the clip's length or the reading delay has passed, independent of typing. The
        /// null check covers a callback that fires after End or CancelPhonecall cleared the call.
        /// </summary>
        private void OnMessageAudioClipComplete()
        {
            if (currentPhonecall != null && currentPhonecall.IsFullScreen)
            {
                mouthToggleTimer.Pause();
            }

            SetMouthClosed();
        }

        /// <summary>
        /// Stops message audio and ringing, clears the current call and cancels it in the
        /// controller.
        /// </summary>
        private void CancelPhonecall()
        {
            if (!isInteractable)
            {
                return;
            }

            TryStopAudioPlayback();

            AudioController.Stop(sndIncoming);
            currentPhonecall = null;
            GameController.Self.PhonecallController.CancelPhonecall();
        }

        private void End()
        {
            if (!isInteractable)
            {
                return;
            }

            TryStopAudioPlayback();

            currentPhonecall = null;
            GameController.Self.PhonecallController.EndPhonecall();
        }

        private void TryStopAudioPlayback()
        {
            if (currentSoundClip != null)
            {
                AudioController.Stop(currentSoundClip);
            }
        }

        /// <summary>
        /// Asks the controller for the next message; the panel redraws only once
        /// OnNextPhoneMessageLoaded fires.
        /// </summary>
        private void Continue()
        {
            if (!isInteractable)
            {
                return;
            }

            GameController.Self.PhonecallController.LoadNextMessage();
        }

        private void SkipAnimation()
        {
            if (!isInteractable)
            {
                return;
            }

            uiTextDrawer.RevealInstantly();
        }

        /// <summary>
        /// Runs the completion callback at most once and drops it, then starts the oldest queued
        /// call or slides the panel out. isPhonecallActive is cleared first so that StartPhonecall
        /// starts the dequeued call instead of queuing it again.
        /// </summary>
        private void OnEndPhoneCall(Phonecall phonecall)
        {
            isPhonecallActive = false;

            Action<Phonecall> action = null;
            if (onPhonecallCompleteMap.TryGetValue(phonecall, out action))
            {
                action(phonecall);
                onPhonecallCompleteMap.Remove(phonecall);
            }

            if (queuedPhoneCalls.Count > 0)
            {
                Phonecall nextCall = queuedPhoneCalls.Dequeue();
                StartPhonecall(nextCall);
            }
            else
            {
                Hide();
            }
        }

        private void SetMouthClosed()
        {
            imgMouth.gameObject.SetActive(true);
        }

        /// <summary>
        /// Called by mouthToggleTimer, fired with mouthAnimIntervalRange; each call flips the mouth
        /// image's visibility.
        /// </summary>
        private void ToggleMouthState()
        {
            imgMouth.gameObject.SetActive(!imgMouth.gameObject.activeSelf);
        }

        /// <summary>
        /// Completes the deferred hide once the textbox has finished sliding out.
        /// </summary>
        private void HandleOnSlidePanelHideComplete(SlidePanelWidget obj)
        {
            base.Hide();
        }

        /// <summary>
        /// Every 0.7 s it flips the arrow while doShowArrowAnimation is set, giving 0.7 s on and
        /// 0.7 s off, and forces it off otherwise. The loop ends once the view is inactive, leaving
        /// the arrow hidden and clearing the handle.
        /// </summary>
        private IEnumerator ToggleArrowVisibilityCo()
        {
            while (IsActive())
            {
                yield return new WaitForSeconds(TOGGLE_ARROW_VISIBILITY_INTERVAL);

                bool state = doShowArrowAnimation ? !imgArrow.gameObject.activeSelf : false;
                imgArrow.gameObject.SetActive(state);
            }

            imgArrow.gameObject.SetActive(false);
            toggleArrowVisibilityCo = null;
        }
    }
}
