// Stand-ins for three outside libraries, only the members the scripts call:
// - TDTK.CameraControl: the town camera's three switches.
// - BeautifulTransitions: TransitionIn shows an object; TransitionOut hides it, then runs the
//   completion event its scene gave it (TransitionEvents on the object).
// - EazyTools.SoundManager: keeps the music playing and the UI sounds played, at the global
//   volumes. No audio device.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TDTK
{
    public class CameraControl : MonoBehaviour
    {
        public bool scrollCursorOnEdge = true;
        public bool enableZoom = true;
        public bool scrollCursorDrag = true;
    }
}

namespace BeautifulTransitions.Scripts.Transitions
{
    /// <summary>The completion event of an object's transition out.</summary>
    public class TransitionEvents : MonoBehaviour
    {
        public UnityEvent onTransitionOutComplete = new UnityEvent();
    }

    public static class TransitionHelper
    {
        public static void TransitionIn(GameObject target) { target.SetActive(true); }

        public static void TransitionOut(GameObject target)
        {
            target.SetActive(false);
            TransitionEvents events = target.GetComponent<TransitionEvents>();
            if (events != null) events.onTransitionOutComplete.Invoke();
        }
    }
}

namespace EazyTools.SoundManager
{
    public static class SoundManager
    {
        public static float globalMusicVolume = 1f;
        public static float globalUISoundsVolume = 1f;
        public static AudioClip music;
        public static float musicVolume;
        public static bool musicPaused;
        /// <summary>Each UI sound played, with the global UI volume it played at.</summary>
        public static List<string> uiSoundsPlayed = new List<string>();

        public static int PlayMusic(AudioClip clip, float volume, bool loop, bool persist, float fadeInSeconds, float fadeOutSeconds)
        {
            music = clip;
            musicVolume = volume;
            musicPaused = false;
            return 1;
        }

        public static void PauseAllMusic() { musicPaused = true; }
        public static void ResumeAllMusic() { musicPaused = false; }

        public static int PlayUISound(AudioClip clip)
        {
            uiSoundsPlayed.Add(clip.name + " at " + globalUISoundsVolume);
            return uiSoundsPlayed.Count;
        }
    }
}
