/*
 * Serializable record of one building's display, camera, price, reward and upgrade data; prereqId
 * defaults to -1.
 */
using UnityEngine;

[System.Serializable]
public class Building
{	
	public string name;
	public Sprite icon;
	public Vector3 cameraPos;
	public int id;
	public string description;
	public int upgradesMax;
	public GameObject Object;
	public int price;
	public int reward;
	public int prereqId = -1;
}
