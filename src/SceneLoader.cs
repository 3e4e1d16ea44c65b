/*
 * Public entry points that each replace the current scene with one named by a fixed string, plus
 * QuitGame, which asks the application to close. Each named scene must be in the build settings
 * for LoadScene to find it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{

    public void LoadMenu()
    {

        SceneManager.LoadScene("Menu");

    }

    public void LoadLevelSelector()
    {

        SceneManager.LoadScene("LevelSelector");

    }

    public void LoadTrainingLevel()
    {

        SceneManager.LoadScene("TrainingLevel");

    }

    public void LoadSummon()
    {

        SceneManager.LoadScene("Summon");

    }

    public void LoadSingleSummon()
    {

        SceneManager.LoadScene("SingleSummon");

    }

    public void LoadMultiSummon()
    {

        SceneManager.LoadScene("MultiSummon");

    }

    public void LoadSettings()
    {

        SceneManager.LoadScene("Settings");

    }

    public void QuitGame()
    {

        Application.Quit();

    }

}
