/*
 * Moves the object once at startup by a random horizontal velocity scaled to one frame.
 */
using UnityEngine;

[System.Serializable]
public class RandomMove : MonoBehaviour
{
    public float speed = 10f;
    public Vector3 vel;

    // The engine calls Start, not Main.
    void Start()
    {
        Main();
    }

    public virtual void Main()
    {
        vel = Random.insideUnitSphere * speed;
        // Zeroing y keeps motion horizontal; length stays at most speed.
        vel.y = 0;
        transform.Translate(vel * Time.deltaTime);
    }
}
