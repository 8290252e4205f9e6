/*
 * Reveals and animates the score bar stars matching each star type raised by ScoreBar.onStarGet.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarShower : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ScoreBar.onStarGet+=OnStarGet;
	}

	void OnDestroy () {
		// Unsubscribing is needed because the static event would otherwise keep calling this
		// destroyed object.
		ScoreBar.onStarGet-=OnStarGet;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnStarGet(StarType star){
		// Searches all active ScoreBarStar objects on each event; the Image is looked up here and
		// cached on the star before being enabled.
		Object[] list = Object.FindObjectsOfType(typeof(ScoreBarStar));
		for (int i = 0; i < list.Length; i++){
			ScoreBarStar star_info = (ScoreBarStar)list [i];
			if (star_info.starType != star) {
				continue;
			}

			star_info.image = star_info.GetComponent<Image> ();
			star_info.image.enabled = true;
			star_info.anim.Play (star_info.anim.clip.name);
		}
	}
}
