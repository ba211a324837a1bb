// Stand-in for MasterAudio (not the real library): sound requests are logged and recorded, the mixer volume is a saved setting.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        /// <summary>Every sound group played, in order; tests read and clear it.</summary>
        public static readonly List<string> PlayedSounds = new List<string>();

        public static void PlaySound(string sType)
        {
            Debug.Log("MasterAudio.PlaySound: " + sType);
            PlayedSounds.Add(sType);
        }
    }

    public static class PersistentAudioSettings
    {
        const string MixerVolumeKey = "MA_MixerVolume";

        /// <summary>Kept in PlayerPrefs; 1 until set.</summary>
        public static float MixerVolume
        {
            get { return PlayerPrefs.GetFloat(MixerVolumeKey, 1f); }
            set { PlayerPrefs.SetFloat(MixerVolumeKey, value); }
        }
    }
}
