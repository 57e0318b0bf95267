using UnityEngine;

/// <summary>
/// Lives through every scene load and holds the level data that the other scripts read.
/// </summary>
public class KeepAlive : MonoBehaviour {

	internal static KeepAlive instance;
	public XMLNode levelXML;

	void Awake() {

		instance = this;
		DontDestroyOnLoad(gameObject);
		levelXML = new XMLNode((Resources.Load("levels") as TextAsset).text);
	}
}
