/*
 * Activates the child at index Level_scuba minus 1 (level 1 enables child 0), then fills in the
 * scuba objective text if a Text is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelActivator : MonoBehaviour {

	public Text ObjectiveText;
	// Use this for initialization
	void Awake () {
		transform.GetChild (PlayerPrefs.GetInt ("Level_scuba") - 1).gameObject.SetActive (true);
	}

	// Use this for initialization
	void Start () {
		if (ObjectiveText != null) {
			ObjectiveText.text = "-> Reach at indicated point in the Sea!\n-> Follow the Map!!!\n-> Enjoy the Scuba Diving!!!";
		}
	}
}
