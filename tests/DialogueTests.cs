/*
 * Tests the phone-call state machine and the dialogue graph beneath it. It checks which calls each
 * state refuses, how an answer picks the next message, how validation reports broken references,
 * and how Reset restores variables and the start message. Dialogues are built from uids, and the
 * chosen message uid is read back.
 */
using System;
using System.IO;
using Braravex.SN.PhonecallSystem;
using DialogueSystem;
using Xunit;

public class DialogueTests
{
	[Fact]
	public void PhonecallRefusesStepsItsStateDoesNotAllowAndRestartsAfterItsEnd()
	{
		Phonecall call = new Phonecall(new DialogueWelcomeBack());
		// From Idle, GetNext logs an error and returns null, while End throws. After Start the
		// state is Printing, and a second Start is refused with a logged error.
		Assert.Contains("Error: Can't GetNext, Phonecall is in State:Idle", TestGame.Logged(() => Assert.Null(call.GetNext())));
		Assert.Throws<InvalidOperationException>(() => call.End());

		call.Start();
		Assert.Contains("Error: Can't Start, Phonecall is in State:Printing", TestGame.Logged(call.Start));
		Assert.Equal("DLG_WELCOME_BACK_MSG_1", call.GetNext().Message);
		// The second GetNext yields the answers and moves the call to WaitForAnswer, where GetNext
		// returns null. Selecting the same answer twice throws.
		Answer[] answers = call.GetNext().Answers;
		Assert.Equal(Phonecall.State.WaitForAnswer, call.CurrentState);
		Assert.Null(call.GetNext());

		call.SelectAnswer(answers[1]);
		Assert.Throws<InvalidOperationException>(() => call.SelectAnswer(answers[1]));
		Assert.True(call.GetNext().IsLastMessage);
		call.End();
		// After End the call can start over from its first message, and Cancel in mid-call returns
		// it to Idle.
		call.Start();
		Assert.Equal("DLG_WELCOME_BACK_MSG_1", call.GetNext().Message);
		call.Cancel();
		Assert.Equal(Phonecall.State.Idle, call.CurrentState);
	}

	[Fact]
	public void WaitingCallsTryAgainLeadsBackToItsFirstMessage()
	{
		Phonecall call = new Phonecall(new DialogueWaiting1());
		call.Start();
		call.GetNext();
		Answer tryAgain = call.GetNext().Answers[1];
		Assert.Equal("DLG_WAITING_ANS_TRY_AGAIN", tryAgain.GetText());

		call.SelectAnswer(tryAgain);
		Assert.Equal("DLG_WAITING_MSG_1", call.GetNext().Message);
	}

	[Fact]
	public void ValidateReportsEveryMissingPartAndLeavesTheDialogueUnusable()
	{
		Dialogue dialogue = new Dialogue();
		dialogue.CreateMessage("M", null).AddAnswer("A").AddAnswer("A_MISSING");
		// No start message is set, and answer A names a missing message and two variables that
		// were never created, so Validate logs each problem separately before failing.
		dialogue.CreateAnswer("A", null, "M_MISSING").AddVarChange("V_CHANGED", 1, true)
			.AddConditionalTargetMessage("M").AddCondition("V_TESTED", value => true);

		string log = TestGame.Logged(dialogue.Validate);

		Assert.Contains("Error: No Start Message defined!", log);
		Assert.Contains("Error: Missing Answer Detected: A_MISSING. Used in Message: M", log);
		Assert.Contains("Error: Missing Message Detected: M_MISSING. Used in Answer: A", log);
		Assert.Contains("Error: Missing Var Detected: V_CHANGED. Used as VarChange in Answer: A", log);
		Assert.Contains("Error: Missing Var Detected: V_TESTED. Used as ConditionalTarget in Answer: A", log);
		Assert.Contains("Error: Validation failed", log);
		dialogue.SetStartMessage("M");
		// Setting the start message afterwards does not make the dialogue usable:
		// GetCurrentMessage still logs that it is not validated and returns null.
		Assert.Contains("not validated", TestGame.Logged(() => Assert.Null(dialogue.GetCurrentMessage())));
	}

	[Fact]
	public void AnswersChangeVarsFirstThenFollowTheFirstConditionalTargetThatHolds()
	{
		Dialogue dialogue = new Dialogue();
		dialogue.CreateVar("V", 1);
		dialogue.CreateMessage("START", null).AddAnswer("ADD").AddAnswer("SET");
		foreach (string uid in new[] { "DEFAULT", "AND", "OR" })
			dialogue.CreateMessage(uid, null);
		Answer add = dialogue.CreateAnswer("ADD", null, "DEFAULT").AddVarChange("V", 2, true);
		add.AddConditionalTargetMessage("AND").AddCondition("V", v => v >= 3).AddCondition("V", v => v < 5);
		add.AddConditionalTargetMessage("OR", Linking.OR).AddCondition("V", v => v > 100).AddCondition("V", v => v == 5);
		Answer set = dialogue.CreateAnswer("SET", null, "DEFAULT").AddVarChange("V", 4, false);
		set.AddConditionalTargetMessage("AND").AddCondition("V", v => v == 4);
		dialogue.SetStartMessage("START");
		dialogue.Validate();

		// Trace with V at 1. ADD adds 2, giving 3, which lies in 3..5, so AND. Next V is 5: AND
		// fails but OR holds on V == 5. Then V is 7, both fail, so DEFAULT. The false flag makes
		// SET assign 4, and AND then holds.
		string[] targets = new string[4];
		for (int i = 0; i < 3; i++)
		{
			dialogue.SelectAnswer(add);
			targets[i] = dialogue.GetCurrentMessage().GetUid();
		}
		Assert.Equal(7, dialogue.GetVar("V"));
		dialogue.SelectAnswer(set);
		targets[3] = dialogue.GetCurrentMessage().GetUid();

		Assert.Equal(new[] { "AND", "OR", "DEFAULT", "AND" }, targets);
		Assert.Equal(4, dialogue.GetVar("V"));
		dialogue.Reset();
		Assert.Equal(1, dialogue.GetVar("V"));
		Assert.Equal("START", dialogue.GetCurrentMessage().GetUid());
	}
}
