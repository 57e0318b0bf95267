using UnityEngine;

/// <summary>
/// The board's manager; GameType reads how many jellies are still on the board.
/// </summary>
public class GameManager : MonoBehaviour {

	internal static GameManager instance;
	public int totalNoOfJellies;

	void Awake() {

		instance = this;
	}
}
