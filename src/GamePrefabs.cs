/*
 * Each Awake publishes this component as the static instance.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour {

	internal static GamePrefabs instance;
	public GameObject starParticles;

	void Awake() {

		instance = this;
	}
}
