/*
 * Sets every assigned audio source to the saved master volume once, at start.
 */
using UnityEngine;

public class AudioPrefs : MonoBehaviour
{
    [SerializeField]
    private AudioSource[] audioSource;

    void Start()
    {
        foreach (AudioSource x in audioSource)
        {
            x.volume = PlayerPrefsController.GetMasterVolume();
        }
    }
}
