/*
 * Quits the application on click or Escape, and on start prepares saved progress, wiping all
 * PlayerPrefs when the NEWMAP marker is absent.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{

    #region "Variables"
    #endregion

    void Start()
    {
        // Without NEWMAP everything is deleted, so the UNLOCKED check below also fails and fresh
        // progress is seeded.
        if (PlayerPrefs.HasKey("NEWMAP"))
        {

        }

        else
        {
            PlayerPrefs.DeleteAll();
        }

        PlayerPrefs.SetString("FLIP_AD", "TRUE");

        if (PlayerPrefs.HasKey("UNLOCKED"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("UNLOCKED", 1);
            PlayerPrefs.SetInt("UNLOCKED_PREVIOUS", 0);
            PlayerPrefs.SetInt("COMPLETED", 0);
            PlayerPrefs.SetString("NEWMAP", "TRUE");
            PlayerPrefs.Save();
        }

    }

    void OnMouseDown()
    {
        Application.Quit();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

}
