/*
 * Expands spintax: each {a|b|c} group is replaced by one option chosen at random with rnd, until
 * no groups remain. The pattern only matches groups without inner braces, so nested groups resolve
 * from the inside out.
 */
using System;
using System.Text.RegularExpressions;

namespace DialogueSystem {
    internal class SpintaxGen {
        public static string Spintax(System.Random rnd, string str) {
            // Matches a brace pair with no braces between them. "{a|{b|c}}" first becomes "{a|b}"
            // or "{a|c}", then a single letter. An empty "{}" becomes an empty string.
            string pattern = "{[^{}]*}";
            Match match = Regex.Match(str, pattern);
            while(match.Success) {
                string match_str;
                match_str = str.Substring(match.Index + 1, match.Length - 2);
                string[] strarr;
                strarr = match_str.Split('|');
                str = str.Substring(0, match.Index) + strarr[rnd.Next(strarr.Length)] + str.Substring(match.Index + match.Length);
                match = Regex.Match(str, pattern);
            }

            return str;
        }
    }
}
