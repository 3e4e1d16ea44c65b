/*
 * Shows the saved master volume on a slider at start, and saves the slider's value when
 * ApplySettings is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{
    [SerializeField]
    private Slider volumeSlider;

    void Start()
    {
        //apply config
        volumeSlider.value = PlayerPrefsController.GetMasterVolume();
    }

    public void ApplySettings()
    {        
        PlayerPrefsController.SetMasterVolume(volumeSlider.value);
    }
}
