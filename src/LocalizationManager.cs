/*
 * Loads the language file for DefaultLanguage on enable. changeLanguage switches to another file
 * and re-texts every UILocalization found in the scene.
 */
using UnityEngine;
using ALVORIA;

public class LocalizationManager : MonoBehaviour
{
	[SerializeField] private string DefaultLanguage = "English";

	public void OnEnable() {
		Lang.Instance.SetLanguage(GetXMLPath(), DefaultLanguage);
		Debug.Log(DefaultLanguage);
	}

	/// <summary>
	/// The path is built from DefaultLanguage, so it has to be set before SetLanguage is called.
	/// </summary>
	public void changeLanguage(string newLanguage) {
		DefaultLanguage = newLanguage;
		Lang.Instance.SetLanguage(GetXMLPath(), DefaultLanguage);

		UILocalization[] myElements = FindObjectsOfType(typeof(UILocalization)) as UILocalization[];

		foreach (UILocalization oneLocalization in myElements) {
			oneLocalization.Retext();
		}
	}

	private string GetXMLPath() {
		if (Application.isEditor) {
			// For example "English" gives lang.english.xml inside the localization folder under
			// Assets.
			return System.IO.Path.Combine(System.IO.Path.Combine("Assets", Defines.dataLocalizationFolder), "lang." + DefaultLanguage.ToLower() + ".xml");
		}

		return System.IO.Path.Combine(System.IO.Path.Combine("Farm Life_Data", Defines.dataLocalizationFolder), "lang." + DefaultLanguage.ToLower() + ".xml");
	}
}	
