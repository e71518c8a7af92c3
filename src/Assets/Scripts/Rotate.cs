/*
 * Spins the object by speed degrees per second, starting from a random fraction of one such
 * rotation.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    public Vector3 speed;

    void Start()
    {
        transform.Rotate(speed * Random.Range(0, 1f));
    }
	void Update () {
	
        transform.Rotate(speed*Time.deltaTime);
	}
}
