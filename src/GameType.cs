/*
 * Runs the win and lose rules of a level. Start reads the timer, score and hate goals for the
 * current level from the level XML, hiding the matching jar by moving it off screen when a value
 * is "X". Each frame Update counts down the timer, refreshes the bars, reads the score from the
 * "Score Text" mesh and applies the rule for the level type. On the frame after the game is over,
 * it stores the score, the winner flag and unlock progress in PlayerPrefs and loads the Game Over
 * scene. Awake publishes the instance for other scripts.
 */
using UnityEngine;

public class GameType : MonoBehaviour {

	internal static GameType instance;
	/// <summary>
	/// hateLeft starts at 1 so that the hateLeft == 0 win checks cannot pass before it is first
	/// refreshed from GameManager.
	/// </summary>
	public float hateLeft = 1f, timeLeft, timer, totalHate;
	private bool hasTimer, hasHateGoal, hasMinScore;
	private bool isGameOver, isWinner;
	public GameObject timerBar, timerJar, hateBar, hateJar, scoreTxt, scoreJar, timePLUS;
	private int minScore, gameType, currentLevel, score;
	private string tempVar;
	private string newLine;
	internal TextMesh winCondition;
	public GameObject LEVELPANEL;
	void Start() {

		Instantiate(LEVELPANEL, new Vector3(0, 0, 8),LEVELPANEL.transform.rotation);
		newLine = System.Environment.NewLine;
		currentLevel = PlayerPrefs.GetInt("CURRENTLEVEL");
		gameType = int.Parse(KeepAlive.instance.levelXML.GetValue("levelData>0>level>"+(currentLevel-1)+">levelType>0>_text"));
		
		tempVar = KeepAlive.instance.levelXML.GetValue("levelData>0>level>"+(currentLevel-1)+">timer>0>_text");
		if(tempVar == "X") {

			timerJar.transform.position = new Vector3(0, 25, 0);
			timePLUS.transform.position = new Vector3(0, 25, 0);
			hasTimer = false;
		} else {
			timer = float.Parse(tempVar);
			// Adds four seconds to the configured time, so a timer of 60 gives timeLeft 64 and the
			// bar, scaled by timeLeft/timer, starts at 64/60.
			timeLeft = timer+4;
			hasTimer = true;
		}
		
		tempVar = KeepAlive.instance.levelXML.GetValue("levelData>0>level>"+(currentLevel-1)+">score>0>_text");
		if(tempVar == "X") {
			scoreJar.transform.position = new Vector3(0, 25, 0);
			scoreTxt.transform.position = new Vector3(0, 25, 0);
		} else {
			//score
			minScore = int.Parse(tempVar);
			// A minimum score of 0 counts as no score goal.
			if(minScore != 0) {
				hasMinScore = true;
			} else {
				hasMinScore = false;	
			}
		}
		
		tempVar = KeepAlive.instance.levelXML.GetValue("levelData>0>level>"+(currentLevel-1)+">hate>0>_text");
		if(tempVar == "X") {
			//hate remove
			hateJar.transform.position = new Vector3(0, 25, 0);
			hasHateGoal = false;
		} else {
			hasHateGoal = true;
			totalHate = float.Parse(tempVar);
		}
		
		// A survival level that reloaded itself because no moves were left restores the score and
		// time saved just before the reload; timer becomes 300, so the bar scale is tempTimer/300.
		if(PlayerPrefs.GetString("NOMOVES") == "TRUE") {
			if(gameType == 8 || gameType == 9) { //Survival
				PlayerPrefs.SetString("NOMOVES", "FALSE");
				GameObject.Find("Score Text").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("tempScrore").ToString();
				timer = 300;
				timeLeft = PlayerPrefs.GetFloat("tempTimer");
			}
		}
		// Clearing the flag on every start keeps a stale value from ending the new level at once
		// in Update.
		PlayerPrefs.SetString("NOMOVES", "FALSE");
	}
	
	void Awake() {
	
		instance = this;
	}
	
