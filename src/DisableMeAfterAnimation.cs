/*
 * Deactivates the game object it is attached to when disableMe is called.
 */
using UnityEngine;

public class DisableMeAfterAnimation : MonoBehaviour
{
    public void disableMe()
    {
        gameObject.SetActive(false);
    }
}
