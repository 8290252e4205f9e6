using UnityEngine;

public class HideMoves : MonoBehaviour {

    public GameObject numberOfMoves;
	
	// Use this for initialization
	void Start () {

        // Read only once at Start, so a later mode change shows only after the scene reloads.
        if(PlayerProfile.control.playerdata.relaxedmode == 1){
        numberOfMoves.SetActive(false);
        } else {
            numberOfMoves.SetActive(true);
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
