/*
 * Defines a fixed set of score statistics, each with an identifier, a localized name, optional
 * display formatting and an optional rule for merging a new value into an old one. Each instance
 * registers itself in a static lookup table when constructed, so TryParse can map a stored
 * identifier back to its instance. Parse turns a raw value into display text, and UpdateScore
 * decides which value to keep when a score is reported again.
 */
using Braravex.Engine.Core;
using Braravex.Unity.Engine.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Braravex.SN.ProgressTracking
{
	public sealed class ScoreEntryType
	{
		/// <summary>
		/// Built lazily by Add. Static initializers run in declaration order, so ALL is still null
		/// when the first instance is created, and Add creates it then.
		/// </summary>
		private static Dictionary<string, ScoreEntryType> ALL;

		/// <summary>
		/// Rounds to whole metres: 3.6 is shown as "4 m".
		/// </summary>
		public static readonly ScoreEntryType TREE_GROWTH_LEVEL					= new ScoreEntryType(
            "TREE_GROWTH_LEVEL", 
            LocalizationKey.STAT_TREE_GROWTH_LEVEL,
            formatting:			"{0} m",
            toString:			(x) => { return ((float)x).ToString("0"); },
            selector:			null);

		/// <summary>
		/// Keeps the higher of the old and new score, compared as floats. Old 40 and new 35 keeps
		/// 40; on a tie the new value is kept.
		/// </summary>
		public static readonly ScoreEntryType BEEHOUSE_SCORE 					= new ScoreEntryType(
			"BEEHOUSE_SCORE", 
			LocalizationKey.STAT_BEEHOUSE_SCORE,
			formatting:			"{0} %",
			toString:			null,
			selector:			(x,y)=> { return Convert.ToSingle(x) > Convert.ToSingle(y) ? x : y; });


		/// <summary>
		/// Types without formatting or a selector display value.ToString() and always take the
		/// newest value.
		/// </summary>
		public static readonly ScoreEntryType WRONG_ANSWER_COUNT 				= new ScoreEntryType("WRONG_ANSWER_COUNT", LocalizationKey.STAT_WRONG_ANSWER_COUNT);

		public static readonly ScoreEntryType PLAYTIME_SECONDS					= new ScoreEntryType("PLAYTIME_SECONDS", LocalizationKey.STAT_PLAYTIME_SECONDS);

		public static readonly ScoreEntryType MINIGAME_TABLE_OBJECT_INTERACTION_COUNT = new ScoreEntryType("MINIGAME_TABLE_OBJECT_INTERACTION_COUNT", LocalizationKey.STAT_MINIGAME_TABLE_OBJECT_INTERACTION_COUNT);

		public static readonly ScoreEntryType DISTANCE_WALKED_KM 				= new ScoreEntryType(
			"DISTANCE_WALKED_KM", 
			LocalizationKey.STAT_DISTANCE_WALKED_KM,
			formatting:			"{0} km",
			toString:			(x)=> { return ((double)x).ToString("0.0"); },
			selector:			null);

		public static bool TryParse (string identifier, out ScoreEntryType value)
		{
			value = null;

			// Returns false with a null value when no instance has been registered yet or the
			// identifier is unknown.
			if (ALL == null) {
				return false;
			}

			if(!ALL.TryGetValue(identifier, out value)) {
				return false;
			}

			return true;
		}

		private static void Add (ScoreEntryType entryType)
		{
			if (ALL == null) {
				ALL = new Dictionary<string, ScoreEntryType>();
			}

			// Dictionary.Add throws if two instances share an identifier.
			ALL.Add(entryType.uid, entryType);
		}

		public string Uid { get { return this.uid; } }

		public string Name { get { return this.nameKey.GetTranslation(); } }

		/// <summary>
		/// Without formatting, the raw ToString is returned. Otherwise argument {0} is the value,
		/// passed through toString if given, and the translations of formattingKeys follow as {1},
		/// {2} and so on. For example, BEEHOUSE_SCORE with 75 gives "75 %".
		/// </summary>
		public string Parse (object value)
		{
			if (string.IsNullOrEmpty (this.formatting)) {
				return value.ToString ();
			}

			var formatParameters = new List<string> ();

			if (this.toString != null) {
				formatParameters.Add (this.toString (value));
			} else {
				formatParameters.Add (value.ToString ());
			}

			formatParameters.AddRange (this.formattingKeys.Select ((x) => { return x.GetTranslation (); }));

			return string.Format (this.formatting, formatParameters.ToArray ());
		}

		public object UpdateScore (object oldScore, object newScore)
		{
			if (this.selector == null) {
				return newScore;
			}

			return this.selector (oldScore, newScore);
		}

		/// <summary>
		/// Private, so the set of types is fixed to the static fields. A call without
		/// formattingKeys gets an empty array.
		/// </summary>
		private ScoreEntryType ( string 																uid,
                                LocalizationKey 													  nameKey,
                                string 																formatting = null,
                                Func<object, string> 											      toString = null,
                                Func<object, object, object>                                          selector = null,
                                params LocalizationKey[]                                              formattingKeys
                            )
		{
			this.uid 					= uid;
			this.nameKey 				= nameKey;
			this.toString 				= toString;
			this.selector               = selector;
			this.formatting 			= formatting;
			this.formattingKeys 		= formattingKeys;

			Add (this);
		}

		private readonly string 									uid;
		private readonly LocalizationKey 							nameKey;
		private readonly Func<object,string> 						  	toString;
		private readonly Func<object, object, object>               selector;
		private readonly LocalizationKey[]							formattingKeys;
		private readonly string 									formatting;

	}
}
