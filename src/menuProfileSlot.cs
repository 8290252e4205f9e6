/*
 * Serializable group of one profile slot's objects and labels, editable as one inspector entry.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class menuProfileSlot
{
    public GameObject profileSlot;
    public Text profileSlotName;
    public GameObject profileSlotButton;
    public Text profileSlotButtonText;
}
