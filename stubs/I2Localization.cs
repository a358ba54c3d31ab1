// Stand-in for I2 Localization: ScriptLocalization.Get reads term texts from the small term table
// I2Languages.tsv (lines "term<TAB>text") that ships beside the main code.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        static Dictionary<string, string> terms;

        /// <summary>The term's text, or the term itself when the table or the term is missing.</summary>
        public static string Get(string term)
        {
            if (term == null)
            {
                return null;
            }
            if (terms == null)
            {
                terms = Load(Path.Combine(AppContext.BaseDirectory, "I2Languages.tsv"));
            }
            string text;
            if (terms.TryGetValue(term, out text))
            {
                return text;
            }
            return term;
        }

        static Dictionary<string, string> Load(string path)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            if (!File.Exists(path))
            {
                return table;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab <= 0)
                {
                    continue;
                }
                table[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r');
            }
            return table;
        }
    }
}
