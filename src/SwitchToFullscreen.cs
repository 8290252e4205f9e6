/*
 * Syncs a fullscreen toggle with the screen state on enable and applies its value: fullscreen at
 * the monitor's current resolution, or a 1280x720 window when it is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchToFullscreen : MonoBehaviour {

    public Toggle fullscreenToggle;

    private void OnEnable()
    {
        refreshSwitch();
    }

    public void refreshSwitch() {
        fullscreenToggle.isOn = Screen.fullScreen;
    }

    public void optionsSwitchFullscreen() {
        if (fullscreenToggle.isOn)
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        else {
            Screen.SetResolution(1280, 720, false);
        }
    }
}
