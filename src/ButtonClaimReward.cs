/*
 * Claim button on one trophy row: it adds that trophy's pending rewards to the player's crystals,
 * zeroes them, hides itself, and refreshes the trophy page, the farm texts and the reward sound.
 */
using UnityEngine;

public class ButtonClaimReward : MonoBehaviour {

    public int trophyId;
    public PanelTrophies objectPanel;
    public FarmManager objectFarmManager;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void collectReward() {
        PlayerProfile.control.playerdata.crystals = PlayerProfile.control.playerdata.crystals + 
            PlayerProfile.control.playerdata.trophy[trophyId].totalRewards;
        // Zeroing the pending amount stops the same reward from being claimed twice.
        PlayerProfile.control.playerdata.trophy[trophyId].totalRewards = 0;
        transform.gameObject.SetActive(false);
        objectPanel.populatePage();
        objectFarmManager.updateFarmTexts();
        objectFarmManager.playUIRewardSound();
    }
}
