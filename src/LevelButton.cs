/*
 * Drives one numbered level button on the level-select screen. On start it reads progress counters
 * from PlayerPrefs and restyles every button from 1 to UNLOCKED, picking a sprite by completion
 * and by the level type read from the shared level XML. When UNLOCKED differs from the stored
 * previous value, it records the new value and spawns a burst of star particles. Clicks open the
 * info board for unlocked levels only; Escape loads Title.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{

    #region "Variables"

    public int levelNo;

    private string LOCKED;
    private GameObject LEVELBUTTON;
    private Vector3 glimmer;

    private int UNLOCKED;
    private int UNLOCKED_PREVIOUS;
    private int COMPLETED;

    private int GAMETYPE;

    private SpriteRenderer imgLEVEL;

    public Sprite[] btnSprites;

    #endregion

    void Start()
    {

        imgLEVEL = transform.FindChild ("imgLEVEL").GetComponent<SpriteRenderer> ();
        // Default sprite for a button the loop below does not reach; the loop overwrites it for
        // unlocked levels.
        imgLEVEL.sprite = btnSprites [3];

        UNLOCKED = PlayerPrefs.GetInt("UNLOCKED");
        UNLOCKED_PREVIOUS = PlayerPrefs.GetInt("UNLOCKED_PREVIOUS");
        COMPLETED = PlayerPrefs.GetInt("COMPLETED");

        // Buttons are found by the names "1", "2" and so on, while XML levels are zero-based, so
        // button 3 reads level index 2.
        for (int i = 1; i <= UNLOCKED; i++)
        {
            LEVELBUTTON = GameObject.Find (i + "");
            // After the loop this holds the last unlocked button's height and is used as the
            // particle position; with UNLOCKED at 0 it stays the zero vector.
            glimmer = new Vector3(0f, LEVELBUTTON.transform.localPosition.y ,9);

            GAMETYPE = int.Parse (KeepAlive.instance.levelXML.GetValue ("levelData>0>level>" + (i - 1) + ">levelType>0>_text"));

            imgLEVEL = LEVELBUTTON.transform.FindChild ("imgLEVEL").GetComponent<SpriteRenderer> ();

            if (i <= COMPLETED) {
                imgLEVEL.sprite = btnSprites [0];
            }
            
            else if (GAMETYPE == 6) {
                imgLEVEL.sprite = btnSprites [2];
            }
            
            else {
                imgLEVEL.sprite = btnSprites [1];
            }

        }

        if (UNLOCKED != UNLOCKED_PREVIOUS)
        {
            // Stored at once, so buttons whose Start runs later read matching values and skip the
            // burst.
            PlayerPrefs.SetInt("UNLOCKED_PREVIOUS", UNLOCKED);
            LEVELBUTTON = GameObject.Find(UNLOCKED + "");

            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
            Instantiate(GamePrefabs.instance.starParticles, glimmer, Quaternion.identity);
        }

    }

    void OnMouseDown()
    {
        // With UNLOCKED at 4, button "5" counts as locked and the click does nothing.
        if (int.Parse(name) > UNLOCKED)
        {
            LOCKED = "LOCKED";
        }
        else
        {
            LOCKED = "UNLOCKED";
        }

        if (LOCKED == "UNLOCKED")
        {
            infoboard.instance.ShowLevelInfo(levelNo);
        }

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Title");
        }
    }

}
