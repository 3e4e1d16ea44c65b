/*
 * Saves and reads the master volume in PlayerPrefs; values outside 0 to 1 are ignored on save, and
 * reading returns 0 if nothing was saved.
 */
using UnityEngine;

public class PlayerPrefsController
{
    private const string MASTER_VOLUME_KEY = "Master Volume";
    private const float MIN_VOLUME = 0f;
    private const float MAX_VOLUME = 1f;

    public static void SetMasterVolume(float volume)
    {
        if(volume >= MIN_VOLUME && volume <= MAX_VOLUME)
        {
            PlayerPrefs.SetFloat(MASTER_VOLUME_KEY, volume);
        }
    }

    public static float GetMasterVolume()
    {
        return PlayerPrefs.GetFloat(MASTER_VOLUME_KEY);
    }
}
