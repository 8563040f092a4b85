/*
 * Drives a selection screen by stepping one shared index through paired arrays of camera objects
 * and gun images, keeping only the entries at that index active. Next wraps to the first entry
 * past the end and Previous stops at zero. The Play button stores the chosen object's name in
 * PlayerPrefs under SelectedCArs, then after half a second shows an ad and loads the level
 * selection scene. GunImages is read with the same index, so it needs at least as many entries as
 * CarSelectionCamra.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CarSelectionScript : MonoBehaviour
{
	public AudioClip clickSound;
	public GameObject[] CarSelectionCamra;
	 /// <summary>
	 /// Starts at 0; nothing in this class activates entry 0 at start.
	 /// </summary>
	 int CurrentcarIndex;
	public GameObject Loading_image;
	public GameObject MainCameraa;
	public GameObject MainCanves;
	public GameObject guns;
	public GameObject[] GunImages;
	private void Start()
	{
		Time.timeScale = 1;

	
	}

public void Next_SwitchCar()
	{

		// Example with three entries: from index 2 the increment gives 3, which fails the bound
		// check, so all entries are hidden and index 0 is shown.
		CurrentcarIndex+=1;
		if(CurrentcarIndex < CarSelectionCamra.Length)
		{
			CarSelectionCamra[CurrentcarIndex].gameObject.SetActive(true);
			CarSelectionCamra[CurrentcarIndex-1].gameObject.SetActive(false);
			GunImages[CurrentcarIndex].gameObject.SetActive(true);
			GunImages[CurrentcarIndex-1].gameObject.SetActive(false);
			Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
		}
		else
		{
			for(int i = 0; i< CarSelectionCamra.Length ;i++)
			{
				CarSelectionCamra[i].gameObject.SetActive(false);
					GunImages[i].gameObject.SetActive(false);
			}
			CurrentcarIndex =0;
			CarSelectionCamra[CurrentcarIndex].gameObject.SetActive(true);
				GunImages[CurrentcarIndex].gameObject.SetActive(true);
					Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		}

		Debug.Log("naaaaaa"+CarSelectionCamra[CurrentcarIndex].gameObject.name);
	
	
	}
	public void Previous_SwitchCar()
	{
		// At index 0 the call does nothing, including no click sound.
		if(CurrentcarIndex >0)
		{
			CurrentcarIndex-=1;
			CarSelectionCamra[CurrentcarIndex].gameObject.SetActive(true);

			
                CarSelectionCamra [CurrentcarIndex + 1].gameObject.SetActive (false);
			GunImages[CurrentcarIndex].gameObject.SetActive(true);
			GunImages[CurrentcarIndex+1].gameObject.SetActive(false);
			Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
		}
	}
	public void Play_Btn_Selection()
	{ 
		PlayerPrefs.SetString ("SelectedCArs", CarSelectionCamra [CurrentcarIndex].gameObject.name);
        PlayerPrefs.Save ();
        Debug.Log ("naaaaaa" + CarSelectionCamra [CurrentcarIndex].gameObject.name);
        Loading_image.SetActive(true);

		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
      guns.SetActive(false);
		Loading_image.SetActive(true);
					StartCoroutine (AdsDelay ());
	}

	/// <summary>
	/// The half-second wait lets the loading image and click sound show before the ad and the scene
	/// load.
	/// </summary>
	IEnumerator AdsDelay()
	{
		yield return new WaitForSeconds(0.5f);
		AdNetwork.Show_Interstitials_Iron_nd_AdMob ();
		SceneManager.LoadScene("LevelSelection_fps");
	}

	public void Goes_Free_Mode()
	{

		Application.LoadLevel("FreeMode");
		Loading_image.SetActive(true);
	}

	public void Goes_Career_Mode()
	{
		Application.LoadLevel("SceneChooseScreen");
		Loading_image.SetActive(true);
	}


	public void LockDialogue_Btn()
	{

		if(CurrentcarIndex==1)
		{
			if(PlayerPrefs.GetString("Comp_Lock").Equals("Comp_Azad"))
			{

			}
		}
		else if (CurrentcarIndex==2)
		{
			if(PlayerPrefs.GetString("Carotourus_Lock").Equals("carotourus_azad"))
			{

			}
		}
		
		
	}

	public void Cancel_Btn()
	{

	}
}
