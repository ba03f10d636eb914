// Stand-in for the Master Audio asset (DarkTonic.MasterAudio): no sound is played; each sound's name is
// logged unless the mixer volume is 0. The volumes are kept in PlayerPrefs.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound(string sType)
        {
            if (PersistentAudioSettings.MixerVolume != 0) Debug.Log("Sound: " + sType);
        }
    }

    public static class PersistentAudioSettings
    {
        public static float MixerVolume
        {
            get => PlayerPrefs.GetFloat("MixerVolume", 1);
            set => PlayerPrefs.SetFloat("MixerVolume", value);
        }
        public static float MusicVolume
        {
            get => PlayerPrefs.GetFloat("MusicVolume", 1);
            set => PlayerPrefs.SetFloat("MusicVolume", value);
        }
    }
}
