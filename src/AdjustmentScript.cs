/*
 * Renames the shared player profile and adds ten to its highest level.
 */
using UnityEngine;

public class AdjustmentScript : MonoBehaviour
{
    public void UpLevel()
    {
        PlayerProfile.control.playerdata.Name = "Tester din adjust";
        PlayerProfile.control.playerdata.HighestLevel += 10;
    }
}
