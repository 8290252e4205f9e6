using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace ALVORIA {
	/// <summary>
	/// The strings of one language, read from a file laid out as
	/// &lt;languages&gt;&lt;English&gt;&lt;string name="key"&gt;text&lt;/string&gt;&lt;/English&gt;&lt;/languages&gt;.
	/// </summary>
	public class Lang : Singleton<Lang> {
		private Dictionary<string, string> Strings = new Dictionary<string, string>();

		/// <summary>
		/// Replaces the strings with those of the language's element in the file at path.
		/// </summary>
		public void SetLanguage(string path, string language) {
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched.
			doc.XmlResolver = null;
			doc.Load(path);

			Strings.Clear();
			XmlElement languageNode = doc.DocumentElement[language];
			if (languageNode == null) {
				Debug.LogError("Language missing: " + language);
				return;
			}

			foreach (XmlNode node in languageNode.SelectNodes("string")) {
				Strings[node.Attributes["name"].Value] = node.InnerText;
			}
		}

		/// <summary>
		/// An unknown key logs an error and gives an empty string.
		/// </summary>
		public string GetString(string key) {
			string text;
			if (Strings.TryGetValue(key, out text)) {
				return text;
			}

			Debug.LogError("String missing: " + key);
			return string.Empty;
		}
	}
}
