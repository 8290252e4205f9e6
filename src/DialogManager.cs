/*
 * Drives dialog playback on a single UI button. ShowDialog loads the dialogs on first use, rewinds
 * the requested one and shows its first line. Each ShowNextDialogOrClose call then shows the next
 * line with its speaker's portrait or, once finished, hides the button and portraits and notifies
 * whichever scene manager is assigned. The current dialog key is the state shared between these
 * calls.
 */
using ALVORIA;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
    public IntroSceneManager myIntroSceneManager;
    public FarmManager myFarmManager;
    public OutroSceneManager myOutroManager;
    public GameObject cinematicCamera;
    public GameObject MainCameraPivot;
    public GameObject MainCameraItself;
    public GameObject ButtonDialog;


    public Dictionary<string, Dialogitem> GameDialogs = new Dictionary<string, Dialogitem>();
    public Dictionary<string, DialogNPC> NPCS = new Dictionary<string, DialogNPC>();

    private string _currentDialogKey = string.Empty;

    private void Start()
    {
    }


    public void ShowDialog(string dialogKey)
    {
        //If there are no dialogs try to load them
        if (GameDialogs.Count == 0)
        {
            // In the editor the XML is read from the Assets folder, in a build from the player's
            // data folder; both paths are relative to the working directory.
            if (Application.isEditor)
            {
                GameDialogs = DialogReader.Instance.ReadFromFile(System.IO.Path.Combine("Assets", Defines.dataDialogsXML));
            }
            else
            {
                GameDialogs = DialogReader.Instance.ReadFromFile(System.IO.Path.Combine("Farm Life_Data", Defines.dataDialogsXML));
            }

        }

        _currentDialogKey = dialogKey;
        // The key must exist in GameDialogs or the indexer throws; rewinding lets the same dialog
        // be replayed.
        GameDialogs[_currentDialogKey].ResetDialog();

        ShowNextDialogOrClose();
    }

    public void ShowNextDialogOrClose()
    {
        // The last line is shown while the dialog already reports finished, so the call after it
        // takes this closing branch.
        if (GameDialogs[_currentDialogKey].HasFinishedReading()) {

            ButtonDialog.GetComponentInChildren<Text>().text = string.Empty;
            ButtonDialog.SetActive(false);

            // Relies on AnimateCharacter having filled NPCS while an earlier line was shown.
            NPCS["npc1"].Portrait.SetActive(false);
            NPCS["npc2"].Portrait.SetActive(false);
            NPCS["npc3"].Portrait.SetActive(false);
            NPCS["npc4"].Portrait.SetActive(false);
            NPCS["npc5"].Portrait.SetActive(false);

            // Only one manager is notified, checked in the order intro, farm, outro.
            if (myIntroSceneManager != null)
            {
                myIntroSceneManager.checkDialogState();
            }
            else if (myFarmManager != null)
            {
                myFarmManager.enablePlayerCameraMovement();
                myFarmManager.showTownUI();

                myFarmManager.checkDialogState();

                if (_currentDialogKey == "dialog_27")
                {
                    myFarmManager.loadOutroScene();
                }
            }
            else 
            {
                if (_currentDialogKey == "dialog_28")
                {
                    myOutroManager.fadeOut.SetActive(true);
                    myOutroManager.buttonTheEnd.SetActive(true);
                }
           }

        }
        else {
            ButtonDialog.GetComponentInChildren<Text>().text = GameDialogs[_currentDialogKey].ReadNextText();

            if (!ButtonDialog.activeSelf)
            {
                ButtonDialog.SetActive(true);
            }

            AnimateCharacter(GameDialogs[_currentDialogKey].GetSpeaker());
        }
    }

    /// <summary>
    /// Speaker keys must be one of npc1 to npc5; the first call looks up scene objects named NPC1
    /// to NPC5 and caches their DialogNPC components.
    /// </summary>
    public void AnimateCharacter(string key) {
        if (NPCS.Count == 0) {
            NPCS.Add("npc1", GameObject.Find("NPC1").GetComponent<DialogNPC>());
            NPCS.Add("npc2", GameObject.Find("NPC2").GetComponent<DialogNPC>());
            NPCS.Add("npc3", GameObject.Find("NPC3").GetComponent<DialogNPC>());
            NPCS.Add("npc4", GameObject.Find("NPC4").GetComponent<DialogNPC>());
            NPCS.Add("npc5", GameObject.Find("NPC5").GetComponent<DialogNPC>());
        }


        NPCS["npc1"].Portrait.SetActive(false);
        NPCS["npc2"].Portrait.SetActive(false);
        NPCS["npc3"].Portrait.SetActive(false);
        NPCS["npc4"].Portrait.SetActive(false);
        NPCS["npc5"].Portrait.SetActive(false);

        NPCS[key].Portrait.SetActive(true);
    }

}
