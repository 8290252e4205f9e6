/*
 * Booster shop panel for three booster kinds (0 tornado, 1 glove, 2 firework), each sold in packs
 * of 1, 5 or 10. showBuyBoostersPanel must run first: it stores the chosen kind, caches the
 * booster buttons in the scene, shows that kind's three icons and its description, and fills in
 * the prices. clickOnBuyBooster then uses the stored kind. It either charges crystals, grants
 * boosters and refreshes the cached buttons, or it shows the shortfall on the price label. Booster
 * counts are capped at 99 after every purchase attempt.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameShopmanager : MonoBehaviour {
	
	public GameObject panelBoosters;
	public GameObject[] boostersIcons; //leyenda: 0,1,2 tornado - 3,4, 5 glove - 6,7,8 firework
	public GameObject[] boosterDescription;
	public Text[] boosterPrice;
	private int boosterSelected; // 0 tornado, 1 glove, 2 firework
	public GameObject[] buttonBooster;
	public Text textCrystalsInBoosterPanel;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void showBuyBoostersPanel(int boosterId) {
		
		// Cached here so clickOnBuyBooster can refresh these buttons after a purchase; entries may
		// be null by then, which the refresh loop checks for.
		buttonBooster = GameObject.FindGameObjectsWithTag("BoosterButton");
		
		boosterSelected = boosterId;
		
		// hide all colums of boosters and descriptions
		for (int i = 0; i < 9; i++) {
			boostersIcons [i].SetActive (false);
		}
		for (int i = 0; i < 3; i++) {
			boosterDescription [i].SetActive (false);
		}
		// and show the one that we have clicked
		if (boosterSelected == 0) {
			boostersIcons [0].SetActive (true);
			boostersIcons [1].SetActive (true);
			boostersIcons [2].SetActive (true);
			boosterDescription [0].SetActive (true);
		}
		if (boosterSelected == 1) {
			boostersIcons [3].SetActive (true);
			boostersIcons [4].SetActive (true);
			boostersIcons [5].SetActive (true);
			boosterDescription [1].SetActive (true);
		}
		if (boosterSelected == 2) {
			boostersIcons [6].SetActive (true);
			boostersIcons [7].SetActive (true);
			boostersIcons [8].SetActive (true);
			boosterDescription [2].SetActive (true);
		}
		
		
		updateBoosterPanel ();
		
		panelBoosters.SetActive (true);
	}
	
	public void hideBuyBoosterPanel() {
		panelBoosters.SetActive (false);
	}
	
	public void updateBoosterPanel() {
		// Price labels are indexed by pack: slot 0 for 1 booster, 1 for 5, 2 for 10; these texts
		// must match the amounts charged in clickOnBuyBooster.
		if(boosterSelected == 0){
			boosterPrice [0].text = "5";
			boosterPrice [1].text = "22";
			boosterPrice [2].text = "40";

		}
		if(boosterSelected == 1){
			boosterPrice [0].text = "8";
			boosterPrice [1].text = "36";
			boosterPrice [2].text = "64";
		}
		if(boosterSelected == 2){
			boosterPrice [0].text = "10";
			boosterPrice [1].text = "45";
			boosterPrice [2].text = "80";
		}
		
		textCrystalsInBoosterPanel.text = PlayerProfile.control.playerdata.crystals.ToString();
	}
	
	public void clickOnBuyBooster(int quantity) { //quantity0 1, quantity1 5, quantity2 10
		// These defaults stay unless a branch below matches the selected kind with a quantity of
		// 1, 5 or 10; counter is the price label slot for that pack.
		int priceToPay=0;
		ItemID booster = ItemID.coin;
		int counter = 0;
		
		// 0 tornado, 1 glove, 2 firework
		if(boosterSelected == 0 && quantity == 1){
			priceToPay = 5;
			booster=ItemID.tornado;
			counter = 0;
		}
		if(boosterSelected == 0 && quantity == 5){
			priceToPay = 22;
			booster=ItemID.tornado;
			counter = 1;
		}
		if(boosterSelected == 0 && quantity == 10){
			priceToPay = 40;
			booster=ItemID.tornado;
			counter = 2;
		}
		
		if(boosterSelected == 1 && quantity == 1){
			priceToPay = 8;
			booster=ItemID.glove;
			counter = 0;
		}
		if(boosterSelected == 1 && quantity == 5){
			priceToPay = 36;
			booster=ItemID.glove;
			counter = 1;
		}
		if(boosterSelected == 1 && quantity == 10){
			priceToPay = 64;
			booster=ItemID.glove;
			counter = 2;
		}
		
		if(boosterSelected == 2 && quantity == 1){
			priceToPay = 10;
			booster=ItemID.firework;
			counter = 0;
		}
		if(boosterSelected == 2 && quantity == 5){
			priceToPay = 45;
			booster=ItemID.firework;
			counter = 1;
		}
		if(boosterSelected == 2 && quantity == 10){
			priceToPay = 80;
			booster=ItemID.firework;
			counter = 2;
		}
		
		// Example: a pack of 5 gloves costs 36; with 40 crystals the player gets 5 gloves and
		// keeps 4, with 30 the label reads "Need 6".
		if (PlayerProfile.control.playerdata.crystals>=priceToPay) {
			
			PlayerProfile.control.playerdata.IncreaseBoosterBy(booster,quantity);
			PlayerProfile.control.playerdata.crystals -= priceToPay;
			
			panelBoosters.SetActive (false);
			
			// refresh games boosters:
			for (int i = 0; i < buttonBooster.Length; i++) {
				if (buttonBooster [i] != null) {
					buttonBooster [i].GetComponent<BoosterButton> ().Refresh ();
				}
			}
			
		} else {
			int priceMissed = priceToPay - PlayerProfile.control.playerdata.crystals;
			boosterPrice [counter].text = "Need " + priceMissed;
		}
		
		// SINK STOP MAX BOOSTER
		
		if (PlayerProfile.control.playerdata.GetBoosterCount(ItemID.tornado)>99) {
			// Runs after every click, bought or not, clamping each of the three kinds to at most
			// 99; e.g. 95 tornados plus a pack of 10 ends at 99.
			PlayerProfile.control.playerdata.SetBoosterCount(ItemID.tornado,99);
		}
		if (PlayerProfile.control.playerdata.GetBoosterCount(ItemID.glove)>99) {
			PlayerProfile.control.playerdata.SetBoosterCount(ItemID.glove,99);
		}
		if (PlayerProfile.control.playerdata.GetBoosterCount(ItemID.firework)>99) {
			PlayerProfile.control.playerdata.SetBoosterCount(ItemID.firework,99);
		}
		
	}
	
	
	
	
}
