/*
 * Starts a level and feeds end-of-level results into the player's profile. StartLevel records the
 * level number and resets the break tallies through AddListeners, shows the loading screen and
 * loads the Game scene asynchronously. The listeners are hooked up once: one counts each destroyed
 * slot item into LevelBreaksInfo, and the other, when a level ends, has SaveEndLevel turn the
 * level's score, stars and tallies into saved progress and trophy increments. AddListeners needs
 * PlayerProfile.control to exist already.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelStarter : MonoBehaviour
{
	public GameObject loadingScreen;
	// The kit's events are static and outlive the scene, so the listeners are added only once.
	private static bool listenersAdded;

	public void StartLevel(int levelToStart)
	{
		// Runs before the scene load, so the level number and cleared tallies are in place when
		// the Game scene starts.
		AddListeners (levelToStart);
		loadingScreen.SetActive(true);
		StartCoroutine(LoadYourAsyncScene());
	}

	public static void AddListeners(int levelToStart){
		PlayerProfile.control.currentLevel = levelToStart;
		Debug.Log("pornim nivelul " + PlayerProfile.control.currentLevel);
		// The reset happens on every call, before the early return, so each level's counts start
		// from zero even when the listeners are already attached.
		LevelBreaksInfo.Reset();
		if (listenersAdded) return;
		listenersAdded = true;
		Project.onLevelEnd.AddListener(() => {
			LevelStarter.SaveEndLevel("nivel terminat");
		});

		Project.onSlotContentDestroyed.AddListener(OnContentDestroyed);
	}
		

	IEnumerator LoadYourAsyncScene()
	{
		// The Application loads the Scene in the background as the current Scene runs.
		// This is particularly good for creating loading screens.

		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync ("Game");

		// Wait until the asynchronous scene fully loads
		while (!asyncLoad.isDone)
		{
			yield return null;
		}
	}

	public static void OnHitSolution(HitContext arg0){
	}

	public static void OnContentDestroyed(ISlotContent content){
		// Only the first matching branch counts; types matched by no branch add nothing, but the
		// log line still prints.
		if (content is SimpleChip) {
			LevelBreaksInfo.Add(content.colored.color.ToString());
		}
		else if (content is Sandwich && content.layered.layer==0) {
			LevelBreaksInfo.Add("Sandwich");
		}
		else if (content is Glass) {
			LevelBreaksInfo.Add("Glass");
		}
		else if (content is CrossBomb || content is SimpleBomb || content is ColoredNodeBomb) {
			LevelBreaksInfo.Add("Bomb");
		}
		else if (content is NodeBomb) {
			LevelBreaksInfo.Add("Cake");
		}
		else if (content is RocketChip) {
			LevelBreaksInfo.Add("Jam");
		}
		else if (content is LavaChip) {
			LevelBreaksInfo.Add("Lava");
		}
		else if (content is Ice) {
			LevelBreaksInfo.Add("Ice");
		}
		Debug.Log (LevelBreaksInfo.Debug());
	
	}
		
	public static void SaveEndLevel(string what=""){
		Debug.Log ("avem action -> " + what);
		Debug.Log ("scor curent: " + CurrentUser.main.GetScore(PlayerProfile.control.currentLevel));
		Debug.Log ("stele " + ScoreStarFromMemory.HowManyStars (PlayerProfile.control.currentLevel));
		Debug.Log ("moves " + SessionInfo.current.GetMovesCount());

		// HighestLevel only grows: replaying level 3 after reaching 7 leaves it at 7.
		PlayerProfile.control.playerdata.HighestLevel = Mathf.Max(PlayerProfile.control.playerdata.HighestLevel, PlayerProfile.control.currentLevel);
		// AddLevelInfo replaces any earlier entry for the level, so the latest result is kept, not
		// the best.
		PlayerProfile.control.playerdata.AddLevelInfo (PlayerProfile.control.currentLevel, CurrentUser.main.GetScore(PlayerProfile.control.currentLevel), ScoreStarFromMemory.HowManyStars(PlayerProfile.control.currentLevel));

		PlayerProfile.control.playerdata.scoreMade = CurrentUser.main.GetScore(PlayerProfile.control.currentLevel);
		PlayerProfile.control.playerdata.resetLevel = 1;
		PlayerProfile.control.playerdata.levelJustPlayed = PlayerProfile.control.currentLevel;
		// Unlocks the next level only when this is the newest available one, below 100, with at
		// least one star. Example: finishing level 5 with max 5 and 2 stars raises max to 6 and
		// adds 1 to trophy 7; replaying level 4 changes nothing.
		if (PlayerProfile.control.currentLevel < 100 && PlayerProfile.control.currentLevel == PlayerProfile.control.playerdata.maxLevelAvailable && ScoreStarFromMemory.HowManyStars(PlayerProfile.control.currentLevel)>0)
			{
				PlayerProfile.control.playerdata.maxLevelAvailable = PlayerProfile.control.playerdata.maxLevelAvailable + 1;
				PlayerProfile.control.playerdata.trophy[7].addProgress(1);
		}
		// Score counts toward the total only for a level finished with at least one star.
		if (ScoreStarFromMemory.HowManyStars (PlayerProfile.control.currentLevel) > 0) {
			PlayerProfile.control.playerdata.totalScore = PlayerProfile.control.playerdata.totalScore + CurrentUser.main.GetScore(PlayerProfile.control.currentLevel);
		}

		// aici calculam si progresul in misiuni
		PlayerProfile.control.playerdata.trophy[0].addProgress(LevelBreaksInfo.GlassCleared());
		// Each trophy receives this level's tally for its item kind, which holds only this level
		// because the tallies were reset when it started.
		PlayerProfile.control.playerdata.trophy[1].addProgress(LevelBreaksInfo.BombsCleared());
		PlayerProfile.control.playerdata.trophy[4].addProgress(LevelBreaksInfo.FruitsCleared());
		PlayerProfile.control.playerdata.trophy[5].addProgress(LevelBreaksInfo.SandwichesCleared());
		PlayerProfile.control.playerdata.trophy[6].addProgress(LevelBreaksInfo.IceCleared());
		PlayerProfile.control.playerdata.trophy[3].addProgress(LevelBreaksInfo.TornadoUsed());
		PlayerProfile.control.playerdata.trophy[8].addProgress(LevelBreaksInfo.GloveUsed());
		PlayerProfile.control.playerdata.trophy[9].addProgress(LevelBreaksInfo.FireworkUsed());
	}

}
