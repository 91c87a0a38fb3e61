using System;

namespace Braravex.SN.ProgressTracking {
	/// <summary>
	/// Score calculator for the SN game. 
	/// </summary>
	public class SNScoreCalculator {
		private readonly Func<int, int> formula;

		public SNScoreCalculator() {
			formula = (value) => value * 10;
		}

		/// <param name="answeredQuestionCount">Number of all answered questions (not Questionnaires).</param>
		public int CalculateScore(int answeredQuestionCount) {
			return formula(answeredQuestionCount);
		}
	}
}
