/*
 * Holds a spline walker at its start and lets the player resume it with the up arrow whenever its
 * tween is not playing. While the walker is stopped, a box at the right edge shows infoText, which
 * ShowInformation can replace.
 */
using DG.Tweening;
using UnityEngine;

public class CameraInputDemo : MonoBehaviour 
{
	private SWS.splineMove myMove;
	public string infoText = "Welcome to this customized input example";

	private void Start ()
	{
		myMove = gameObject.GetComponent<SWS.splineMove> ();
		myMove.StartMove ();
		myMove.Pause (0);

	}

	private void Update ()
	{
		// No input is read while the tween is missing or running, so the key acts only on a paused
		// tween.
		if (myMove.tween == null || myMove.tween.IsPlaying ()) {return;}
        
		//resume tween after next point
		if (Input.GetKeyDown (KeyCode.UpArrow)) 
		{
			myMove.Resume ();
		}

	}

	private void OnGUI()
	{
		if (myMove.tween != null && myMove.tween.IsPlaying ()) {return;}

		GUI.Box (new Rect (Screen.width-150, Screen.height/2, 150, 100), string.Empty);
	
		Rect position = new Rect (Screen.width - 130, Screen.height / 2 + 10, 110, 90);
		GUI.Label (position, infoText);	
	}



	public void ShowInformation(string text)
	{
		this.infoText = text;
	}
}
