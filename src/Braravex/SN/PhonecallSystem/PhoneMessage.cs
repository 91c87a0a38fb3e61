/*
 * Holds one message in a phone-call dialogue: its text, sound clip, optional answer choices and
 * whether it ends the call. Its values are set once in the constructor and are read-only
 * afterwards.
 */
using DialogueSystem;

namespace Braravex.SN.PhonecallSystem
{
	public class PhoneMessage
	{
		string message;
		Braravex.Unity.Engine.Audio.SoundClip soundClip;
		Answer[] answers;
		bool isLastMessage;

		/// <summary>
		/// Leaving out answers leaves Answers null, so readers must check for null before going
		/// through the choices.
		/// </summary>
		public PhoneMessage (string message, Braravex.Unity.Engine.Audio.SoundClip soundClip, bool isLastMessage, Answer[] answers = null)
		{
			this.message = message;
			this.soundClip = soundClip;
			this.isLastMessage = isLastMessage;
			this.answers = answers;
		}

		public Braravex.Unity.Engine.Audio.SoundClip SoundClip {
			get {
				return soundClip;
			}
		}

		public Answer[] Answers {
			get {
				return answers;
			}
		}

		public string Message {
			get {
				return message;
			}
		}

		public bool IsLastMessage {
			get {
				return isLastMessage;
			}
		}

		public override string ToString ()
		{
			// Answers prints as the array's type name rather than its items, because arrays do not
			// override ToString.
			return string.Format ("[PhoneMessage: Message={0}, SoundClip={1}, Answers={2}, IsLastMessage={3}]", Message, SoundClip, Answers, IsLastMessage);
		}
	}
}
