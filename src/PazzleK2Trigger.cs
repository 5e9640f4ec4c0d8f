/*
 * Reacts to the collider named Отмычка. While that collider is inside, the belts show the taut
 * sprite and the Open button is visible; when it leaves, both are restored. OpenClick, from that
 * button, notifies the advertising service, plays a click when sound is on, shows the torn sprite
 * and sets openPazzle, which PazzleK2 polls to finish the puzzle.
 */
using UnityEngine;
using UnityEngine.UI;
public class PazzleK2Trigger : MonoBehaviour {

    public GameObject Open;
    public GameObject Belts;
    public Sprite BeltsSpriteНатянутые;
    public Sprite BeltsSprite;
    public Sprite BeltsSpriteПорванные;
    public bool openPazzle;
    public AudioClip Click;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Отмычка")
        {
            Belts.GetComponent<Image>().sprite = BeltsSpriteНатянутые;
            Open.SetActive(true);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "Отмычка")
        {
            Belts.GetComponent<Image>().sprite = BeltsSprite;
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
        Belts.GetComponent<Image>().sprite = BeltsSpriteПорванные;
        openPazzle = true;
    }
}
