using UnityEngine;
using UnityEngine.UI;

public class ButtonLevel : MonoBehaviour {

	public LevelStarter mylevelStarter;
	
	// Use this for initialization
	void Start () {
		mylevelStarter = GameObject.FindWithTag("LevelStarter").GetComponent<LevelStarter>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void clickme(){
		// The level number comes back from the label written by PanelSelectLevel; a non-numeric
		// label makes int.Parse throw.
		int lvl = int.Parse (transform.Find ("Text Level").GetComponent<Text> ().text);
		
		// Clicks on locked levels are ignored.
		if (PlayerProfile.control.playerdata.maxLevelAvailable >= lvl) {
			mylevelStarter.StartLevel (lvl);
		}
	}
	
	
}
