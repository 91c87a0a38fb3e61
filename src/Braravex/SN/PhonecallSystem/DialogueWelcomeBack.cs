/*
 * Builds the relaunch dialogue that asks about keeping progress and adds a second confirmation
 * step before a reset.
 */
using DialogueSystem;
using Braravex.Unity.Engine.Localization;

namespace Braravex.SN.PhonecallSystem
{
	/// <summary>Dialogue that is played when the game is launched again.</summary>
	public class DialogueWelcomeBack : Dialogue
	{
		//(Variables)
		public const string ANSWER_RESET_PROGRESS_UID = "ANSWER_CONFIRM_RESET_PROGRESS";

		//(Constructors)
		public DialogueWelcomeBack()
		{
			CreateMessage("MESSAGE_1", LocalizationKey.DLG_WELCOME_BACK_MSG_1)
			    .AddText(LocalizationKey.DLG_WELCOME_BACK_MSG_3)
				.AddAnswer("ANSWER_RESET_PROGRESS")
				.AddAnswer("ANSWER_KEEP_PROGRESS");

			CreateMessage("MESSAGE_KEEP_PROGRESS", LocalizationKey.DLG_WELCOME_BACK_MSG_2);

			CreateMessage("MESSAGE_RESET_PROGRESS", LocalizationKey.DLG_WELCOME_BACK_MSG_4)
				.AddAnswer("ANSWER_REJECT_RESET_PROGRESS")
				.AddAnswer(ANSWER_RESET_PROGRESS_UID);

			CreateMessage("DUMMY", null);

			// The first question's answers are labelled against their uids: ANSWER_RESET_PROGRESS
			// shows NO and opens the reset confirmation, while ANSWER_KEEP_PROGRESS shows YES.
			CreateAnswer("ANSWER_RESET_PROGRESS",
				LocalizationKey.NO, "MESSAGE_RESET_PROGRESS", false);
			CreateAnswer("ANSWER_KEEP_PROGRESS",
				LocalizationKey.YES, "MESSAGE_KEEP_PROGRESS", false);
			// Only this answer passes true as its last argument and ends at DUMMY; its uid is the
			// public constant so other code can refer to it.
			CreateAnswer(ANSWER_RESET_PROGRESS_UID,
				LocalizationKey.YES, "DUMMY", true);
			CreateAnswer("ANSWER_REJECT_RESET_PROGRESS",
				LocalizationKey.NO, "MESSAGE_KEEP_PROGRESS", false);
			                                    
			SetStartMessage("MESSAGE_1");
			Validate();
		}
	}
}
