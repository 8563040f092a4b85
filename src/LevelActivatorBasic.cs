using UnityEngine;
using UnityEngine.UI;

public class LevelActivatorBasic : MonoBehaviour {

	public string PrefName;
	// Use this for initialization
	void Awake () {
		// Same as LevelActivator, with the level key set per instance: a stored level n enables
		// child n - 1.
		transform.GetChild (PlayerPrefs.GetInt (PrefName) - 1).gameObject.SetActive (true);
	}

	// Use this for initialization
	void Start () {
		
	}
}
