/*
 * Loads the scene at build index 0 from Update, so the switch starts on this object's first frame.
 */
using UnityEngine;

public class Loading : MonoBehaviour {


	void Update () {
		Application.LoadLevel (0);
	}
}
