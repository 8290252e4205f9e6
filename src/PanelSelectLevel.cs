/*
 * Level select grid that shows ten levels per page over ten pages. Start restores the page saved
 * in the player data, and nextPage/prevPage move within 1..10, save the page back and rebuild. A
 * rebuild destroys the old slots and creates one slot per level. Levels beyond maxLevelAvailable
 * get the disabled background, saved results light the stars, and the page counter is updated.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class levelButton{
	
	public GameObject buttonLevel;
	public GameObject textLevel;

}

public class PanelSelectLevel : MonoBehaviour {
	
	public GameObject levelSlot;
	public GameObject parentObject;
    public Text pageIndex;

	public levelButton[] mylevel;
	public int currentPage;
	
	private void Start()
	{
		currentPage = PlayerProfile.control.playerdata.selectLevelPage;
		populatePage ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	public void nextPage() {
		if (currentPage < 10) {
			currentPage++;
			PlayerProfile.control.playerdata.selectLevelPage = currentPage;
			populatePage ();
		}
	}
	
	public void prevPage() {
		if (currentPage > 1) {
			currentPage--;
			PlayerProfile.control.playerdata.selectLevelPage = currentPage;
			populatePage ();
		}
	}
	
	void populatePage()
	{
		
		int slotIndex = 0;

		// The array is replaced on each rebuild and always holds ten entries, matching the ten
		// levels per page.
		mylevel = new levelButton[10];

		// erase every child from the level grid
		Transform[] children = parentObject.GetComponentsInChildren<Transform>();
		foreach (Transform child in children)
		{
			// GetComponentsInChildren includes the parent's own transform, so it is skipped;
			// Destroy takes effect after the current frame's update, so old slots still exist
			// while new ones are added.
			if (child.gameObject != parentObject)
			{
				Destroy(child.gameObject);
			}
		}
		
		// my loop
		for (int i = currentPage*10-9; i <= currentPage*10; i++) {
			// Page p covers levels 10p-9 through 10p, e.g. page 3 gives 21..30, filling slots
			// 0..9.
			mylevel[slotIndex] = new levelButton();
			mylevel [slotIndex].buttonLevel = Instantiate (levelSlot, parentObject.transform);
			mylevel [slotIndex].buttonLevel.transform.Find ("Text Level").GetComponent<Text> ().text = i.ToString ();
			mylevel [slotIndex].textLevel = mylevel [slotIndex].buttonLevel.transform.Find ("Text Level").gameObject;
			
			if (PlayerProfile.control.playerdata.maxLevelAvailable < i) {
				mylevel [slotIndex].buttonLevel.transform.Find ("Background").gameObject.SetActive (false);
				mylevel [slotIndex].buttonLevel.transform.Find ("Background Disabled").gameObject.SetActive (true);
			} else {
				mylevel [slotIndex].buttonLevel.transform.Find ("Background").gameObject.SetActive (true);
				mylevel [slotIndex].buttonLevel.transform.Find ("Background Disabled").gameObject.SetActive (false);
			}

			if(PlayerProfile.control.playerdata.Levels.ContainsKey(i)){

				// Stars are only switched on, never off, so a slot keeps the prefab's own star
				// state when no result is saved or Stars is outside 1..3.
				if (PlayerProfile.control.playerdata.Levels[i].Stars == 1 ) {
					mylevel [slotIndex].buttonLevel.transform.Find ("Star1").gameObject.SetActive (true);
				}
				else if (PlayerProfile.control.playerdata.Levels[i].Stars == 2 ) {
					mylevel [slotIndex].buttonLevel.transform.Find ("Star1").gameObject.SetActive (true);
					mylevel [slotIndex].buttonLevel.transform.Find ("Star2").gameObject.SetActive (true);
				}
				else if (PlayerProfile.control.playerdata.Levels[i].Stars == 3 ) {
					mylevel [slotIndex].buttonLevel.transform.Find ("Star1").gameObject.SetActive (true);
					mylevel [slotIndex].buttonLevel.transform.Find ("Star2").gameObject.SetActive (true);
					mylevel [slotIndex].buttonLevel.transform.Find ("Star3").gameObject.SetActive (true);
				}
				
				
				Debug.Log("Stars level " + i + ": " + PlayerProfile.control.playerdata.Levels[i].Stars);



			}
			
			
			

			slotIndex++;
		}

        pageIndex.text = currentPage + " / 10";
	}
}
