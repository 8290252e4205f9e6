/*
 * Holds one dialog's camera pose, speaker list and ordered lines, and steps through the lines with
 * a cursor. ReadNextText returns the next line and records its speaker, HasFinishedReading reports
 * when the cursor has passed the end, and ResetDialog rewinds it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ALVORIA {
    public class Dialogitem 
    {
        public Vector3 Camera { get; set; }
        public Vector3 Rotation { get; set; }
        public string Key { get; set; }

        public List<string> Characters = new List<string>();

        private bool _wasRead = false;
        private string _currentSpeaker = string.Empty;
        private int CurrentTextIndex = 0;

        public List<Dialogitemtext> Texts = new List<Dialogitemtext>();

        public void AddText(string speaker, string text) {
            Texts.Add(new Dialogitemtext(speaker, text));
        }

        public void AddCharacter(string key) {
            Characters.Add(key);
        }

        public string ReadNextText() {
            // Past the end, or on an empty list, this returns an empty string and marks the dialog
            // as read.
            if (Texts.ElementAtOrDefault(CurrentTextIndex) == null) {
                _wasRead = true;

                return string.Empty;
            }

            string text = Texts[CurrentTextIndex].Text;
            _currentSpeaker = Texts[CurrentTextIndex].Speaker;

            CurrentTextIndex++;

            // With two lines, the second call returns line two, leaves the index at 2 and already
            // reports finished.
            if (CurrentTextIndex >= Texts.Count) {
                _wasRead = true;
            }

            return text;
        }

        public bool HasFinishedReading() {
            return _wasRead;
        }

        public string GetSpeaker() {
            return _currentSpeaker;
        }

        public void ResetDialog() {
            _wasRead = false;
            CurrentTextIndex = 0;
        }
    }
}
