/*
 * Holds one language's translated strings keyed by lookup key, with its name stored upper-cased
 * and trimmed. Missing keys yield an empty string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Localization
{
    public class Language
    {
        public string name;
        public Dictionary<string,string> keyValuePair = new Dictionary<string, string> ();

        public Language (string languageName)
        {
            name = languageName.ToUpper ().Trim ();
        }

        public string ValueOfKey (string key)
        {
            if (keyValuePair.ContainsKey (key)) {
                return keyValuePair [key];
            }
            return string.Empty;
        }

        public void SetKeyValue (string key, string value)
        {
            // Dictionary.Add throws on a duplicate key, so each key can be set only once per
            // language.
            keyValuePair.Add (key, value);
        }
    }
}
