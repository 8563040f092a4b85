/*
 * Sets the attached Animator's swim or OnGround flag once at start, chosen by the IsSwim field.
 */
using UnityEngine;

public class AnimatorPLay : MonoBehaviour
{
	Animator anim;
	public bool IsSwim;

	void Start()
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
