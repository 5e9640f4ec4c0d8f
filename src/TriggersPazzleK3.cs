/*
 * Reports index k to Pazzle's PazzleK3_2 while any collider stays inside.
 */
using UnityEngine;

public class TriggersPazzleK3 : MonoBehaviour {

	public int k;

	public GameObject Pazzle;

	void OnTriggerStay2D (Collider2D other)
	{
		Pazzle.GetComponent<PazzleK3_2> ().PointerEnter (k);
	}
}
