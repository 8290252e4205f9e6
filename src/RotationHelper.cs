using DG.Tweening;
using UnityEngine;

/// <summary>
/// Rotates a model to allow SWS work with a 2D Canvas UI panel as parent
/// </summary>
public class RotationHelper : MonoBehaviour 
{
	public float duration; //rotation duration
	public int rotation; //rotation angle

	private void Start () 
	{
		// Adds the rotation angle on the local X axis over each duration. SetLoops(-1) repeats it
		// without end, and Linear keeps the speed even across loop boundaries.
		transform.DORotate (new Vector3 (rotation, 0, 0), duration, RotateMode.LocalAxisAdd).SetEase (Ease.Linear).SetLoops(-1);
	}
}
