/*
 * Keeps a fullscreen toggle in step with the screen each time its object is enabled, and switches
 * between fullscreen at the monitor's resolution and a 1280 by 720 window when the toggle is used.
 */
using UnityEngine;

using UnityEngine.UI;
using ALVORIA;

public class OptionsManager : MonoBehaviour
{
    public Toggle fullscreenToggle;

    void OnEnable()
    {
        refreshSwitch();
    }

    public void refreshSwitch()
    {
        fullscreenToggle.isOn = Screen.fullScreen;
    }

    public void optionsSwitchFullscreen()
    {
        if (fullscreenToggle.isOn)
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        else
        {
            Screen.SetResolution(1280, 720, false);
        }
    }
}
