/*
 * Plays a boat attack sequence when a sharkPlayer object collides with a target. It hides controls
 * and this object's children, enables NextAnimation when one is set, switches off the main camera,
 * disables the shark's PlayerScript and starts five coroutines timed from the hit. Their waits
 * give this order: a splash sound, the Scuba_ dive and a second blood overlay at 0.9 s, then
 * Shark_ movement paused at 1.5 s. A scream follows at 2.5 s and another attack sound at 3.7 s. At
 * 4.0 s ResetControls restores the shark and the main camera, then destroys NextAnimation and this
 * object.
 */
using UnityEngine;
using System.Collections;

public class BoatLEvel : MonoBehaviour
{
	public GameObject MainCam;
	public GameObject NextAnimation;
	GameObject AttackingShark;
	public GameObject painFadeObj;
	public Texture2D painTexture;
	public GameObject Shark_;
	public GameObject Scuba_;
	public GameObject Game_Controller;
	Color PainColor = new Color(1, 0f, 0f,2);
	public AudioClip SharkAttackSound;
	public AudioClip ScreamSound;
	public AudioClip SplashSound;
	
	void Start()
	{
		Time.timeScale = 1;
	}

	void OnCollisionEnter(Collision cols)
	{
	
		if(cols.gameObject.tag.Equals("sharkPlayer") && gameObject.tag.Equals("targets"))
		{
			Game_Controller.GetComponent<GameController_Basic>().SendMessage("HideAllControls");

			foreach (Transform child in transform)
			{
			  child.gameObject.SetActive(false);
			}

			if(NextAnimation != null)
			{
				NextAnimation.SetActive(true);
			}

			// The level manager is looked up two levels above this object, whereas
			// BasicCharacterAnimator uses the direct parent.
			transform.parent.transform.parent.GetComponent<SharkSimLevelManager>().SendMessage("Killed_Status");
			MainCam.SetActive(false);
			cols.gameObject.GetComponentInParent<PlayerScript>().enabled = false;
			AttackingShark = cols.gameObject;
			Handheld.Vibrate();
			InstantiateBlood();
			iTween.CameraFadeAdd();
			iTween.CameraFadeTo(1.0f, 1);
			iTween.CameraFadeFrom(1.0f, 1);

			// Each sound call first checks for an AudioSource on the root, so without one the
			// sequence runs silently.
			if(transform.root.GetComponent<AudioSource>() != null)
			{
				transform.root.GetComponent<AudioSource>().PlayOneShot(SharkAttackSound);
			}
			
			StartCoroutine(delay());
			StartCoroutine(delay2());
			StartCoroutine(delaySound());
			StartCoroutine(delaySound2());
			StartCoroutine(ResetControls());
			// Retagging makes the tag check fail for later collisions, so the sequence starts only
			// once.
			gameObject.tag = "Untagged";
		}
	}

	/// <summary>
	/// Spawns a new pain overlay on each call; it runs at the hit and again in delay at 0.9 s.
	/// </summary>
	public void InstantiateBlood ()
	{
		Instantiate(painFadeObj).GetComponent<PainFade>().FadeIn(PainColor, painTexture, 0.75f);
	}

	IEnumerator delay()
	{
		yield return new WaitForSeconds(0.9f);
		Scuba_.GetComponent<Animator>().SetBool("SeatDive", true);
		if(transform.root.GetComponent<AudioSource>() != null)
		{
			transform.root.GetComponent<AudioSource>().PlayOneShot(SplashSound);
		}
		InstantiateBlood();
	}

	IEnumerator delay2()
	{
		yield return new WaitForSeconds(1.5f);
		Shark_.GetComponent<hoMove>().Pause();
		if(transform.root.GetComponent<AudioSource>() != null)
		{
			transform.root.GetComponent<AudioSource>().PlayOneShot(SharkAttackSound);
		}
	}

	IEnumerator delaySound()
	{
		yield return new WaitForSeconds(3.7f);
		if(transform.root.GetComponent<AudioSource>() != null)
		{
			transform.root.GetComponent<AudioSource>().PlayOneShot(SharkAttackSound);
		}
	}

	IEnumerator delaySound2()
	{
		yield return new WaitForSeconds(2.5f);
		if(transform.root.GetComponent<AudioSource>() != null)
		{
			transform.root.GetComponent<AudioSource>().PlayOneShot(ScreamSound);
		}
	}
	IEnumerator ResetControls ()
	{
		yield return new WaitForSeconds(4.0f);
		AttackingShark.transform.localEulerAngles = new Vector3 (0,0,0);
		AttackingShark.gameObject.GetComponentInParent<PlayerScript>().enabled = true;
		AttackingShark.gameObject.transform.parent.transform.Find ("Camera").gameObject.SetActive (false);
		MainCam.SetActive(true);
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(1.0f, 1);
		iTween.CameraFadeFrom(1.0f, 1);
		Game_Controller.GetComponent<GameController_Basic>().SendMessage("ResetAllControls");
		Destroy(NextAnimation);
		Destroy(gameObject);
	}
}
