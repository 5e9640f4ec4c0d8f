/*
 * Collects map pieces into one shared map slot of the Inventory. ItemClick either marks piece
 * Number on a map object already in the inventory, or puts ObjResourse into a free slot and marks
 * it there. The piece flags live on the stored object's MapItem, not on this one. Update then
 * plays the same centre-then-slot flight as Item. When piece 3 lands, it opens the map and enables
 * LastSceneLoad on the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapItem : MonoBehaviour {
    public int Number;
    public Transform InventoryTransform;
    public GameObject ObjResourse;
    public GameObject Map;
	/// <summary>
	/// Indexed by Number, so Number must lie between 0 and 3.
	/// </summary>
	public bool[] MapNumber = new bool[4];
	private int k;
    private Vector3 CenterScreen;

    private bool moveInvent;
    private bool Use;

    void Start()
    {
        CenterScreen = new Vector3(Screen.width / 2, Screen.height / 2, 0);
    }
    void Update()
    {
        if (Use == true)
        {
            if (Vector3.Distance(gameObject.transform.position, CenterScreen) < 0.1f)
            {
                moveInvent = true;
            }

            else if (moveInvent == false)
            {
                gameObject.transform.position = Vector2.Lerp(gameObject.transform.position, CenterScreen, 0.1f);
                GetComponent<RectTransform>().sizeDelta += new Vector2(2, 2);
            }
            if (moveInvent == true)
            {
                gameObject.transform.position = Vector2.Lerp(gameObject.transform.position, InventoryTransform.position, 0.1f);
                GetComponent<RectTransform>().sizeDelta -= new Vector2(3, 3);
                if (Vector3.Distance(gameObject.transform.position, InventoryTransform.position) < 1f)
                {
                    // Only piece 3 ends the sequence; when any other piece arrives, only the
                    // flying copy is destroyed.
                    if(Number==3)
                    {
                        FindObjectOfType<Inventory>().MapOpen();
                        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<LastSceneLoad>().enabled=true;
                    }
                    Destroy(gameObject);
                }
            }
        }
    }

	public void ItemClick() {
		var player = GameObject.FindGameObjectWithTag("MainCamera");
		// If there is no map and no qualifying free slot, Use stays false and nothing flies.
		for (int i = 0; i < player.GetComponent<Inventory> ().ItemInvent.Length; i++) {
			// An existing map is recognised by its GameObject name Map, and it takes priority over
			// a free slot only if it appears at an earlier index.
			if (player.GetComponent<Inventory> ().ItemInvent [i] != null && player.GetComponent<Inventory> ().ItemInvent [i].name=="Map") {
				player.GetComponent<Inventory> ().ItemInvent [i].GetComponent<MapItem> ().MapNumber [Number] = true;
				k = i;
                Use = true;
				break;
			}

			// Slots past the end count as free, so the last one or two slots can still take the map.
			else if (player.GetComponent<Inventory> ().ItemInvent [i] == null && (i + 1 >= player.GetComponent<Inventory> ().ItemInvent.Length || player.GetComponent<Inventory> ().ItemInvent [i + 1] == null) && (i + 2 >= player.GetComponent<Inventory> ().ItemInvent.Length || player.GetComponent<Inventory> ().ItemInvent [i + 2] == null)) {
				// With 5 slots where slots 3 and 4 are empty, i = 3 passes: slot 4 is null and
				// index 5 is past the end, so the map goes into slot 3.
				k = i;
				player.GetComponent<Inventory> ().ItemInvent [i] = ObjResourse;
				player.GetComponent<Inventory> ().ItemInvent [i].GetComponent<MapItem> ().MapNumber [Number] = true;
                Use = true;
                break;
			}
		}
	}

}
