/*
 * Pairs a ScoreEntryType with a raw value; FormattedValue asks the type to turn that value into
 * display text on each read.
 */
namespace Braravex.SN.ProgressTracking {
	public class ScoreEntry {
		private readonly ScoreEntryType type;
		private readonly object value;

		public ScoreEntry(ScoreEntryType type, object value) {
			this.type = type;
			this.value = value;
		}

		public ScoreEntryType Type => type;

		public object Value => value;

		public string FormattedValue => type.Parse(value);
	}
}
