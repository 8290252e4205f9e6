/*
 * Passes a _startDialog call on to the assigned intro scene manager's startFirstDialog.
 */
using UnityEngine;

public class IntroAnimationEvent1 : MonoBehaviour
{
    public IntroSceneManager mySceneManager;

    public void _startDialog()
    {
        mySceneManager.startFirstDialog();
    }
}
