/*
 * Runs a drag-to-place puzzle. Down picks an unplaced piece, and Update makes it follow the
 * pointer. PointerEnter on the target with the same index snaps the piece there, reparents it
 * under Image2 and counts it in Stay. When Stay reaches 20, it notifies the advertising service,
 * collects Item, closes the puzzle and sets the room to K3.
 */
using UnityEngine;
using UnityEngine.UI;

public class PazzleK3_2 : MonoBehaviour {

    public bool Drag;
    public bool Replasment;
    public int k;
    public bool[] ItemStay;
    public int Stay;
    public GameObject[] Image;
    public GameObject[] ImageStay;
    public GameObject Item;
    public GameObject OpenPazzle;
    public GameObject Image2;
    void Update()
    {
        if (Drag)
        {
            Image[k].transform.position = Input.mousePosition;
            Image[k].transform.position = Input.GetTouch(0).position;
        }

        if (Stay == 20)
        {
            GameObject.Find("Main Camera").GetComponent<AdvertiseServise>().ClickAfterPazzle();
            Item.SetActive(true);
            Item.GetComponent<Item>().ItemClick();
            OpenPazzle.SetActive(false);
            gameObject.SetActive(false);
            GameObject.Find("Main Camera").GetComponent<Room>().RoomNow = "K3";
        }
    }

    public void Down(int i)
    {
        // Placed pieces can't be picked again, so each piece adds to Stay only once.
        if (!ItemStay[i])
        {
            k = i;
            Drag = true;
        }

    }

    public void Up(int i)
    {

        Drag = false;

        // 21 serves as a no-piece value, so no target can match after release as long as no piece
        // has index 21.
        k = 21;
    }

    public void PointerEnter(int i)
    {
        // Only the dragged piece's own target accepts it; entering any other target leaves the
        // drag going.
        if (Drag && k == i)
        {
            ItemStay[k] = true;
            Stay++;
            Image[k].transform.position = ImageStay[k].transform.position;
            Image[k].transform.parent = Image2.transform;
            Drag = false;
            
        }
    }
}
