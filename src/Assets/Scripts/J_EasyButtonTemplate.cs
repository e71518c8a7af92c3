/*
 * An empty MonoBehaviour; attaching it adds no behavior at all.
 */
using UnityEngine;

public class J_EasyButtonTemplate : MonoBehaviour {
}
