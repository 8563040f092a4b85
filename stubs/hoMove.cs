// A plain stand-in for hoMove, a waypoint-mover asset: it moves its object forward at its speed each
// frame until paused.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public float speed = 1;
	public bool paused { get; private set; }

	public void Pause() { paused = true; }
	public void Resume() { paused = false; }

	void Update()
	{
		if (!paused) transform.Translate(Vector3.forward * (speed * Time.deltaTime));
	}
}
