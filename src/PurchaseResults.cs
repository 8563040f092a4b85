/*
 * Handles a completed purchase by product id: the ad-removal product sets a saved "removeAds" flag
 * and calls AdNetwork.hideAdmob, while any other id is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.UI;


public class PurchaseResults : MonoBehaviour{
	public GameObject Purhase_Dialogue;
	public GameObject Success_Dialogue;
	public RectTransform Purchase_Dialogue_Anim;

	void Start(){
	}

	public void Fulfill(Product product) {
		
		if (product != null) {
			switch (product.definition.id) {

			case "com.alligator.removeads":
				Debug.Log ("No ads!!!!");
				PlayerPrefs.SetInt("removeAds", 1);
				// Saving immediately keeps the flag even if the app exits before PlayerPrefs would
				// otherwise be written.
				PlayerPrefs.Save();
				AdNetwork.hideAdmob ();
				break;
			default:

				Debug.Log (String.Format ("Unrecognized productId \"{0}\"", product.definition.id));
				break;
			}
		}

	}

	public void Play_Purchase_Dialogue_Anim(){
	}

}
