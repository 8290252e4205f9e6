/*
 * Inspector-set data for one dialog character; DialogManager toggles its Portrait.
 */
using UnityEngine;

public class DialogNPC : MonoBehaviour
{
    public string Key;
    public GameObject WholeGO;
    public GameObject Portrait;
    public string Name;
}
