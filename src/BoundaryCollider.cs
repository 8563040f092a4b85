/*
 * Destroys any object tagged Flesh or crocoDeath that enters this trigger.
 */
using UnityEngine;

public class BoundaryCollider : MonoBehaviour
{
	void Start () {}

	void OnTriggerEnter(Collider cols)
	{
		if(cols.gameObject.tag.Equals("Flesh") || cols.gameObject.tag.Equals("crocoDeath"))
		{
			Destroy(cols.gameObject);
		}
	}
}
