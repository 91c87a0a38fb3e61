/*
 * Plays the intro dialogue through a bare PhonecallController, with no scene. Events record each
 * loaded message and the ended call. Messages are loaded while the call is Printing, the one
 * question is answered, and the call is ended. The assembly attribute turns off xUnit's parallel
 * running for every class, since the other tests share GameController.Self, the simulator and the
 * save folder.
 */
using System.Collections.Generic;
using Braravex.SN.PhonecallSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PhonecallTests
{
	[Fact]
	public void IntroDialoguePlaysThroughControllerToItsLastMessage()
	{
		PhonecallController controller = new PhonecallController();
		List<PhoneMessage> shown = new List<PhoneMessage>();
		Phonecall ended = null;
		controller.OnNextPhoneMessageLoaded += shown.Add;
		controller.OnEndPhonecall += call => ended = call;
		Phonecall phonecall = new Phonecall(new DialogueIntro());

		controller.StartPhonecall(phonecall);
		// Loading stops once the call leaves Printing, here at WaitForAnswer on message 6.
		while (phonecall.CurrentState == Phonecall.State.Printing)
			controller.LoadNextMessage();
		Assert.Equal(Phonecall.State.WaitForAnswer, phonecall.CurrentState);
		Assert.Equal("DLG_INTRO_ANS_1", shown[shown.Count - 1].Answers[0].GetText());

		controller.SelectAnswer(shown[shown.Count - 1].Answers[0]);
		while (phonecall.CurrentState == Phonecall.State.Printing)
			controller.LoadNextMessage();
		// Ending raises OnEndPhonecall with the call and returns it to Idle.
		controller.EndPhonecall();

		Assert.Equal(new[] { "DLG_INTRO_MSG_1", "DLG_INTRO_MSG_2", "DLG_INTRO_MSG_3", "DLG_INTRO_MSG_4",
			"DLG_INTRO_MSG_5", "DLG_INTRO_MSG_6", "DLG_INTRO_MSG_7", "DLG_INTRO_MSG_8" },
			shown.ConvertAll(m => m.Message));
		Assert.True(shown[shown.Count - 1].IsLastMessage);
		Assert.Same(phonecall, ended);
		Assert.Equal(Phonecall.State.Idle, phonecall.CurrentState);
	}
}
