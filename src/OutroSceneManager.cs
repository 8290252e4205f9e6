/*
 * Runs the outro scene: on start it begins the first music track and, after a one-second wait,
 * shows dialog_28 and hides the fade-in object. Update pauses and resumes music as application
 * focus is lost and regained, and backToMainMenu loads the MainMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OutroSceneManager : MonoBehaviour
{
    [SerializeField]
    private DialogManager dialogManager;
    [SerializeField]
    private SoundsManager soundManager;

    public GameObject fadeIn;
    public GameObject fadeOut;
    public GameObject buttonTheEnd;

    private int dialogState;

    /// <summary>
    /// Starts false so the first focused frame calls unpauseMusic once.
    /// </summary>
    private bool isFocused = false;

    // Start is called before the first frame update
    void Start()
    {
        dialogState = 1;

        // Started by name, so the string must match the coroutine method's name.
        StartCoroutine("startFirstDialog");
        soundManager.playMusic(0);
    }

    void Update()
    {
        if (Application.isFocused)
        {
            if (isFocused == false)
            {
                isFocused = true;
               soundManager.unpauseMusic();
            }
        }
        else
        {
            if (isFocused == true)
            {
                isFocused = false;
                soundManager.pauseMusic();
            }
        }
    }

    public void backToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    private IEnumerator startFirstDialog()
    {
        // play first conversation - Welcome
        yield return new WaitForSeconds(1.0f);

        dialogManager.ShowDialog("dialog_28");

        fadeIn.SetActive(false);
    }
}
