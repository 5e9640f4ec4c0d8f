/*
 * Runs a timed encounter. While the countdown shown in TimeDead runs, the player must click the
 * monster holding the item named ItemOfDead. A correct click marks the monster dead and reveals
 * and collects the optional reward Item and Map piece. The next Update records the death for its
 * Room in SaveAndLoading, discards the used item, plays a sound and hides the monster. If the
 * countdown reaches zero first, the Dead object is shown instead.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Monster : MonoBehaviour {

    public string ItemOfDead;
    public GameObject Player;
    public GameObject Dead;
    public GameObject Item;
    public GameObject Map;
    public float DeathTimer = 6;
    public GameObject TimeDead;
    public AudioClip DeadSound;
    public string Room;
    private bool dead;
    int timer = 6;

    void Start () 
	{
	}
	void Update () 
	{
        // This check runs every frame and can only switch the audio off, never back on.
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            GetComponent<AudioSource>().enabled = false;
        }
        // This branch runs only once, because it ends by deactivating the object, which stops
        // Update.
        if (dead)
        {
            if (Room == "T2")
            {
                GameObject.Find("Main Camera").GetComponent<SaveAndLoading>().MonsterT2Dead = true;
            }
            if (Room == "T3")
            {
                GameObject.Find("Main Camera").GetComponent<SaveAndLoading>().MonsterT3Dead = true;
            }
            if (Room == "K2")
            {
                GameObject.Find("Main Camera").GetComponent<SaveAndLoading>().MonsterK2Dead = true;
            }
            if (Room == "K3")
            {
                GameObject.Find("Main Camera").GetComponent<SaveAndLoading>().MonsterK3Dead = true;
            }
            if (Room == "T1")
            {
                GameObject.Find("Main Camera").GetComponent<SaveAndLoading>().MonsterT1Dead = true;
            }
            FindObjectOfType<Room>().DestroyUsedItem();
            if (DeadSound != null && PlayerPrefs.GetString("Sound") == "on")
            {
                AudioSource.PlayClipAtPoint(DeadSound, gameObject.transform.position, 1);
            }
            TimeDead.GetComponent<Text>().text = "";
            gameObject.SetActive(false);
        }
        else if (timer != 0)
        {
            DeathTimer -= Time.deltaTime;
            // The cast truncates, so starting from 6 the first frame shows 5, and a value of 0.9
            // shows 0. Once timer is 0, the next frame takes the failure branch.
            timer = (int)DeathTimer;
            TimeDead.GetComponent<Text>().text = Convert.ToString(timer);
        }
        else
        {
            TimeDead.GetComponent<Text>().text = "";
            // The timer stays at 0, so this branch repeats every frame until the object is
            // disabled.
            Dead.SetActive(true);
        }
    }

	public void ClickMonster()
	{
        // The held item is compared by its name string, through the Inventory on Player.
        if (Player.GetComponent<Inventory>()._ItemInHand == ItemOfDead)
        {
            GameObject.Find("Main Camera").GetComponent<AdvertiseServise>().DeadMonster();
            TimeDead.GetComponent<Text>().text = "";
            dead = true;
            if (Item != null)
            {
                Item.SetActive(true);
                Item.GetComponent<Item>().ItemClick();
            }
            if (Map != null)
            {
                Map.SetActive(true);
                Map.GetComponent<MapItem>().ItemClick();
            }
            // The countdown is reset so that a later enable starts again from six seconds.
            DeathTimer = 6f;
            timer = 6;
            TimeDead.GetComponent<Text>().text = "";
        }

	}

    public void OnDisable()
    {
        DeathTimer = 6f;
        timer = 6;
        TimeDead.GetComponent<Text>().text = "";
    }
}
