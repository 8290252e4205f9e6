/*
 * Shows the publisher logo on start, then after destroyAfter seconds transitions it out and, after
 * another destroyAfter seconds, transitions out the developer logo. status records which logo is
 * current, and loadMainMenu loads sceneToSwitch when called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

using BeautifulTransitions.Scripts.Transitions;

public class SplashManager : MonoBehaviour
{

    public GameObject publisherLogo;
    public GameObject developerLogo;

    private int status;
    /// <summary>
    /// Seconds each logo stays; zero or less skips the timer, so no transition starts.
    /// </summary>
    public int destroyAfter = 4;
    public bool respondToClick = true;
    public string sceneToSwitch = string.Empty;


    // Start is called before the first frame update
    void Start()
    {
        status = 1;
        publisherLogo.SetActive(true);

        if (destroyAfter > 0)
        {
            StartCoroutine("StartCounter");
        }
    }

    IEnumerator StartCounter()
    {
        yield return new WaitForSeconds(destroyAfter);
        SplashScreenAction();
    }

    private void SplashScreenAction()
    {
        if (status == 1)
        {
            TransitionHelper.TransitionOut(publisherLogo);

            // Moving to 2 before restarting the timer makes the next tick handle the developer
            // logo.
            status = 2;
            StartCoroutine("StartCounter");
        }
        else if (status == 2)
        {
            // status stays 2 and no timer is restarted, so the sequence ends here.
            TransitionHelper.TransitionOut(developerLogo);
        }
    }


    public void loadMainMenu()
    {
        SceneManager.LoadScene(sceneToSwitch);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
