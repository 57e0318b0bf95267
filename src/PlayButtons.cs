/*
 * Handles clicks on the game's buttons, choosing the action by the clicked object's name: loading
 * scenes, showing or hiding the info board, spending time bonuses and answering the rate prompt.
 * In play scenes, Start reads the remaining time-bonus count from its TextMesh label.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayButtons : MonoBehaviour {

    #region "Variables"

    public TextMesh timePLUStxt;
    internal int timePLUSuses;

    private string LoadedScene;
    private static Dictionary<string, int> bd;


    #endregion

    void Start ()
    {
        LoadedScene = Application.loadedLevelName;

        if (LoadedScene != "Title" && LoadedScene != "Main Menu" && LoadedScene != "Game Over")
        {
            // The label text must parse as an integer, or Start throws.
            timePLUSuses = int.Parse(timePLUStxt.text);
        }
    }

    // +++ + +++ + +++ + +++ + +++ +++ + +++ + +++ + +++ + +++ + +++

    void OnMouseDown()
    {
        print(name);

        switch (name)
        {
            case "PlayButton": PlayerPrefs.SetInt("Level", 0); Application.LoadLevel("Main Menu");
                break;

            case "PlayLevel": PlayerPrefs.SetInt("CURRENTLEVEL", infoboard.instance.levelNo); Application.LoadLevel("Level " + infoboard.instance.levelNo);
                break;

            case "BackLevel": infoboard.instance.HideLevelInfo();
                break;

            case "timePLUS": 
                print(timePLUSuses);
                print(timePLUStxt.text);

                // Each use adds 10 seconds to GameType's timer and writes the lowered count back
                // to the label.
                if (timePLUSuses > 0)
                {
                    SoundFxManager.instance.buttonClick.Play();
                    timePLUSuses--;
                    GameType.instance.timeLeft += 10f;
                    timePLUStxt.text = timePLUSuses+"";
                }
                break;

            // RATE_TIMER 99 is the value infoboard treats as never prompting again.
            case "btnRateNow": Application.OpenURL("market://details?id=com.teltator.cupi2015"); PlayerPrefs.SetInt("RATE_TIMER", 99); infoboard.instance.HideLevelInfo();
                break;

            // A value of 3 makes infoboard count down through more Title loads before showing the
            // prompt again.
            case "btnRateLater": PlayerPrefs.SetInt("RATE_TIMER", 3); infoboard.instance.HideLevelInfo();
                break;

            case "btnRateNever": PlayerPrefs.SetInt("RATE_TIMER", 99); infoboard.instance.HideLevelInfo();
                break;

            default: print("No action defined for this Button Name!");
                break;
        }
    }

    // +++ + +++ + +++ + +++ + +++ +++ + +++ + +++ + +++ + +++ + +++
}
