/*
 * Runs a 20-slot inventory panel. While the panel is open, Update redraws the slot icons; in join
 * mode it waits until two slots have been picked, then turns fixed pairs of item names into one
 * combined item. UI handlers drive it: OpenInvent shows or hides the panel against BackRoom,
 * ClickItemInvent keeps the last two picked slots in GetItemLast and GetItem, ItemJoin turns join
 * mode on or off, and ItemClickInventHand copies the picked item into the hand display. The value
 * 21 means "no slot" for GetItem, GetItemLast, pistolSlot and bulletsSlot, because real slots run
 * from 0 to 19.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {
    public GameObject InventoryObj;

    /// <summary>
    /// Slot index i ties ItemInvent[i] (the item object, or null for an empty slot) to
    /// ButtonInvent[i] (its button) and ButtonInventLight[i] (its highlight).
    /// </summary>
    public GameObject[] ItemInvent = new GameObject[20];
    public GameObject[] ButtonInvent = new GameObject[20];
    public GameObject[] ButtonInventLight = new GameObject[20];

    public GameObject ItemInHand;
    public string _ItemInHand;
    public int i_ItemInHand;

    /// <summary>
    /// GetItem is the slot picked most recently and GetItemLast is the one picked before it; both
    /// start at the 21 "no slot" value.
    /// </summary>
    public int GetItem = 21;
    public int GetItemLast = 21;
    public bool _openInvent;
    public AudioClip Click;

    public Sprite UIMack;

    public GameObject PistolWithPatron;
    public GameObject PistolWithPatron2;
    public GameObject BurningCandle;

    public GameObject Map;

    public GameObject BackRoom;

    public GameObject[] MapPieces = new GameObject[4];

    public bool join;
    public bool usedjoin;
    public GameObject JoinButton;
    public Sprite JoinOff;
    public Sprite JoinOn;
    /// <summary>
    /// Set only when a "Пистолет 1"/"Патроны" combine succeeds; after that, the blinking hint in
    /// Update never runs again for this component.
    /// </summary>
    bool firstjoin = false;
    public AudioClip PickUp;

    float timer;

    int pistolSlot=21;
    int bulletsSlot=21;

	void Start () {
	}
	
	void Update () {
        if (_openInvent)
        {
            
            InventoryObj.SetActive(true);
            // Only occupied slots get a sprite here, so an emptied slot keeps its old icon. For
            // that reason each combine writes UIMack to the cleared button itself.
            for(int i=0;i<ButtonInvent.Length;i++){
                if(ItemInvent[i]!=null)
                {
                    ButtonInvent[i].GetComponent<Image>().sprite = ItemInvent[i].GetComponent<Item>().sprite;
                }
            }
           
            if (join)
            {
                if (!firstjoin)
                {
                    // The search runs while either index is still 21; with duplicates the
                    // highest matching slot wins.
                    if (pistolSlot == 21 || bulletsSlot == 21)
                    {
                        for (int i = 0; i < ItemInvent.Length; i++)
                        {
                            if (ItemInvent[i] != null && ItemInvent[i].GetComponent<Item>().Name == "Пистолет 1")
                            {
                                pistolSlot = i;
                            }
                            if (ItemInvent[i] != null && ItemInvent[i].GetComponent<Item>().Name == "Патроны")
                            {
                                bulletsSlot = i;
                            }
                        }
                    }
                    else
                        if (pistolSlot != 21 && bulletsSlot != 21)
                        {
                            // Half-second cycle: below 0.25 the pistol slot is lit, above it the
                            // ammunition slot, e.g. 0.1 lights pistolSlot, 0.3 lights bulletsSlot.
                            // The selected slot is never switched off.
                            timer += Time.deltaTime;
                            if (timer > 0.25)
                            {
                                if (pistolSlot != GetItem)
                                {
                                    ButtonInventLight[pistolSlot].SetActive(false);
                                }
                                ButtonInventLight[bulletsSlot].SetActive(true);
                            }

                            if (timer < 0.25)
                            {
                                ButtonInventLight[pistolSlot].SetActive(true);
                                if (bulletsSlot != GetItem)
                                {
                                    ButtonInventLight[bulletsSlot].SetActive(false);
                                }
                            }

                            if (timer > 0.5)
                            {
                                timer = 0;
                            }
                        } 
                }

                // Example: after ItemJoin sets both to 21, a click on slot 3 leaves GetItemLast at
                // 21, because the two values were equal, and sets GetItem to 3. A click on slot 7
                // then moves 3 into GetItemLast and sets GetItem to 7, so this test passes.
                // Clicking slot 3 twice sets both to 3 and also passes, but no recipe matches two
                // equal names.
                if (GetItemLast != 21 && GetItem != 21)
                {
                    
                    
                    // Join mode ends before any recipe is tried, so each join gets exactly one
                    // attempt; a pair that doesn't match just leaves join mode.
                    join=false;
                    InventLight();
                    JoinButton.GetComponent<Image>().sprite = JoinOff;

                    if (ItemInvent[GetItem] != null && ItemInvent[GetItemLast] != null)
                    {
                        if (ItemInvent[GetItem].GetComponent<Item>().Name == "Пистолет 1" || ItemInvent[GetItem].GetComponent<Item>().Name == "Патроны")
                        {
                            // This passes only when one picked slot holds "Пистолет 1" and the
                            // other holds "Патроны", in either order. Together with the outer
                            // test, a name never matches itself.
                            if (
                                ItemInvent[GetItemLast].GetComponent<Item>().Name == "Пистолет 1" && ItemInvent[GetItem].GetComponent<Item>().Name != "Пистолет 1" ||
                                ItemInvent[GetItemLast].GetComponent<Item>().Name == "Патроны" && ItemInvent[GetItem].GetComponent<Item>().Name != "Патроны")
                            {
                                firstjoin = true;

                                usedjoin = true;
                                // The result goes into the lower slot index. Example: GetItemLast
                                // 7 and GetItem 3 clear slot 7 and put PistolWithPatron in slot 3.
                                // The loop above gives slot 3 its new icon on the next frame.
                                if (GetItemLast > GetItem)
                                {
                                    ButtonInvent[GetItemLast].GetComponent<Image>().sprite = UIMack;
                                    ItemInvent[GetItemLast] = null;
                                    ItemInvent[GetItem] = PistolWithPatron;
                                }
                                else
                                {

                                    ButtonInvent[GetItem].GetComponent<Image>().sprite = UIMack;
                                    ItemInvent[GetItem] = null;
                                    ItemInvent[GetItemLast] = PistolWithPatron;
                                }

                            }


                        }
                        // usedjoin makes sure only one recipe applies per attempt; it is set back
                        // to false below.
                        if (!usedjoin)
                        {
                            if (ItemInvent[GetItem].GetComponent<Item>().Name == "Ружье" || ItemInvent[GetItem].GetComponent<Item>().Name == "Патроны2")
                            {
                                if (
                                    ItemInvent[GetItemLast].GetComponent<Item>().Name == "Ружье" && ItemInvent[GetItem].GetComponent<Item>().Name != "Ружье" ||
                                    ItemInvent[GetItemLast].GetComponent<Item>().Name == "Патроны2" && ItemInvent[GetItem].GetComponent<Item>().Name != "Патроны2")
                                {
                                    
                                    if (GetItemLast > GetItem)
                                    {
                                        ButtonInvent[GetItemLast].GetComponent<Image>().sprite = UIMack;
                                        ItemInvent[GetItemLast] = null;
                                        ItemInvent[GetItem] = PistolWithPatron2;
                                    }
                                    else
                                    {

                                        ButtonInvent[GetItem].GetComponent<Image>().sprite = UIMack;
                                        ItemInvent[GetItem] = null;
                                        ItemInvent[GetItemLast] = PistolWithPatron2;
                                    }
                                     usedjoin = true;
                                }


                            }
                        }
                        if (!usedjoin)
                        {

                            // The "Свеча"/"Спички" pair follows the same rule as the recipes
                            // above: it needs one of each name, and the result goes to the lower
                            // index as BurningCandle.
                            if (ItemInvent[GetItem].GetComponent<Item>().Name == "Свеча" || ItemInvent[GetItem].GetComponent<Item>().Name == "Спички")
                            {
                                if (
                                   ItemInvent[GetItemLast].GetComponent<Item>().Name == "Свеча" && ItemInvent[GetItem].GetComponent<Item>().Name != "Свеча" ||
                                   ItemInvent[GetItemLast].GetComponent<Item>().Name == "Спички" && ItemInvent[GetItem].GetComponent<Item>().Name != "Спички")
                                {

                                    if (GetItemLast > GetItem)
                                    {
                                        ButtonInvent[GetItemLast].GetComponent<Image>().sprite = UIMack;
                                        ItemInvent[GetItemLast] = null;
                                        ItemInvent[GetItem] = BurningCandle;
                                    }
                                    else
                                    {

                                        ButtonInvent[GetItem].GetComponent<Image>().sprite = UIMack;
                                        ItemInvent[GetItem] = null;
                                        ItemInvent[GetItemLast] = BurningCandle;
                                    }


                                }


                            }
                        }
                        // Cleared here so that the next join attempt can use any recipe again.
                        usedjoin = false;
                    }

                }
            }
         }
        else
        {
            // InventoryObj follows _openInvent every frame, so a handler's change shows on the
            // next Update.
            InventoryObj.SetActive(false);
        }

	}

    public void ItemClickInventHand()
    {
        // Does nothing in join mode. It also leaves the hand unchanged when no slot is picked (21)
        // or the picked slot is empty.
        if (!join)
        {

            ClickSource();
            if (GetItem != 21 && ItemInvent[GetItem] != null)
            {
                ItemInHand.transform.FindChild("Image").GetComponent<Image>().sprite = ItemInvent[GetItem].GetComponent<Item>().sprite;
                _ItemInHand = ItemInvent[GetItem].GetComponent<Item>().Name;
                i_ItemInHand = GetItem;
            }
        }
    }
    /// <summary>
    /// BackRoom is shown when the inventory closes and hidden when it opens, so only one of the two
    /// is visible.
    /// </summary>
    public void OpenInvent()
    {
        
        ClickSource();
        if (_openInvent == true)
        {
            _openInvent = false;
            BackRoom.SetActive(true);
        }
        else
        {
            
            BackRoom.SetActive(false);
            _openInvent = true;
        }
    }

    public void ClickItemInvent(int i)
    {
        ClickSource();
        if (!join)
        {
            // In join mode the earlier highlight stays on, so both picked slots stay lit until the
            // combine step calls InventLight.
            InventLight();
        }
        ButtonInventLight[i].SetActive(true);
        // GetItem moves into GetItemLast only when the two differ. This is why, after ItemJoin
        // resets both to 21, the first pick leaves GetItemLast at 21.
        if (GetItemLast != GetItem)
        {
            GetItemLast = GetItem;
        }
        GetItem = i;
        if(ItemInvent[i]!=null)
        {
        // This checks the GameObject name, not Item.Name. A map item closes the inventory and
        // shows each piece whose MapNumber flag is true, with flag a matching MapPieces[a]; pieces
        // whose flag is false keep their current state.
        if(ItemInvent[i].name=="Map")
        {
            BackRoom.SetActive(true);
            _openInvent=false;
            Map.SetActive(true);
            for(int a=0;a<ItemInvent[i].GetComponent<MapItem>().MapNumber.Length;a++)
            {
                if(ItemInvent[i].GetComponent<MapItem>().MapNumber[a]==true)
                {
                    MapPieces[a].SetActive(true);
                }
            }
           
        }
        }
    }

    /// <summary>
    /// Turning join mode on clears both picks to 21, so the next two clicks form the pair. Turning
    /// it off only clears the highlights and leaves GetItem and GetItemLast as they were.
    /// </summary>
    public void ItemJoin()
    {
        ClickSource();
        if (!join)
        {
            
            join = true;
            GetItemLast = 21;
            GetItem = 21;

            InventLight();
            JoinButton.GetComponent<Image>().sprite = JoinOn;
        }
        else
        {
            JoinButton.GetComponent<Image>().sprite = JoinOff;
            join = false;

            InventLight();
        }
    }

    public void ExitMap()
    {
        Map.SetActive(false); 
    }
    public void InventLight()
    {

        // Switches off every highlight found by the "ButtonInventLight" tag, not just the
        // ButtonInventLight array entries.
        foreach (GameObject buttonLight in GameObject.FindGameObjectsWithTag("ButtonInventLight"))
        {
            if (buttonLight.active == true)
            {
                buttonLight.SetActive(false);
            }
        }
    }

    public void MapOpen()
    {
        // Unlike a map-item click, this shows all four pieces without checking any MapNumber
        // flags.
        Map.SetActive(true);
        for (int i = 0; i < 4;i++ )
        {
            MapPieces[i].SetActive(true); 
        }
    }
    public void ClickSource()
    {
        // The clip still plays when the "Sound" preference is "off", but at volume 0; any other
        // value plays it at full volume.
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            AudioSource.PlayClipAtPoint(Click, transform.position, 0);
        }
        else
        {
            AudioSource.PlayClipAtPoint(Click, transform.position,1f);
        }
    }

}
