/*
 * Keeps a sound on/off setting, stored inverted under "SoundDisabled" in PreviewLabs PlayerPrefs
 * and cached in a static field.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// -1 means not yet read; 0 is off, 1 is on.
	/// </summary>
	static int soundEnabled = -1;
    public static bool IsSoundEnabled()
    {
        if (soundEnabled == -1)
        {
            // Read from storage only on the first query; later calls use the cached value.
            soundEnabled = PlayerPrefs.GetBool("SoundDisabled") ? 0 : 1;
        }
        return soundEnabled == 1 ? true : false;
    }

    public static void SetSoundEnabled(bool bEnabled)
    {
        soundEnabled = bEnabled ? 1: 0;
        PlayerPrefs.SetBool("SoundDisabled", bEnabled ? false: true); 
        // Flushed right after each change.
        PlayerPrefs.Flush();

    }
}
