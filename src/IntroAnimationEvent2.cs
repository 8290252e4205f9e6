/*
 * Relays two public calls to the assigned farm manager, one for its first dialog and one for its
 * second.
 */
using UnityEngine;

public class IntroAnimationEvent2 : MonoBehaviour
{
    public FarmManager myFarmManager;

    public void _startDialog()
    {
        myFarmManager.startFirstDialog();
    }

    public void _startSecondDialog()
    {
        myFarmManager.startSecondDialog();
    }
}
