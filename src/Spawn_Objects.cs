/*
 * Spawns random prefabs at random spawn points on a repeating timer, with the timing chosen in
 * Awake from the "Level_fps" level.
 */
using UnityEngine;

public class Spawn_Objects : MonoBehaviour {

	public Transform[] Object_Transforms;
	public GameObject[] Spawner_Objs;
	public GameObject Clones_Parent;
	float time_, rate_;

	// Use this for initialization

	void Awake()
	{
		// Level 1 spawns first at 1 s and then every 4 s. Levels 2 to 5 spawn every 3 s, and
		// levels 6 to 10 every 2.7 s. Any other level leaves both values at 0.
		switch (PlayerPrefs.GetInt("Level_fps"))
		{
		case 1:
			time_ = 1;
			rate_ = 4;
			break;
		case 2:
			time_ = 1;
			rate_ = 3;
			break;
		case 3:
			time_ = 1;
			rate_ = 3;
			break;
		case 4:
			time_ = 1;
			rate_ = 3;
			break;
		case 5:
			time_ = 1;
			rate_ = 3;
			break;
		case 6:
			time_ = 1;
			rate_ = 2.7f;
			break;
		case 7:
			time_ = 1;
			rate_ = 2.7f;
			break;
		case 8:
			time_ = 1;
			rate_ = 2.7f;
			break;
		case 9:
			time_ = 1;
			rate_ = 2.7f;
			break;
		case 10:
			time_ = 1;
			rate_ = 2.7f;
			break;
		}
	}

	void Start () {

		InvokeRepeating ("Spawn_Sharks", time_, rate_);

	}
	
	public void Spawn_Sharks()
	{
		// The integer Random.Range excludes its upper bound, so each index from 0 to Length-1 can
		// be picked.
		Transform spawn_point = Object_Transforms[Random.Range(0,Object_Transforms.Length)];
		GameObject prefab = Spawner_Objs[Random.Range(0,Spawner_Objs.Length)];

		GameObject clone = Instantiate (prefab, spawn_point.transform.position, spawn_point.transform.rotation);
		// Activates the clone even if the prefab is stored inactive, then parents it under
		// Clones_Parent.
		clone.SetActive (true);
		clone.transform.parent = Clones_Parent.transform;
	}
}
