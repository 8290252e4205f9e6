/*
 * Trophy wall that shows four trophies per page over three pages. populatePage destroys the old
 * rows and builds one row per trophy index on the page, with name, current-level description and
 * progress slider. It wires each claim button with the trophy index, this panel and the farm
 * manager, so a claim can rebuild the page. Claim widgets show only when rewards are pending, and
 * medals follow the trophy level. The page is rebuilt on Start, on each enable and on every page
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class trophyGameObject{
	
	public GameObject wholeObject;
	public GameObject buttonClaim;
	public Text textName;
	public Text textDescription;
}

public class PanelTrophies : MonoBehaviour {

    public FarmManager myFarmManager;
	public GameObject trophySlot;
	public GameObject parentObject;
    public Text textPagination;
	
	public trophyGameObject[] myTrophy;
	public int currentPage = 1;
	
	public void populatePage()
	{
		int slotIndex = 0;
		
		// Sized for ten, though a page fills at most four slots.
		myTrophy = new trophyGameObject[10];

		// erase every child from the trophy wall
		Transform[] children = parentObject.GetComponentsInChildren<Transform>();
		foreach (Transform child in children)
		{
			// The parent itself is in the returned array and must survive; destroyed rows
			// disappear after the current frame.
			if (child.gameObject != parentObject)
			{
				Destroy(child.gameObject);
			}
		}
		
		// my loop
		for (int i = currentPage*4-4; i < currentPage*4; i++) {
			// Page p covers indexes 4p-4..4p-1, e.g. page 2 gives 4..7; the loop stops early at
			// trophySize, and the -4 check fires only when currentPage is 0.
			if (i >= PlayerData.trophySize || i == -4) {
				break;
			}

				myTrophy[slotIndex] = new trophyGameObject();
				myTrophy[slotIndex].wholeObject = Instantiate (trophySlot, parentObject.transform);
				myTrophy [slotIndex].wholeObject.transform.Find ("Name").GetComponent<Text> ().text = PlayerProfile.control.playerdata.trophy [i].Name;
				// Trophy level must be at least 1 here, since shortDesc is indexed by level-1.
				myTrophy [slotIndex].wholeObject.transform.Find ("Description").GetComponent<Text> ().text = PlayerProfile.control.playerdata.trophy [i].shortDesc [PlayerProfile.control.playerdata.trophy[i].level-1].ToString();
                myTrophy [slotIndex].wholeObject.transform.Find ("Slider").GetComponent<Slider> ().minValue = 0;
                myTrophy [slotIndex].wholeObject.transform.Find ("Slider").GetComponent<Slider> ().maxValue = PlayerProfile.control.playerdata.trophy [i].progressMax;
                myTrophy[slotIndex].wholeObject.transform.Find ("Slider").GetComponent<Slider>().value = PlayerProfile.control.playerdata.trophy[i].progress;
                // The claim button needs the trophy index plus, below, links back to this panel
                // and the farm manager, because collectReward rebuilds this page and updates the
                // farm texts.
                myTrophy [slotIndex].wholeObject.transform.Find ("Claim").gameObject.GetComponent<ButtonClaimReward>().trophyId = i;
                myTrophy [slotIndex].wholeObject.transform.Find ("Slider").gameObject.transform.Find ("Text").GetComponent<Text> ().text = PlayerProfile.control.playerdata.trophy [i].progress + "/" +
                                                            PlayerProfile.control.playerdata.trophy [i].progressMax;

                myTrophy [slotIndex].wholeObject.transform.Find ("Claim").gameObject.GetComponent<ButtonClaimReward>().objectPanel = gameObject.GetComponent<PanelTrophies>();
                myTrophy [slotIndex].wholeObject.transform.Find ("Claim").gameObject.GetComponent<ButtonClaimReward>().objectFarmManager = myFarmManager;


                // A pending reward, shown as e.g. "+25", turns the claim text, the diamond image
                // and the claim button on or off together.
                if (PlayerProfile.control.playerdata.trophy [i].totalRewards > 0) {
                    myTrophy [slotIndex].wholeObject.transform.Find ("Text Claim").GetComponent<Text> ().text = "+" + PlayerProfile.control.playerdata.trophy [i].totalRewards.ToString ();

                    myTrophy [slotIndex].wholeObject.transform.Find ("Text Claim").gameObject.SetActive (true);
                    myTrophy [slotIndex].wholeObject.transform.Find ("Image Diamond").gameObject.SetActive (true);
                    myTrophy [slotIndex].wholeObject.transform.Find ("Claim").gameObject.SetActive (true);
                } else {
                    myTrophy [slotIndex].wholeObject.transform.Find ("Text Claim").gameObject.SetActive (false);
                    myTrophy [slotIndex].wholeObject.transform.Find ("Image Diamond").gameObject.SetActive (false);
                    myTrophy [slotIndex].wholeObject.transform.Find ("Claim").gameObject.SetActive (false);
                }

                // Medals build up: level 2 shows bronze, level 3 adds silver, and a level-3 trophy
                // whose progress equals progressMax also shows gold; medals are only switched on
                // here.
                if (PlayerProfile.control.playerdata.trophy [i].level == 2){
                    myTrophy[slotIndex].wholeObject.transform.Find("Image Trophies").gameObject.transform.
                        Find("Bronze").gameObject.SetActive(true);
                }

                if (PlayerProfile.control.playerdata.trophy[i].level == 3)
                {
                    myTrophy[slotIndex].wholeObject.transform.Find("Image Trophies").gameObject.transform.
                        Find("Bronze").gameObject.SetActive(true);
                    myTrophy[slotIndex].wholeObject.transform.Find("Image Trophies").gameObject.transform.
                        Find("Silver").gameObject.SetActive(true);
                }
                if (PlayerProfile.control.playerdata.trophy[i].level == 3 && PlayerProfile.control.playerdata.trophy[i].progress == PlayerProfile.control.playerdata.trophy[i].progressMax)
                {
                    myTrophy[slotIndex].wholeObject.transform.Find("Image Trophies").gameObject.transform.
                        Find("Bronze").gameObject.SetActive(true);
                    myTrophy[slotIndex].wholeObject.transform.Find("Image Trophies").gameObject.transform.
                        Find("Silver").gameObject.SetActive(true);
                    myTrophy[slotIndex].wholeObject.transform.Find("Image Trophies").gameObject.transform.
                        Find("Gold").gameObject.SetActive(true);
                }


                slotIndex++;
		}

        // The page total here and the limit in nextPage are both fixed at three.
        textPagination.text = currentPage + " / 3";
	}
	
	// Use this for initialization
	void Start () {
		currentPage = 1;
		populatePage ();
	}

    /// <summary>
    /// OnEnable runs before Start on first activation, so the page is built twice then; later
    /// enables rebuild it so claims and progress stay current.
    /// </summary>
    private void OnEnable()
    {
        populatePage();
    }

    // Update is called once per frame
    void Update () {
		
	}
	
	public void nextPage() {
		if (currentPage < 3) {
			currentPage++;
			populatePage ();
		}
	}
	
	public void prevPage() {
		if (currentPage > 1) {
			currentPage--;
			populatePage ();
		}
	}
	
}
