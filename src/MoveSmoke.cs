/*
 * Slides this object along x at speed units per second and snaps it back to respawn after timer
 * seconds. For example, speed 2 and timer 5 cover about 10 units before each reset.
 */
using UnityEngine;

public class MoveSmoke : MonoBehaviour {

	public Transform respawn;
	public float speed;

	public float timer;
	public float Timer;

	void Update () {
		gameObject.transform.position += new Vector3 (Time.deltaTime* speed, 0, 0);

		if(Timer<timer)
		{
			Timer += Time.deltaTime;
		}else{
			gameObject.transform.position = respawn.position;
			Timer = 0;
		}
	}
}
