/*
 * Runs a timed kill sequence when a sharkPlayer object collides with a target. It hides the
 * level's controls, swaps from the main camera to the shark's own camera, plays a bite animation,
 * pain overlays and sounds, and after 3.5 seconds restores the shark and main camera and destroys
 * the target. OnCollisionEnter starts three coroutines together. Their waits are all measured from
 * the hit, not from each other. The delay coroutine relies on AttackingShark having been set in
 * OnCollisionEnter.
 */
using UnityEngine;
using System.Collections;

public class BasicCharacterAnimator : MonoBehaviour
{
	public GameObject MainCam;
	public GameObject Game_Controller;
	Animator anim;
	public bool IsSwim;
	/// <summary>
	/// Guards delayFade so that its second pain overlay and reaction sound fire at most once per
	/// instance.
	/// </summary>
	bool isPlayed = true;
	GameObject AttackingShark;
	Color PainColor = new Color(1, 0f, 0f,2);
	public GameObject painFadeObj;
	public Texture2D painTexture;
	public AudioClip SharkAttackSound;
	public AudioClip ReactionSound;
	public AudioClip ReactionSoundDolphine;

	void Start()
	{
		// Objects named Dolphin skip the Animator setup entirely.
		if(gameObject.name != "Dolphin")
		{
			anim = GetComponent<Animator>();
			if(IsSwim)
			{
				anim.SetBool("swim", true);
			}
			else
			{
				anim.SetBool("OnGround", true);
			}
		}
	}

	void OnCollisionEnter(Collision cols)
	{

		if(cols.gameObject.tag.Equals("sharkPlayer") && gameObject.tag.Equals("targets"))
		{	
			transform.parent.GetComponent<SharkSimLevelManager>().SendMessage("Killed_Status");
			Game_Controller.GetComponent<GameController_Basic>().SendMessage("HideAllControls");
			 MainCam.SetActive(false);
			gameObject.GetComponent<hoMove>().Pause();
			cols.gameObject.transform.LookAt(transform.Find("lookAt").transform);
			cols.gameObject.GetComponentInParent<PlayerScript>().enabled = false;	
			cols.gameObject.GetComponent<Animation>().Play("PA_SharkBiteClip");
			
			// Deactivates every direct child of the target, which hides its visible parts while
			// this script keeps running on the parent.
			foreach (Transform child in transform)
			{
			  child.gameObject.SetActive(false);
			}

			cols.gameObject.transform.parent.transform.Find ("Camera").gameObject.SetActive (true);
			// Enables the child of the shark whose name matches this target; delay turns it off
			// again.
			cols.gameObject.transform.Find (gameObject.name).gameObject.SetActive (true);
			AttackingShark = cols.gameObject;
			Instantiate(painFadeObj).GetComponent<PainFade>().FadeIn(PainColor, painTexture, 0.75f);
			Handheld.Vibrate();

			transform.root.GetComponent<AudioSource>().PlayOneShot(SharkAttackSound);
			StartCoroutine(delayFade ());
			StartCoroutine(delay());
			StartCoroutine(delaySound());
			// Retagging makes the tag check above fail, so further collisions during the
			// 3.5-second sequence do nothing.
			gameObject.tag = "Untagged";
		}
	}

	IEnumerator delaySound()
	{
		yield return new WaitForSeconds(2.4f);
		transform.root.GetComponent<AudioSource>().PlayOneShot(SharkAttackSound);
	}

	IEnumerator delayFade ()
	{
		yield return new WaitForSeconds(1.0f);
		if(isPlayed)
		{
			Instantiate(painFadeObj).GetComponent<PainFade>().FadeIn(PainColor, painTexture, 0.75f);
			isPlayed = false;

			if(gameObject.name.Equals("Dolphin"))
			{
				transform.root.GetComponent<AudioSource>().PlayOneShot(ReactionSoundDolphine);
			}
			else
			{
				transform.root.GetComponent<AudioSource>().PlayOneShot(ReactionSound);
			}
		}
	}
	
	IEnumerator delay ()
	{
		yield return new WaitForSeconds(3.5f);
		AttackingShark.transform.localEulerAngles = new Vector3 (0,0,0);
		AttackingShark.gameObject.GetComponentInParent<PlayerScript>().enabled = true;
		AttackingShark.gameObject.transform.parent.transform.Find ("Camera").gameObject.SetActive (false);
		AttackingShark.gameObject.transform.Find (gameObject.name).gameObject.SetActive (false);
		MainCam.SetActive(true);
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(1.0f, 1);
		iTween.CameraFadeFrom(1.0f, 1);
		Game_Controller.GetComponent<GameController_Basic>().SendMessage("ResetAllControls");
		Destroy(gameObject);
	}
}
