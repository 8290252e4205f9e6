/*
 * Loads scenes by name: gotoScene uses sceneName, and gotoMain loads MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour {
	public string sceneName = "scene2";

	
	public void gotoScene () {
	    SceneManager.LoadScene(sceneName);
	}

	public void gotoMain(){
		SceneManager.LoadScene ("MainMenu");
	}
}
