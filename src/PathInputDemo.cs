/*
 * Lets the player scrub a paused spline tween back and forth with the left and right keys, storing
 * the position as tween time in progress. The animator's Speed follows the mover's speed only
 * while the character is actually moving.
 */
using DG.Tweening;
using UnityEngine;

public class PathInputDemo : MonoBehaviour 
{
	public float progress;
	private SWS.splineMove move;
	private Animator animator;

	public float speedMultiplier = 10;

	private void Start () 
	{
		animator = GetComponent<Animator> ();
		move = GetComponent<SWS.splineMove> ();
		move.StartMove ();
		move.Pause (0);
		progress = 0;
	}
	
	private void Update () 
	{
		float sMultiplier = speedMultiplier / 100;
		float duration = move.tween.Duration ();

		if (Input.GetKey("right"))
		{
			// With speedMultiplier 10 the step is deltaTime × 10 × 0.1, so holding the key moves
			// one second of tween time per real second.
			progress += Time.deltaTime * 10 * sMultiplier;
			//make sure progress stays within path duration
			progress = Mathf.Clamp (progress, 0, duration);
			//set tween's fullPosition
			move.tween.fullPosition = progress;
		}
		if (Input.GetKey("left"))
		{
			progress -= Time.deltaTime * 10 * sMultiplier; 
			progress = Mathf.Clamp (progress, 0, duration);
			move.tween.fullPosition = progress;
		}
		// At either end of the path the clamped progress stops changing, so Speed drops to 0 and
		// the walk animation halts.
		if ((Input.GetKey("right")||Input.GetKey("left")) && progress != 0 && progress != duration)
		{
			animator.SetFloat ("Speed", move.speed);
		}
		else 
		{
			animator.SetFloat ("Speed", 0);
		}
	}

	/// <summary>
	/// Rotate character -180 for left movement
	/// </summary>
	private void LateUpdate ()
	{
		if(Input.GetKey("left"))
		{
			Vector3 rot = transform.localEulerAngles;
			rot.y += 180;
			transform.localEulerAngles = rot;
		}
	}
}
