using UnityEngine;

/// <summary>
/// Counts down from 3 seconds, shaking the interface, then shows the advert and loads scene 3.
/// </summary>
public class Dead : MonoBehaviour {
    public Sprite Loading;

    public float timer = 3f;
    int _timer;

    float rand;
    bool dead=false;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            GetComponent<AudioSource>().enabled=false;
        }
        GameObject.Find("Main Camera").GetComponent<Room>().RoomNow = "K1";
        GameObject.Find("Main Camera").GetComponent<SaveAndLoading>().ExitGame();
        
	}
	
	// Update is called once per frame
	void Update () {
        
        timer -= Time.deltaTime;
        // Truncation toward zero gives 0 for timer between -1 and 1; the shaking lasts until the
        // load at 0.
        _timer = (int)timer;

        if (_timer == 0 || _timer == 1 || _timer == 2)
        {
            foreach (Transform child in GameObject.Find("Canvas").GetComponentsInChildren<Transform>())
            {
                Vector3 shake = Random.insideUnitCircle;
                if (child.name != "BackGround" && child != this.transform)
                {
                    child.localPosition += shake;
                }

            }
        }
        // The flag keeps the advert and the scene load to one call while timer stays at or below 0
        // across frames.
        if (timer <= 0 && !dead)
        {
            dead = true;
            GameObject.Find("Main Camera").GetComponent<AdvertiseServise>().AfterDead();

            Application.LoadLevel(3);
        }
 
	}
}
