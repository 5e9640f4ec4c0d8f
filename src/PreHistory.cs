/*
 * Steps through three pictures, one per click, and loads scene index 2 after the last.
 */
using UnityEngine;

public class PreHistory : MonoBehaviour {

    public GameObject picture1;
    public GameObject picture2;
    public GameObject picture3;
  
	public void ClickPicture()
    {
        // Checked from last to first so that a single click advances only one picture.
        if (picture3.active)
        {
            Application.LoadLevel(2);
        }
        if (picture2.active)
        {
            picture2.SetActive(false);
            picture3.SetActive(true);
        }
        if (picture1.active)
        {
            picture1.SetActive(false);
            picture2.SetActive(true);
        }
    }

}
