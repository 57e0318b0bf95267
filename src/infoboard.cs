/*
 * Controls one panel that shows either a level's goal text or the rate prompt, by moving it
 * between positions. Awake publishes the instance as a static singleton so buttons elsewhere can
 * call it. On the Title scene, Start counts RATE_TIMER down once per load and shows the rate
 * prompt when it reaches zero.
 */
using UnityEngine;

public class infoboard : MonoBehaviour {

    #region "Variables"

    internal static infoboard instance;
    public GameObject levelinfo;
    public GameObject[] txtPieces;

    public int levelNo;

    public int rateTimer;

    private string LoadedScene;

    #endregion

    void Start () {

        HideLevelInfo();

        LoadedScene = Application.loadedLevelName;

        if (LoadedScene == "Title")
        {


            if (PlayerPrefs.HasKey("RATE_TIMER"))
            {
                rateTimer = PlayerPrefs.GetInt("RATE_TIMER");
                print(rateTimer);

                // 99 disables the countdown. From 3, successive Title loads store 2, 1 and 0, and
                // the fourth load shows the prompt and resets the timer to 1.
                if (rateTimer != 99)
                {
                    if (rateTimer > 0)
                    {
                        PlayerPrefs.SetInt("RATE_TIMER", rateTimer - 1);
                    }

                    else
                    {
                        // Awake has already set instance to this object, so this call targets the
                        // same panel.
                        instance.ShowRateMeBoard();
                        PlayerPrefs.SetInt("RATE_TIMER", 1);
                    }

                }

                else
                {

                }
            }


            else
            {
                // The first Title load starts the countdown at 1.
                PlayerPrefs.SetInt("RATE_TIMER", 1);
            }
        }
	}

    void Awake()
    {
        instance = this;
    }

    public void ShowLevelInfo(int level)
    {
        levelNo = level;
        // Cancels a pending auto-hide from ShowLevelQuick so the panel does not vanish while the
        // player reads it.
        CancelInvoke("HideLevelInfo");

        txtPieces[0].GetComponent<TextMesh>().text = "Level " + level;
        // Levels are numbered from 1 but stored from index 0, so level 5 reads entry 4's three
        // goal lines.
        txtPieces[1].GetComponent<TextMesh>().text = "   " + KeepAlive.instance.levelXML.GetValue("levelData>0>level>" + (level - 1) + ">txtGoal>0>_text");
        txtPieces[2].GetComponent<TextMesh>().text = "   " + KeepAlive.instance.levelXML.GetValue("levelData>0>level>" + (level - 1) + ">txtGoal>1>_text");
        txtPieces[3].GetComponent<TextMesh>().text = "   " + KeepAlive.instance.levelXML.GetValue("levelData>0>level>" + (level - 1) + ">txtGoal>2>_text");

        levelinfo.transform.position = new Vector3(0f, 0f, 8);
    }

    public void ShowLevelQuick(int level)
    {
        levelNo = level;

        txtPieces[0].GetComponent<TextMesh>().text = "Level " + level;
        txtPieces[1].GetComponent<TextMesh>().text = "   " + KeepAlive.instance.levelXML.GetValue("levelData>0>level>" + (level - 1) + ">txtGoal>0>_text");
        txtPieces[2].GetComponent<TextMesh>().text = "   " + KeepAlive.instance.levelXML.GetValue("levelData>0>level>" + (level - 1) + ">txtGoal>1>_text");
        txtPieces[3].GetComponent<TextMesh>().text = "   " + KeepAlive.instance.levelXML.GetValue("levelData>0>level>" + (level - 1) + ">txtGoal>2>_text");

        levelinfo.transform.position = new Vector3(0f, 0f, 6);

        // Unlike ShowLevelInfo, this view hides itself after 4 seconds.
        Invoke("HideLevelInfo", 4f);
    }

    public void HideLevelInfo()
    {
        levelinfo.transform.position = new Vector3(0f, 8f, 6);
    }

    public void ShowRateMeBoard()
    {
        levelinfo.transform.position = new Vector3(0f, 0f, 6);
    }

    void Update () {
	
	}

}
