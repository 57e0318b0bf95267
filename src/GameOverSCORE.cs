/*
 * Builds the end-of-level screen from what the level scene saved: it picks a plaque from the level
 * type and the WINNER flag, moves it to the position of plaque 3, writes the saved score into the
 * score text, and shows a no-moves message once before clearing that flag.
 */
using UnityEngine;

public class GameOverSCORE : MonoBehaviour {

		internal TextMesh scoreText;
		internal TextMesh msgText;
		internal TextMesh noMoves;
		public GameObject[] plaque;	
		public GameObject txtScore;
		public GameObject txtMsg;
		public GameObject txtNoMoves;
	private int currentLevel;
	private int gameType;
	private int index;
	
	void Start () {
	
		this.currentLevel = PlayerPrefs.GetInt("CURRENTLEVEL");
		this.gameType = int.Parse(KeepAlive.instance.levelXML.GetValue("levelData>0>level>"+(this.currentLevel-1)+">levelType>0>_text"));
		
		// Survival types 8 and 9 always use plaque 0 whatever WINNER says; other types use plaque
		// 1 for a win and plaque 2 for a loss.
		if(this.gameType == 8 || this.gameType == 9) { 
			this.index = 0;
		} else if(PlayerPrefs.GetString("WINNER") == "TRUE") {
			this.index = 1;
		} else {
			this.index = 2;
		}
		this.plaque[this.index].transform.position = this.plaque[3].transform.position;
		txtScore.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("Score").ToString();
		
		if(PlayerPrefs.GetString("NOMOVES") == "TRUE") {
			txtMsg.GetComponent<TextMesh>().text = "No valid moves left";
			PlayerPrefs.SetString("NOMOVES", "FALSE");
		}
		
	}
	
	void Update () {
		
	}
}
