// Stand-in for I2 Localization's LocalizationManager: terms and languages from Resources/I2Languages.csv (Key,English (en),German (de),...).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Loads its languages and terms once, on first use, from a CSV text asset named I2Languages in
	/// Resources, unlike I2 Localization, which reads them from its LanguageSource assets.
	/// </summary>
	public static class LocalizationManager
	{
		static List<string> languages, codes;
		static Dictionary<string, string[]> terms;
		static int current;

		public static string CurrentLanguage {
			get { Load (); return current < languages.Count ? languages [current] : null; }
			set { Load (); int i = languages.IndexOf (value); if (i >= 0) current = i; }
		}

		public static string CurrentLanguageCode {
			get { Load (); return current < codes.Count ? codes [current] : null; }
		}

		public static List<string> GetAllLanguages ()
		{
			Load ();
			return new List<string> (languages);
		}

		public static string GetLanguageCode (string language)
		{
			Load ();
			int i = languages.IndexOf (language);
			return i < 0 ? "" : codes [i];
		}

		public static string GetLanguageFromCode (string code)
		{
			Load ();
			int i = codes.IndexOf (code);
			return i < 0 ? null : languages [i];
		}

		public static bool HasLanguage (string language)
		{
			Load ();
			return languages.Contains (language);
		}

		// The text in the current language, or null for an unknown term.
		public static string GetTermTranslation (string term)
		{
			string text;
			return TryGetTermTranslation (term, out text) ? text : null;
		}

		public static bool HasTermTranslation (string term)
		{
			return !string.IsNullOrEmpty (GetTermTranslation (term));
		}

		// True when the term exists; its text may be empty.
		public static bool TryGetTermTranslation (string term, out string translation, bool fixForRTL = false)
		{
			// The fixForRTL argument is ignored in this stub, while I2 Localization fixes
			// right-to-left text when it is true.
			Load ();
			string[] row;
			translation = null;
			if (term == null || !terms.TryGetValue (term, out row)) return false;
			translation = current + 1 < row.Length ? row [current + 1] : "";
			return true;
		}

		// For the host: adds a term or replaces its texts, given in the languages' order.
		public static void SetTerm (string term, params string[] texts)
		{
			Load ();
			string[] row = new string [texts.Length + 1];
			row [0] = term;
			texts.CopyTo (row, 1);
			terms [term] = row;
		}

		static void Load ()
		{
			if (terms != null) return;
			languages = new List<string> ();
			codes = new List<string> ();
			terms = new Dictionary<string, string[]> ();
			var asset = Resources.Load<TextAsset> ("I2Languages");
			if (asset == null) return;
			var rows = ParseCsv (asset.text);
			for (int c = 1; rows.Count > 0 && c < rows [0].Length; c++) {
				string h = rows [0] [c];
				int p = h.LastIndexOf (" (");
				languages.Add (p < 0 ? h : h.Substring (0, p));
				codes.Add (p < 0 ? "" : h.Substring (p + 2).TrimEnd (')'));
			}
			for (int r = 1; r < rows.Count; r++) {
				if (rows [r] [0] != "") terms [rows [r] [0]] = rows [r];
			}
		}

		// Rows of fields; quoted fields may hold commas, line breaks and "" for a quote.
		static List<string[]> ParseCsv (string text)
		{
			var rows = new List<string[]> ();
			var row = new List<string> ();
			var field = new StringBuilder ();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++) {
				char c = text [i];
				if (quoted) {
					if (c != '"') field.Append (c);
					else if (i + 1 < text.Length && text [i + 1] == '"') field.Append (text [++i]);
					else quoted = false;
				} else if (c == '"') quoted = true;
				else if (c == ',') { row.Add (field.ToString ()); field.Clear (); }
				else if (c == '\n' || c == '\r') {
					if (c == '\r' && i + 1 < text.Length && text [i + 1] == '\n') i++;
					row.Add (field.ToString ()); field.Clear ();
					rows.Add (row.ToArray ()); row.Clear ();
				} else field.Append (c);
			}
			if (field.Length > 0 || row.Count > 0) {
				row.Add (field.ToString ());
				rows.Add (row.ToArray ());
			}
			return rows;
		}
	}
}
