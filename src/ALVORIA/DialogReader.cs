/*
 * Parses every Dialog element of an XML file into Dialogitem objects and collects them in one
 * dictionary keyed by dialog key. ReadFromFile loads the document and hands each element to
 * PrepareOneDialog, which resolves each line's text through Lang and fills the shared dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

namespace ALVORIA {
	public class DialogReader : Singleton<DialogReader> {
		/// <summary>
		/// The dictionary lives on the singleton, so a second ReadFromFile call adds to and returns
		/// this same instance.
		/// </summary>
		private Dictionary<string, Dialogitem> GameDialogs = new Dictionary<string, Dialogitem>();

		public Dictionary<string, Dialogitem> ReadFromFile(string dialog_file) { 
			XmlDocument doc = new XmlDocument();
			// With no resolver, DTD or external entity references in the file are not fetched.
			doc.XmlResolver = null;
			doc.Load(dialog_file);
			XmlNodeList Nodelist = doc.SelectNodes("//Dialog");

			if (Nodelist.Count == 0) {
				Debug.LogError("Dialogs elements missing");
			}
			else {
				foreach (XmlNode Node in Nodelist) {
					PrepareOneDialog(Node);
				}
			}

			return GameDialogs;
		}

		private void PrepareOneDialog(XmlNode oneDialog) {
			var NewDialogItem = new Dialogitem {
				Key = oneDialog.Attributes["key"].Value,
				Rotation = Utilities.Instance.TransformStringToVector(oneDialog.Attributes["rotation"].Value),
				Camera = Utilities.Instance.TransformStringToVector(oneDialog.Attributes["camera"].Value)
			};

			XmlNodeList Nodelist = oneDialog.ChildNodes;

			foreach (XmlNode node in Nodelist) {
				NewDialogItem.AddText(
					node.Attributes["speaker"].Value,
					Lang.Instance.GetString(node.Attributes["key"].Value)
				);

                NewDialogItem.AddCharacter(node.Attributes["speaker"].Value);
            }

			// On a duplicate key the first dialog read is kept and later ones are dropped.
			if (!GameDialogs.ContainsKey(oneDialog.Attributes["key"].Value)) {
				GameDialogs.Add(oneDialog.Attributes["key"].Value, NewDialogItem);
			}
		}
	}
}
