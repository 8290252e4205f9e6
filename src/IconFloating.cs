using UnityEngine;

public class IconFloating : MonoBehaviour {

	public RectTransform canvasRectT;
	public RectTransform iconRect;
	public Transform building3D;

	 
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector2 screenPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, building3D.position);
		
		// Subtracting half the canvas size turns a bottom-left screen point into a position
		// relative to the canvas centre. This holds for a centre-anchored icon on a canvas scaled
		// 1:1 with screen pixels.
		iconRect.anchoredPosition = screenPosition - (canvasRectT.sizeDelta / 2f);
		
	}
}
