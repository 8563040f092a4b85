using UnityEngine;

public class Swimmer_Animation : MonoBehaviour {

	Animator anim;
	public bool IsSwim;

	// Use this for initialization
	void Start () {

		anim = gameObject.GetComponent<Animator>();
		// Sets exactly one Animator bool, "swim" or "OnGround", chosen by IsSwim.
		if (IsSwim)
			anim.SetBool("swim", true);			
		else
			anim.SetBool("OnGround",true);
	}
	
	// Update is called once per frame
	void Update () {
			
	}
}
