/*
 * Animates a picked-up scene item into an inventory slot. ItemClick first moves a chain of guide
 * arrows along for certain item names. It then stores ObjResourse in the first empty slot of the
 * Inventory on the main camera, plays the pickup sound, swaps the sprite and sets Use. From then
 * on Update flies the object to the screen centre while growing it, then to InventoryTransform
 * while shrinking it, and destroys it on arrival.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {

    public string Name;
    public Sprite sprite;
    public GameObject ObjResourse;
    public Transform InventoryTransform;
    public AudioClip PickUp;
    public GameObject Arrow1, Arrow2, Arrow3;
    private float timer;
    private Animator anim;
    private Vector3 CenterScreen;
    private bool moveInvent;
    private bool Use;

    void Start() {
        // Integer division truncates odd sizes, so a width of 1081 gives 540.
        CenterScreen = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // Any clip set in the inspector is replaced by the one held by the Inventory on the object
        // named Main Camera.
        PickUp = GameObject.Find("Main Camera").GetComponent<Inventory>().PickUp;
    }
    void Update() {

        if (Use == true) {
            // Once the item is within 0.1 of the centre, moveInvent latches true and is never
            // cleared, so the item never returns to the growing phase.
            if (Vector3.Distance(gameObject.transform.position, CenterScreen) < 0.1f) {
                moveInvent = true;
            }
            else if (moveInvent == false) {
                // A factor of 0.1 each frame covers a tenth of the remaining gap, so 100 px away
                // becomes 90, then 81, and the speed depends on frame rate.
                gameObject.transform.position = Vector2.Lerp(gameObject.transform.position, CenterScreen, 0.1f);
                GetComponent<RectTransform>().sizeDelta += new Vector2(2, 2);
            }
            if (moveInvent == true) {
                gameObject.transform.position = Vector2.Lerp(gameObject.transform.position, InventoryTransform.position, 0.1f);
                GetComponent<RectTransform>().sizeDelta -= new Vector2(3, 3);
                // The looser threshold of 1 is used here because the geometric approach never
                // lands exactly on the slot.
                if (Vector3.Distance(gameObject.transform.position, InventoryTransform.position) < 1f) {
                    Destroy(gameObject);
                }
            }
        }
    }
    public void ItemClick() {
        // The names are compared as they stand, and each pickup clears one arrow and shows the
        // next: Arrow1 gives way to Arrow2, Arrow2 to Arrow3, and the last name removes Arrow3.
        if (Name == "Топор") {
            Destroy(Arrow1);
            if (Arrow2 != null)
                Arrow2.SetActive(true);
        }
        if (Name == "КлючКрасный") {
            Destroy(Arrow2);
            if (Arrow3 != null)
                Arrow3.SetActive(true);
        }
        if (Name == "Спички") {
            if (Arrow3 != null)
                Destroy(Arrow3);
        }
        var player = GameObject.FindGameObjectWithTag("MainCamera");
        // If every slot is filled the loop finds nothing, so no sound plays, Use stays false and
        // the item stays where it is.
        for (int i = 0; i < player.GetComponent<Inventory>().ItemInvent.Length; i++) {
            if (player.GetComponent<Inventory>().ItemInvent[i] == null) {
                player.GetComponent<Inventory>().ItemInvent[i] = ObjResourse;
                if (PickUp != null && PlayerPrefs.GetString("Sound") == "on") {
                    AudioSource.PlayClipAtPoint(PickUp, transform.position, 0.2f);
                }
                GetComponent<Image>().sprite = sprite;
                Use = true;
                // Disabling the button stops a second click from storing the item in another slot.
                gameObject.GetComponent<Button>().enabled = false;
                break;
            }
        }
    }
}
