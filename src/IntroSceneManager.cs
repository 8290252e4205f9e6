/*
 * Runs the intro scene as a timed sequence. startFirstDialog rings the phone for six seconds, then
 * picks up and opens the first dialog one second later. Each dialog close calls checkDialogState,
 * which opens the second dialog after two seconds, and after that starts the car, fades in at
 * three seconds and loads the Town scene at six. Music is paused and resumed with application
 * focus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using ALVORIA;
using DG.Tweening;

public class IntroSceneManager : MonoBehaviour
{
    [SerializeField]
    private DialogManager dialogManager;

    [SerializeField]
    private SoundsManager soundManager;

    public GameObject carOld;

    public GameObject carNew;

    public GameObject fadeIn;

    /// <summary>
    /// Starts at 1 and becomes 2 after the first dialog closes, which selects startCar on the next
    /// close.
    /// </summary>
    private int dialogState;

    private bool isFocused;

    // Start is called before the first frame update
    void Start()
    {
        dialogState = 1;
        soundManager.playMusic(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isFocused)
        {
            // isFocused starts false, so the first focused frame also calls unpauseMusic.
            if (!isFocused)
            {
                isFocused = true;
                soundManager.unpauseMusic();
            }
        }
        else
        {
            if (isFocused)
            {
                isFocused = false;
                soundManager.pauseMusic();
            }
        }
    }

    public void checkDialogState()
    {
        if(dialogState == 1)
        {
            ++dialogState;
            // Starts the coroutine by name with an argument, so the string must match the method
            // name exactly.
            StartCoroutine("startSecondDialog", 2);
        }
        else if (dialogState == 2)
        {
            startCar();
        }
    }

    private IEnumerator pickUpPhone()
    {
        soundManager.playFX_PhonePickup();
        yield return new WaitForSeconds(1);

        dialogManager.ShowDialog("dialog_intro1");
    }


    private IEnumerator ringPhone()
    {

        soundManager.playFX_PhoneRing();
        yield return new WaitForSeconds(6);

        StartCoroutine("pickUpPhone");
    }

    public void startFirstDialog()
    {
        StartCoroutine("ringPhone");
    }


    private IEnumerator startSecondDialog(float time)
    {
        yield return new WaitForSeconds(time);

        dialogManager.ShowDialog("dialog_intro2");
    }

    public void startCar()
    {
        carOld.SetActive(false);
        carNew.SetActive(true);

        // Both coroutines start together, so the scene loads three seconds after the fade appears.
        StartCoroutine("startFadeIn", 3);
        StartCoroutine("loadNextScene", 6);
    }

    private IEnumerator startFadeIn(float time)
    {
        yield return new WaitForSeconds(time);

        fadeIn.SetActive(true);
    }

    private IEnumerator loadNextScene(float time)
    {
        yield return new WaitForSeconds(time);

        SceneManager.LoadScene("Town");
    }
}
