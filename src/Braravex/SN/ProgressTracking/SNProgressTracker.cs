/*
 * Keeps the player's running statistics in an SNProgress record, updates it from game events and
 * saves it to storage. The record is loaded when the tracker is built. Questionnaire, minigame,
 * tick and location events then change its counters, and each change marks it dirty. A coroutine
 * saves dirty data once per interval, while minigame score changes are saved at once. Tree growth
 * and score are not stored; they are derived on read from the questionnaire database, and Data
 * merges them with the record's entries for display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Braravex.Engine.Core;
using Braravex.Engine.IO;
using Braravex.QuestionnaireSystem.Control;
using Braravex.QuestionnaireSystem.Model;
using Braravex.SN.Stations.Minigames;
using UnityEngine;

namespace Braravex.SN.ProgressTracking {
	/// <summary>
	/// This class represents the serialized progress.
	/// </summary>
	public class SNProgress {
		/// <summary>
		/// These public fields are what gets saved and loaded; Playtime is derived from
		/// playtimeSeconds and not serialized.
		/// </summary>
		public int wrongAnswerCount;
		public int playtimeSeconds;
		public int minigameTableObjectInteractionCount;
		public double distanceWalkedKm;
		/// <summary>
		/// Keyed by ScoreEntryType.Uid; each value is whatever the minigame reported, merged
		/// through UpdateScore.
		/// </summary>
		public Dictionary<string, object> minigameScores;

		public SNProgress() {
			minigameScores = new Dictionary<string, object>();
		}

		[Newtonsoft.Json.JsonConstructor]
		public SNProgress(int wrongAnswerCount, int playtimeSeconds, int minigameTableObjectInteractionCount,
			float distanceWalkedKm, Dictionary<string, object> minigameScores) {
			this.wrongAnswerCount = wrongAnswerCount;
			this.playtimeSeconds = playtimeSeconds;
			this.minigameTableObjectInteractionCount = minigameTableObjectInteractionCount;
			this.distanceWalkedKm = distanceWalkedKm;

			// Saved data without scores becomes an empty dictionary, so the tracker's lookups and
			// adds do not hit null.
			this.minigameScores = minigameScores ?? new Dictionary<string, object>();
		}

		/// <summary>
		/// Playtime.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public TimeSpan Playtime => TimeSpan.FromSeconds(playtimeSeconds);


		/// <summary>
		/// Converts minigame scores to universal ScoreEntry list    
		/// </summary>
		public List<ScoreEntry> ToScoreEntryList() {
			// individual properties
			List<ScoreEntry> entries = new List<ScoreEntry> {
				new ScoreEntry(ScoreEntryType.PLAYTIME_SECONDS, Playtime),
				new ScoreEntry(ScoreEntryType.MINIGAME_TABLE_OBJECT_INTERACTION_COUNT,
					minigameTableObjectInteractionCount),
				new ScoreEntry(ScoreEntryType.DISTANCE_WALKED_KM, distanceWalkedKm),
				new ScoreEntry(ScoreEntryType.WRONG_ANSWER_COUNT, wrongAnswerCount)
			};

			// minigame scores
			ScoreEntryType entry = null;
			// Where and Select run lazily, one element at a time, so the entry that TryParse set
			// for a key is still in place when Select builds its ScoreEntry. Keys that don't parse
			// are dropped.
			var res = minigameScores
				.Where(x => ScoreEntryType.TryParse(x.Key, out entry))
				.Select(x => new ScoreEntry(entry, x.Value))
				.ToList();
			entries.AddRange(res);

			return entries;
		}
	}

	/// <summary>
	/// This class tracks the progress of the SN game. 
	/// It collects data of various sources and provides them in a nicely formatted way.
	/// </summary>
	public class SNProgressTracker {
		private static readonly FileType FILE_TYPE = new FileType("Progress", true, "1.0.0");

		private const float TREE_MAX_HEIGHT_METERS = 30f;
		private const double MAX_DISTANCE_WALKED_KM_PER_UPDATE = 0.1;

		public event Action<int> OnTreeGrowthLevelChanged;
		public event Action<TimeSpan> OnPlaytimeChanged;
		public event Action<SNProgressTracker> OnProgressSaved;
		public event Action<SNProgressTracker> OnValuesChanged;

		private readonly SNProgress progressData;
		private readonly SNScoreCalculator scoreCalculator;

		// this bool flag is a hack - otherwise serialization would happen before loading the stations
		private bool isDirty;

		private int treeGrowthLevel;

		public SNProgressTracker(float serializationInterval) {
			// Progress is loaded first so that the event handlers registered below update the
			// loaded values.
			progressData = GameController.Self.IoHandler.Load<SNProgress>(FILE_TYPE);
			scoreCalculator = new SNScoreCalculator();

			GameController gc = GameController.Self;

			// register events of interest
			gc.StationController.QuestionnaireController.OnWrongAnswerSelected += HandleOnWrongAnswerSelected;
			gc.StationController.QuestionnaireController.OnQuestionnaireStateChanged += HandleOnQuestionnaireStateChanged;
			gc.StationController.MinigameController.OnTableObjectSelected += HandleOnTableObjectSelected;
			gc.StationController.MinigameController.OnScoreUpdated += HandleOnMinigameScoreUpdated;
			gc.Ticker.OnTick += HandleOnTick;
			gc.LocationProvider.OnDistanceWalkedKm += HandleOnDistanceWalkedKm;

			// load initial values
			treeGrowthLevel = GameController.Self.StationController.QuestionnaireController.QuestionnaireDB
				.CorrectQuestionnaireCount;
			isDirty = true;

			// start serialization
			SlaveMB.Self.StartCoroutine(SerializeCo(serializationInterval));

			// call to initialize ScoreData
			HandleOnMinigameScoreUpdated(ScoreEntryType.BEEHOUSE_SCORE, 0);
		}

		/// <summary>
		/// Amount of solved questionnaires.
		/// </summary>
		public int TreeGrowthLevel => treeGrowthLevel;


		/// <summary>
		/// Height of the tree.
		/// </summary>
		public float TreeGrowthHeight {
			get {
				int totalQuestionnaireCount =
					GameController.Self.StationController.QuestionnaireController.QuestionnaireDB.QuestionnaireCount;
				// The cast makes this a float division: e.g. 3 of 12 solved gives 0.25 × 30 = 7.5
				// m. A total of zero yields NaN or infinity rather than an exception.
				var growthRatio = ((float)treeGrowthLevel / totalQuestionnaireCount);
				return growthRatio * TREE_MAX_HEIGHT_METERS;
			}
		}

		/// <summary>
		/// Calculated score.
		/// </summary>
		public int Score {
			get {
				int correctQuestionCount 
					= GameController.Self.StationController.QuestionnaireController.QuestionnaireDB.CorrectQuestionCount;
				// SNScoreCalculator multiplies by ten, so 7 correct questions give 70.
				return scoreCalculator.CalculateScore(correctQuestionCount);
			}
		}


		/// <summary>
		/// Nicely formatted values including their descriptions. 
		/// Use for display, etc.
		/// </summary>
		public List<ScoreEntry> Data {
			get {
				// collect all score entries from the different sources and combine them into one
				List<ScoreEntry> list = new List<ScoreEntry> {
					new ScoreEntry(ScoreEntryType.TREE_GROWTH_LEVEL, TreeGrowthHeight)
				};
				// Tree height comes first, followed by the four fixed counters and then the parsed
				// minigame scores.
				list.AddRange(progressData.ToScoreEntryList());

				return list;
			}
		}

		#region event handlers

		private void HandleOnQuestionnaireStateChanged(QuestionnaireController controller, Questionnaire questionnaire,
			bool state) {
			int correctQuestionnaireCount 
				= GameController.Self.StationController.QuestionnaireController.QuestionnaireDB.CorrectQuestionnaireCount;
			// The level only grows: a count that is unchanged or lower leaves it as it is and
			// raises no event, whatever the state argument says.
			if (correctQuestionnaireCount <= treeGrowthLevel) {
				return;
			}

			treeGrowthLevel = correctQuestionnaireCount;
			OnTreeGrowthLevelChanged?.Invoke(TreeGrowthLevel);
		}

		private void HandleOnDistanceWalkedKm(double distanceKm) {
			// cap to somewhat realistic value (to prevent fake gps runners)
			distanceKm = Math.Min(distanceKm, MAX_DISTANCE_WALKED_KM_PER_UPDATE);

			// E.g. a jump of 0.25 km in one update adds only 0.1 km.
			progressData.distanceWalkedKm += distanceKm;
			SetDirty();
		}

		private void HandleOnTick(int tickCount) {
			// Each tick counts as one second; tickCount is not used.
			progressData.playtimeSeconds++;
			OnPlaytimeChanged?.Invoke(progressData.Playtime);
			SetDirty();
		}

		private void HandleOnTableObjectSelected(Minigame minigame, MinigameTableObject tableObject) {
			progressData.minigameTableObjectInteractionCount++;
			SetDirty();
		}

		private void HandleOnMinigameScoreUpdated(ScoreEntryType scoreEntryType, object score) {
			object currentValue;
			// The first report for a type is stored as given; later reports are combined with the
			// stored value by that type's UpdateScore.
			if (progressData.minigameScores.TryGetValue(scoreEntryType.Uid, out currentValue)) {
				object newValue = scoreEntryType.UpdateScore(currentValue, score);
				progressData.minigameScores[scoreEntryType.Uid] = newValue;
			}
			else {
				progressData.minigameScores.Add(scoreEntryType.Uid, score);
			}

			// Score changes skip the interval and are written at once.
			SetDirty(serializeInstantly: true);
		}

		private void HandleOnWrongAnswerSelected(QuestionnaireController controller, Answer answer) {
			progressData.wrongAnswerCount++;
			SetDirty();
		}

		#endregion

		#region io

		private void SetDirty(bool serializeInstantly = false) {
			isDirty = true;
			OnValuesChanged?.Invoke(this);

			if (serializeInstantly) {
				Serialize();
				// Cleared after saving so that the next coroutine pass does not write the same
				// data again.
				isDirty = false;
			}
		}

		private void Serialize() {
			GameController.Self.IoHandler.Save(progressData, FILE_TYPE);
			OnProgressSaved?.Invoke(this);
		}

		private IEnumerator SerializeCo(float interval) {
			while (true) {
				// The check runs before the first wait, so data marked dirty before the coroutine
				// starts is saved at once, and steady changes are written at most once per
				// interval.
				if (isDirty) {
					Serialize();
					isDirty = false;
				}

				yield return new WaitForSeconds(interval);
			}
		}

		#endregion


		public override string ToString() {
			return $"[{nameof(SNProgressTracker)}: Data={Data.ToString(", ")}]";
		}
	}
}
