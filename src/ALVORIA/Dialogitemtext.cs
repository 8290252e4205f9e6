namespace ALVORIA {
	/// <summary>
	/// One line of a dialog: who says it and what is said.
	/// </summary>
	public class Dialogitemtext {
		public string Speaker { get; set; }
		public string Text { get; set; }

		public Dialogitemtext(string speaker, string text) {
			Speaker = speaker;
			Text = text;
		}
	}
}
