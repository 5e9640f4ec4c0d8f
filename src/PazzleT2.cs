/*
 * Shows the Open control only while all eight flags, which PazzleT2Trigger sets, are true.
 * Clicking Open closes the puzzle, returns the room to T2 and activates Saber, then calls its
 * ItemClick.
 */
using UnityEngine;

public class PazzleT2 : MonoBehaviour {

    public GameObject Saber;
    public GameObject Cam;
    public GameObject ButtonPazzle;
    public GameObject Open;
    public AudioClip Click;


    public bool[] _1 = new bool[2];
    public bool[] _2 = new bool[2];
    public bool[] _3 = new bool[2];
    public bool[] _4 = new bool[2];


    
    // Update is called once per frame
    void Update () {
        // Re-evaluated every frame, so Open disappears again as soon as any piece leaves its
        // target.
        if(_1[0] && _1[1] && _2[0] && _2[1] && _3[0] && _3[1] && _4[0] && _4[1])
        {
            Open.SetActive(true);
        }
        else
        {
            Open.SetActive(false);
        }
	}


    public void OpenClick()
    {
        GameObject.Find("Main Camera").GetComponent<AdvertiseServise>().ClickAfterPazzle();
        if (PlayerPrefs.GetString("Sound") == "on")
        {
            AudioSource.PlayClipAtPoint(Click, transform.position);
        }
        Destroy(ButtonPazzle);
        gameObject.SetActive(false);
        // Without this, RoomNow would still hold "PazzleT2" after the puzzle is hidden.
        Cam.GetComponent<Room>().RoomNow = "T2";
        Saber.SetActive(true);
        Saber.GetComponent<Item>().ItemClick();
    }

    public void VolueChande()
    {

    }
}
