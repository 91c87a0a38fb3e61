/*
 * Wraps a Dialogue in a Stateless state machine that hands out the current message one part at a
 * time. Start fills a queue with the parts of the dialogue's current message. Each GetNext
 * dequeues and translates one part, and on the last part moves to WaitForAnswer if the dialogue
 * offers answers or to LastMessageShown if it does not. SelectAnswer advances the dialogue and
 * refills the queue, and End or Cancel bring the call back to Idle with the dialogue reset.
 */
using System;
using System.Collections.Generic;
using DialogueSystem;
using Braravex.Unity.Engine.Audio;
using Stateless;
using UnityEngine;

namespace Braravex.SN.PhonecallSystem {
    /// <summary>
    /// A Phonecall that is pretty much a Dialogue with extra steps. 
    /// </summary>
    public class Phonecall {
        public enum State {
            Idle,
            Printing,
            WaitForAnswer,
            LastMessageShown,
        }

        public enum Trigger {
            Start,
            GetNextMessagePart,
            GetLastMessagePart,
            SelectAnswer,
            EndOfDialogue,
            End,
            Cancel,
        }

        private Dialogue dialogue;
        private Queue<MessagePart> textQueue;
        private StateMachine<State, Trigger> stateMachine;

        public event Action<Phonecall, Answer> OnAnswerSelected;

        private bool isFullScreen;

        public Phonecall(Dialogue dialogue, bool isFullScreen = false) {
            stateMachine = new StateMachine<State, Trigger>(State.Idle);
            // Any Cancel that enters Idle, from whatever state, resets the dialogue; in Idle
            // itself Cancel is allowed as a re-entry.
            stateMachine.Configure(State.Idle)
                .Permit(Trigger.Start, State.Printing)
                .PermitReentry(Trigger.Cancel)
                .OnEntryFrom(Trigger.Cancel, OnReset);
            stateMachine.Configure(State.Printing)
                .PermitReentry(Trigger.GetNextMessagePart)
                .Permit(Trigger.GetLastMessagePart, State.WaitForAnswer)
                .Permit(Trigger.EndOfDialogue, State.LastMessageShown)
                .Permit(Trigger.Cancel, State.Idle);
            stateMachine.Configure(State.WaitForAnswer)
                .Permit(Trigger.SelectAnswer, State.Printing)
                .Permit(Trigger.Cancel, State.Idle);
            // Leaving LastMessageShown by End or Cancel resets the dialogue; a Cancel from here
            // resets it twice, once on exit and once on entering Idle.
            stateMachine.Configure(State.LastMessageShown)
                .Permit(Trigger.End, State.Idle)
                .Permit(Trigger.Cancel, State.Idle)
                .OnExit(OnReset);
            textQueue = new Queue<MessagePart>();
            this.dialogue = dialogue;
            this.isFullScreen = isFullScreen;
            dialogue.OnAnswerSelected += HandleOnAnswerSelected;
        }

        private void OnReset() {
            dialogue.Reset();
        }

        public State CurrentState => stateMachine.State;

        public bool IsFullScreen => isFullScreen;

        public void Start() {
            if (stateMachine.State != State.Idle) {
                Debug.LogError("Can't Start, Phonecall is in State:" + stateMachine.State);
                return;
            }

            stateMachine.Fire(Trigger.Start);
            LoadNext();
        }

        public PhoneMessage GetNext() {
            if (stateMachine.State != State.Printing) {
                Debug.LogError("Can't GetNext, Phonecall is in State:" + stateMachine.State);
                return null;
            }

            Answer[] answers = null;
            bool isLastMessage = false;

            // Every message needs at least one part, because Queue.Dequeue throws on an empty
            // queue.
            MessagePart mp = textQueue.Dequeue();
            string text = mp.LocalizationKey?.GetTranslation() ?? String.Empty;
            SoundClip clip = null;
            if (mp.LocalizationKey != null)
                mp.LocalizationKey.TryGetSoundClip(out clip);

            // Only the final part decides the next state. E.g. a three-part message re-enters
            // Printing twice, then the third call either attaches the answers or marks the last
            // message.
            if (textQueue.Count == 0) {
                answers = dialogue.GetCurrentAnswers();
                if (answers == null) {
                    stateMachine.Fire(Trigger.EndOfDialogue);
                    isLastMessage = true;
                }
                else {
                    stateMachine.Fire(Trigger.GetLastMessagePart);
                }
            }
            else {
                stateMachine.Fire(Trigger.GetNextMessagePart);
            }

            return new PhoneMessage(text, clip, isLastMessage, answers);
        }

        public void SelectAnswer(Answer answer) {
            // The trigger fires first, so a call outside WaitForAnswer throws in Stateless before
            // the dialogue is advanced.
            stateMachine.Fire(Trigger.SelectAnswer);

            dialogue.SelectAnswer(answer);
            LoadNext();
        }

        public void Cancel() {
            stateMachine.Fire(Trigger.Cancel);
        }

        public void End() {
            stateMachine.Fire(Trigger.End);
        }

        private void LoadNext() {
            Message m = dialogue.GetCurrentMessage();
            // Replaces the queue rather than appending to it, so leftover parts of an earlier
            // message are dropped.
            textQueue = new Queue<MessagePart>(m.GetMessageParts());
        }

        private void HandleOnAnswerSelected(Dialogue dialogue, Answer answer) {
            OnAnswerSelected?.Invoke(this, answer);
        }
    }
}
