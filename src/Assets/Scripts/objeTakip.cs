/*
 * Each frame moves obje to this object's x and z while keeping obje's own height.
 */
using UnityEngine;

public class objeTakip : MonoBehaviour {
    public GameObject obje;
	
	void Update () {

        obje.transform.position = new Vector3(transform.position.x, obje.transform.position.y,transform.position.z);
	}
}