	void Update () {
		
		
		if(!isGameOver) {
			
			string noMove = PlayerPrefs.GetString("NOMOVES");
			if(noMove == "TRUE") { //No matches left
				// Survival levels do not end when moves run out: the score and time are saved and
				// the same scene is reloaded, and Start then restores them.
				if(gameType == 8 || gameType == 9) {  
					PlayerPrefs.SetInt("tempScrore", int.Parse(GameObject.Find("Score Text").GetComponent<TextMesh>().text));
					PlayerPrefs.SetFloat("tempTimer", timeLeft);
					Application.LoadLevel("Level "+currentLevel);
				}
			}
			
			if(hasTimer) {

				timeLeft -= Time.deltaTime;
				timerBar.transform.localScale = new Vector3((timeLeft/timer), 1, 1);
			}
			// The hate bar is refreshed from GameManager's jelly count only while the shown score
			// is above 200; until then hateLeft keeps its previous value.
			if(hasHateGoal && int.Parse(GameObject.Find("Score Text").GetComponent<TextMesh>().text) > 200) {
				hateLeft = GameManager.instance.totalNoOfJellies;
				hateBar.transform.localScale = new Vector3((hateLeft/totalHate), 1, 1);
			}
			if(hasMinScore) {
				score = int.Parse(GameObject.Find("Score Text").GetComponent<TextMesh>().text);
			}
			
			// When there is no score goal, score and minScore both stay 0, so every score >=
			// minScore check passes.
			switch(gameType) {
				case 1: //blank
					if(score >= minScore) {
						isGameOver = true;
						isWinner = true;
					}
					if(noMove == "TRUE") {
						isGameOver = true;
						isWinner = false;
					}
				break;
				case 2: //grenades
					if (hateLeft == 0){
						isGameOver = true;
						isWinner = true;
					}
					
					if (noMove == "TRUE") {
						isGameOver = true;
						isWinner = false;
					}
					
					break;
				case 3: //timer
					if(timeLeft <= 0 || noMove == "TRUE") {
						isGameOver = true;
						if(score >= minScore) {
							isWinner = true;
						} else {
							isWinner = false;	
						}
					}
				break;
				case 4: //grenades,timer
					// Clearing all hate ends the timed level at once by zeroing the timer; the
					// result then depends only on hateLeft.
					if(hateLeft == 0) timeLeft = 0;
					if(timeLeft <= 0 || noMove == "TRUE") {
						isGameOver = true;
						if(hateLeft == 0) {
							isWinner = true;
						} else {
							isWinner = false;
						}
					}
				break;
				case 5: //grenades,score
					if (score >= minScore && hateLeft == 0) {	
						isGameOver = true;
						isWinner = true;
					
						
					}
					if (noMove == "TRUE") {
						isGameOver = true;
						isWinner = false;
					}
					
					break;
				case 6: //grenades, timer,score
					if(score >= minScore && hateLeft == 0) timeLeft = 0;
					if(timeLeft <= 0 || noMove == "TRUE") {

						isGameOver = true;
						if (score >= minScore && hateLeft == 0) {
							isWinner = true;
						} else {
							isWinner = false;	
						}
					}
				break;
				case 7: //end of sequence
				break;
				case 8: //survival score
				break;
				case 9: //survival grenade
				break;
			}
		} else {
		
			score = int.Parse(GameObject.Find("Score Text").GetComponent<TextMesh>().text);
			PlayerPrefs.SetInt("Score", score);
			if(isWinner) {
				PlayerPrefs.SetString("WINNER","TRUE");
				// The next level is unlocked only from the newest unlocked level that is not the
				// last node; with 10 nodes, finishing level 4 while UNLOCKED is 4 sets it to 5.
				if(currentLevel < KeepAlive.instance.levelXML.GetNodeList("levelData>0>level").Count-1 && currentLevel == PlayerPrefs.GetInt("UNLOCKED")) {
					PlayerPrefs.SetInt("UNLOCKED", (currentLevel+1));
					PlayerPrefs.SetInt("UNLOCKED_PREVIOUS", currentLevel);
					PlayerPrefs.SetInt("COMPLETED", currentLevel);
					PlayerPrefs.Save();
				}
			} else {
				PlayerPrefs.SetString("WINNER","FALSE");
			}
			
			Application.LoadLevel("Game Over");
		}
	}
}
