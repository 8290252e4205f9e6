/*
 * Sets the sibling Text to the current translation of TranslationKey, on Start and whenever Retext
 * is called again.
 */
using UnityEngine;
using UnityEngine.UI;
using ALVORIA;

public class UILocalization : MonoBehaviour
{
	public string TranslationKey;

	void Start () 
	{
		Retext();
	}

	public void Retext()
	{
		GetComponent<Text>().text = Lang.Instance.GetString(TranslationKey);	
	}
}
