/*
 * Keeps one current Phonecall and turns its steps into events for a view. A new call is refused
 * while the current one is not Idle. Otherwise the new call starts, OnStartPhonecall is raised,
 * and the first message part is loaded and announced through OnNextPhoneMessageLoaded. Answering,
 * continuing, ending and cancelling all act on the current call, so a call must be loaded or
 * started first.
 */
using System;
using System.Collections;
using Braravex.Extensions;
using UnityEngine;
using DialogueSystem;

namespace Braravex.SN.PhonecallSystem {
    public class PhonecallController {
        public event Action<PhoneMessage> OnNextPhoneMessageLoaded;
        public event Action<Phonecall> OnStartPhonecall;
        public event Action<Phonecall> OnEndPhonecall;

        private Phonecall currentPhonecall;

        public PhonecallController() {
            
        }
        
        public void LoadPhonecall(Phonecall phonecall)
        {
            // Only stores the call: it does not check the previous call's state, start the new
            // call or raise events.
            this.currentPhonecall = phonecall;            
        }
        
        public void StartPhonecall(Phonecall phonecall) {
            if (InitPhonecall(phonecall))
                LoadNextMessage();
        }

        private bool InitPhonecall(Phonecall phonecall) {
            if (currentPhonecall != null && currentPhonecall.CurrentState != Phonecall.State.Idle) {
                Debug.LogError("Can't StartPhonecall, CurrentState:" + currentPhonecall.CurrentState);
                return false;
            }

            currentPhonecall = phonecall;
            currentPhonecall.Start();

            OnStartPhonecall?.Invoke(currentPhonecall);
            return true;
        }

        public void SelectAnswer(Answer answer) {
            currentPhonecall.SelectAnswer(answer);
            // After an answer the call is back in Printing with the reply queued, so the reply's
            // first part is loaded straight away.
            LoadNextMessage();
        }

        public void CancelPhonecall() {
            currentPhonecall.Cancel();
            OnEndPhonecall?.Invoke(currentPhonecall);
        }

        public void EndPhonecall() {
            currentPhonecall.End();
            OnEndPhonecall?.Invoke(currentPhonecall);
        }

        public PhoneMessage LoadNextMessage() {
            // Returns null instead of advancing while the call is Idle, waiting for an answer or
            // past its last message.
            if (currentPhonecall.CurrentState != Phonecall.State.Printing) {
                Debug.LogError("Can't GetNextMessage, CurrentState:" + currentPhonecall.CurrentState);
                return null;
            }

            PhoneMessage phoneMessage = currentPhonecall.GetNext();
            OnNextPhoneMessageLoaded?.Invoke(phoneMessage);

            return phoneMessage;
        }

        public IEnumerator WaitingDialogue() {
            yield return new WaitForSeconds(1f);
            Debug.Log("waiting dialogue");
        }
    }
}
