/*
 * Each Awake publishes this component and its click sound statically.
 */
using UnityEngine;

public class SoundFxManager : MonoBehaviour {

	internal static SoundFxManager instance;
	public AudioSource buttonClick;

	void Awake() {

		instance = this;
	}
}
