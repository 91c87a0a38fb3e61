/*
 * Lets a tester step through a phonecall by hand in a Unity scene. Start creates its own
 * PhonecallController, finds the buttons and texts under the object named Canvas, wires them up
 * and hides the textbox panel. Each loaded message part arrives through the controller's event.
 * That event fills the body text and switches between the two answer buttons, the Continue button
 * and the End button. Ending the call hides the panel again.
 */
using DialogueSystem;
using Braravex.Extensions;
using Braravex.SN.PhonecallSystem;
using Braravex.SN.Stations;
using Braravex.Unity.Engine.Audio;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.SN.PhonecallSystem.Testing {
    public class PhonecallTestView : MonoBehaviour {
        private GameObject uiRoot;
        private Button btnStartPhonecall;
        private Button btnAnswer1, btnAnswer2;
        private Button btnContinue;
        private Button btnEnd;
        private Text txtBtnAnswer1, txtBtnAnswer2;
        private Text txtBody;
        private RectTransform pnlTextbox;
        
        private PhonecallController phonecallController;

        private Answer[] answers;
        
        private Station station;
        

        private void Start() {
            phonecallController = new PhonecallController();
            phonecallController.OnNextPhoneMessageLoaded += OnNextPhoneMessageLoaded;
            phonecallController.OnEndPhonecall += OnEndPhoneCall;

            station = new Station(StationType.STATION_1);

            uiRoot = GameObject.Find("Canvas");
            btnStartPhonecall = uiRoot.FindComponent<Button>("BtnStartPhonecall", false);
            btnAnswer1 = uiRoot.FindComponent<Button>("BtnAnswer1", false);
            btnAnswer2 = uiRoot.FindComponent<Button>("BtnAnswer2", false);
            btnContinue = uiRoot.FindComponent<Button>("BtnContinue", false);
            btnEnd = uiRoot.FindComponent<Button>("BtnEnd", false);
            txtBtnAnswer1 = btnAnswer1.transform.FindComponent<Text>("TxtAnswer1");
            txtBtnAnswer2 = btnAnswer2.transform.FindComponent<Text>("TxtAnswer2");
            txtBody = uiRoot.FindComponent<Text>("TxtBody", false);
            pnlTextbox = uiRoot.FindComponent<RectTransform>("PnlTextbox", false);

            btnStartPhonecall.onClick.AddListener(StartPhonecall);
            btnAnswer1.onClick.AddListener(() => { OnAnswerPressed(0); });
            btnAnswer2.onClick.AddListener(() => { OnAnswerPressed(1); });
            btnContinue.onClick.AddListener(Continue);
            btnEnd.onClick.AddListener(End);

            pnlTextbox.gameObject.SetActive(false);
        }

        private void StartPhonecall() {
            Phonecall phonecall = PhonecallLibrary.TEMPLATE_PHONECALL_FULLSCREEN;
            // While this call runs, the controller raises the event that fills in the first
            // message, which happens before the panel is shown.
            phonecallController.StartPhonecall(phonecall);
            
            
            pnlTextbox.gameObject.SetActive(true);
            btnEnd.gameObject.SetActive(false);
        }

        private void OnAnswerPressed(int index) {
            // Indexes the array stored by the last SetAnswers call; after HideAnswers that array
            // is null.
            Answer answer = answers[index];
            phonecallController.SelectAnswer(answer);
        }

        private void SetBody(string text) {
            txtBody.text = text;
        }

        private void SetAnswers(Answer[] answers) {
            this.answers = answers;
            btnAnswer1.gameObject.SetActive(true);
            btnAnswer2.gameObject.SetActive(true);
            // Expects at least two answers, one per button; any answers beyond the second are not
            // shown.
            txtBtnAnswer1.text = answers[0].GetText();
            txtBtnAnswer2.text = answers[1].GetText();
            btnContinue.gameObject.SetActive(false);
        }

        private void HideAnswers() {
            answers = null;
            btnAnswer1.gameObject.SetActive(false);
            btnAnswer2.gameObject.SetActive(false);
            btnContinue.gameObject.SetActive(true);
        }

        private void OnNextPhoneMessageLoaded(PhoneMessage message) {
            string text = message.Message;
            SetBody(text);

            // Answers only come with the final part of a message that expects a reply, so when
            // they are present the answer buttons replace Continue.
            if (message.Answers != null)
                SetAnswers(message.Answers);
            else
                HideAnswers();

            // On the closing message Continue is hidden and End is shown, because LoadNextMessage
            // would only log an error at this point.
            if (message.IsLastMessage) {
                btnContinue.gameObject.SetActive(false);
                btnEnd.gameObject.SetActive(true);
            }
        }

        private void End() {
            phonecallController.EndPhonecall();
        }

        private void Continue() {
            // The returned message is not needed here; the OnNextPhoneMessageLoaded handler
            // updates the display.
            PhoneMessage m = phonecallController.LoadNextMessage();
        }

        private void OnEndPhoneCall(Phonecall phonecall) {
            // Raised after End has returned the call to Idle, so the start button can begin it
            // again.
            pnlTextbox.gameObject.SetActive(false);
        }
    }
}
