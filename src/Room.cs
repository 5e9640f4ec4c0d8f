/*
 * Drives room navigation: RoomNow holds the current room or open overlay code, and each transition
 * swaps the background sprite, toggles the item group GameObjects and usually calls
 * SaveAndLoading.ExitGame. Locked doors and props read the held item's name from the Inventory
 * component on the same object. When it matches, they consume the item with DestroyUsedItem and
 * mostly set a flag that keeps the door open afterwards. Start restores the saved room when
 * continuing, ButtonBack walks one step back from any room or overlay, and Update finishes effects
 * that span frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class Room : MonoBehaviour
{
    //  <Backgrounds>
    public GameObject BackGround;
    public GameObject ItemT1;
    public GameObject ItemK1;
    public GameObject ItemT2;
    public GameObject ItemT3;
    public GameObject ItemK2;
    public GameObject ItemK3;
    public GameObject ItemP;
    /// <summary>
    /// Sub-views of K2: indexes 0, 1 and 2 belong to K2_1, K2_2 and K2_3, and each navigation step
    /// deactivates the old view and activates the new one.
    /// </summary>
    public GameObject[] ItemK2_mini = new GameObject[3];
    //  </Backgrounds>

    public GameObject DoorK1_T2close;
    public GameObject DoorK1_T2open;
    public GameObject K1Entry;
    //  <Sounds>
    public AudioClip DoorT1_K1Audio;
    public GameObject Люк;
    public Sprite ЛюкОткрытый;
    public GameObject Патроны;
    public AudioClip ЛюкОткрытыйЗвук;
    public AudioClip ЛюкЗакрытыйЗвук;
    public AudioClip SoundsCloseDoor;
    public AudioClip K1_T2Topor;
    public AudioClip Click;

    //  </Sounds>

    public Sprite T1;
    public Sprite T1OpenChest;
    public Sprite T1OpenP;
    public Sprite K1;
    public Sprite K1_2;
    public Sprite T2;
    public Sprite T3;
    public Sprite K3;
    public Sprite P;

    public Sprite K2_1;
    public Sprite K2_2;
    public Sprite K2_3;

    /// <summary>
    /// Either a room code (T1, K1, T2, T3, K2_1, K2_2, K2_3, K3, P) or an overlay code (PazzleT2,
    /// PictureK1, PazzleK2, PazzleK3); ButtonBack and Update branch on it, and PazzleT2 also writes
    /// it.
    /// </summary>
    public string RoomNow;
    public bool ЛюкОткрыт;

    public GameObject T2Pazzle;
    public GameObject K2Pazzle;
    public GameObject K3Pazzle;
    public GameObject K1Picture;
    public Sprite K1PictureTrue;
    /// <summary>
    /// In this class only Map[0] is touched, revealed together with the ammo when the hatch opens.
    /// </summary>
    public GameObject[] Map = new GameObject[4];
    public GameObject KeyBlue;
    public GameObject Map2;


    public bool ChestHold1Open;
    public bool ChestHold;
    /// <summary>
    /// Seconds since the chest was opened; Update uses it to delay Map2.
    /// </summary>
    float timer;

    /// <summary>
    /// Once set, these flags let later clicks pass through the door without the key.
    /// </summary>
    public bool DoorT3Open;
    public bool DoorK2Open;
    public bool DoorK3Open;
    public bool DoorPOpen;
    public bool DoorK1_T2;
    public bool StairK2;
    public bool K1PictureUsed;

    public void Start()
    {
        // Only a continued game restores the room; otherwise, or for a saved room with no branch
        // below (such as T1), the objects keep their scene state.
        if(PlayerPrefs.GetString("Game") == "Continue")
        {
            Image _Backround = BackGround.GetComponent<Image>();
            if(PlayerPrefs.GetString("RoomNow") == "K1")
            {
                RoomNow = "K1";
                _Backround.sprite = K1;
                ItemK1.SetActive(true);
                K1Entry.SetActive(true);
                ItemT1.SetActive(false);
            }
            if (PlayerPrefs.GetString("RoomNow") == "T2")
            {
                RoomNow = "T2";
                _Backround.sprite = T2;
                ItemT1.SetActive(false);
                ItemT2.SetActive(true);
            }
            if (PlayerPrefs.GetString("RoomNow") == "T3")
            {
                RoomNow = "T3";
                _Backround.sprite = T3;
                ItemT1.SetActive(false);
                ItemT3.SetActive(true);
            }
            if (PlayerPrefs.GetString("RoomNow") == "K3")
            {
                _Backround.sprite = K3;
                RoomNow = "K3";
                ItemT1.SetActive(false);
                ItemK3.SetActive(true);
            }
            if (PlayerPrefs.GetString("RoomNow") == "P")
            {
                _Backround.sprite = P;
                RoomNow = "P";
                ItemT1.SetActive(false);
                ItemP.SetActive(true);
            }
            // The K2 rooms share ItemK2; K2_2 and K2_3 also move the active mini view away from
            // index 0.
            if(PlayerPrefs.GetString("RoomNow") == "K2_1" )
            {
                _Backround.sprite = K2_1;
                RoomNow = "K2_1";
                ItemT1.SetActive(false);
                ItemK2.SetActive(true);
            }
            if (PlayerPrefs.GetString("RoomNow") == "K2_2")
            {
                _Backround.sprite = K2_2;
                RoomNow = "K2_2";
                ItemT1.SetActive(false);
                ItemK2.SetActive(true);
                ItemK2_mini[1].SetActive(true);
                ItemK2_mini[0].SetActive(false);
            }
            if (PlayerPrefs.GetString("RoomNow") == "K2_3")
            {
                _Backround.sprite = K2_3;
                RoomNow = "K2_3";
                ItemT1.SetActive(false);
                ItemK2.SetActive(true);
                ItemK2_mini[2].SetActive(true);
                ItemK2_mini[0].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Empties the inventory slot at i_ItemInHand and resets both the hand image and that slot's
    /// button to the UIMack sprite. Callers must invoke it while i_ItemInHand still points at the
    /// used item.
    /// </summary>
    public void DestroyUsedItem()
    {
        GetComponent<Inventory>().ItemInvent[GetComponent<Inventory>().i_ItemInHand] = null;

        // Clearing the name stops later checks in the same click or frame from matching the item
        // again.
        GetComponent<Inventory>()._ItemInHand = string.Empty;
        GetComponent<Inventory>().ItemInHand.transform.FindChild("Image").GetComponent<Image>().sprite = GetComponent<Inventory>().UIMack;
        GetComponent<Inventory>().ButtonInvent[GetComponent<Inventory>().i_ItemInHand].GetComponent<Image>().sprite = GetComponent<Inventory>().UIMack;

    }

  #region Переходы между комнатами

    /// <summary>
    /// Unlike the other doors, this one needs no item, and it also notifies AdvertiseServise.
    /// </summary>
    public void DoorT1_K1()
    {
        GetComponent<AdvertiseServise>().ClickAfterPazzle();
        ClickSource(DoorT1_K1Audio);
        RoomNow = "K1";
        BackGround.GetComponent<Image>().sprite = K1;
        ItemK1.SetActive(true);
        K1Entry.SetActive(true);
        ItemT1.SetActive(false);
        GetComponent<SaveAndLoading>().ExitGame();
    }

    /// <summary>
    /// The axe only swaps the closed door for the open one; entering T2 is done by DoorK1_T2Open.
    /// </summary>
    public void DoorK1_T2Close()
    {
        if (GetComponent<Inventory>()._ItemInHand == "Топор")
        {
            ClickSource(K1_T2Topor);
            DoorK1_T2close.SetActive(false);
            DoorK1_T2open.SetActive(true);
            DestroyUsedItem();
            DoorK1_T2 = true;
        }
        else
        {
            ClickSource(SoundsCloseDoor);
        }
    }

    public void DoorK1_T2Open()
    {
        RoomNow = "T2";
        BackGround.GetComponent<Image>().sprite = T2;
        ItemK1.SetActive(false);
        K1Entry.SetActive(false);
        ItemT2.SetActive(true);
        GetComponent<SaveAndLoading>().ExitGame();
    }

    public void DoorK1_T3()
    {
        // Worked case: holding "Ключ зеленый" consumes the key and sets DoorT3Open, and the next
        // check then enters T3 in the same click. Later clicks enter with any item or none.
        if(GetComponent<Inventory>()._ItemInHand == "Ключ зеленый")
        {
            DestroyUsedItem();
            DoorT3Open = true;
        }
        if (DoorT3Open)
        {
            ClickSource(DoorT1_K1Audio);
            RoomNow = "T3";
            BackGround.GetComponent<Image>().sprite = T3;
            ItemK1.SetActive(false);
            K1Entry.SetActive(false);
            ItemT3.SetActive(true);
            GetComponent<SaveAndLoading>().ExitGame();
        }
        else
        {
            ClickSource(SoundsCloseDoor);
        }
    }

    public void DoorT2_K2()
    {
        // Same unlock-then-enter pattern as DoorK1_T3, keyed on "Ключ желтый".
        if (GetComponent<Inventory>()._ItemInHand == "Ключ желтый")
        {
            DestroyUsedItem();
            DoorK2Open = true;
        }
        if (DoorK2Open)
        {
            BackGround.GetComponent<Image>().sprite = K2_1;

            ClickSource(DoorT1_K1Audio);
            RoomNow = "K2_1";
            ItemT2.SetActive(false);
            ItemK2.SetActive(true);
            GetComponent<SaveAndLoading>().ExitGame();
        }
        else
        {
            ClickSource(SoundsCloseDoor);
        }
    }

    public void DoorT3_K3()
    {
        // Same pattern again, keyed on "Ключ золотой".
        if (GetComponent<Inventory>()._ItemInHand == "Ключ золотой")
        {
            DestroyUsedItem();

            DoorK3Open = true;
        }
        if (DoorK3Open)
        {
            BackGround.GetComponent<Image>().sprite = K3;

            ClickSource(DoorT1_K1Audio);
            RoomNow = "K3";
            ItemT3.SetActive(false);
            ItemK3.SetActive(true);
            GetComponent<SaveAndLoading>().ExitGame();
        }
        else
        {
            ClickSource(SoundsCloseDoor);
        }
    }

    /// <summary>
    /// Moves between K2 sub-views without leaving K2: only the background and the active mini view
    /// change.
    /// </summary>
    public void K2_1_K2_2()
    {
        BackGround.GetComponent<Image>().sprite = K2_2;

        ClickSource(Click);
        RoomNow = "K2_2";
        ItemK2_mini[0].SetActive(false);
        ItemK2_mini[1].SetActive(true);
        GetComponent<SaveAndLoading>().ExitGame();
    }

    public void K2_2_K2_3()
    {
        BackGround.GetComponent<Image>().sprite = K2_3;

        ClickSource(Click);
        RoomNow = "K2_3";
        ItemK2_mini[1].SetActive(false);
        ItemK2_mini[2].SetActive(true);
        GetComponent<SaveAndLoading>().ExitGame();
    }

    public void K2_1_K2_3()
    {
        BackGround.GetComponent<Image>().sprite = K2_3;

        ClickSource(Click);
        RoomNow = "K2_3";
        ItemK2_mini[0].SetActive(false);
        ItemK2_mini[2].SetActive(true);
        GetComponent<SaveAndLoading>().ExitGame();
    }

    /// <summary>
    /// Branches are plain ifs, and each target code is tested above the branch that sets it, so one
    /// click moves at most one step. For example, "PazzleK3" becomes "K3" after the K3 branch has
    /// already been passed, so it does not continue to T3. Moving a branch above its target would
    /// chain several steps in one click.
    /// </summary>
    public void ButtonBack()
    {
        ClickSource(Click);
        if (RoomNow == "K1")
        {
            BackGround.GetComponent<Image>().sprite = T1;
            ItemK1.SetActive(false);
            K1Entry.SetActive(false);
            ItemT1.SetActive(true);
            RoomNow = "T1";
        }
        if (RoomNow == "T2")
        {
            BackGround.GetComponent<Image>().sprite = K1;
            ItemK1.SetActive(true);
            K1Entry.SetActive(true);
            ItemT2.SetActive(false);
            RoomNow = "K1";
        }
        // Overlay codes return to a fixed parent room and only hide the overlay, since opening it
        // never changed the background.
        if (RoomNow == "PazzleT2")
        {
            RoomNow = "T2";
            T2Pazzle.SetActive(false);
        }
        if (RoomNow == "PictureK1")
        {
            K1Entry.SetActive(true);
            RoomNow = "K1";
            K1Picture.SetActive(false);
         }
        if (RoomNow == "T3")
        {
            BackGround.GetComponent<Image>().sprite = K1;
            ItemK1.SetActive(true);
            K1Entry.SetActive(true);
            ItemT3.SetActive(false);
            RoomNow = "K1";
        }

        if (RoomNow == "K2_1")
        {
            BackGround.GetComponent<Image>().sprite = T2;
            ItemK2.SetActive(false);
            ItemT2.SetActive(true);
            RoomNow = "T2";
        }
        if (RoomNow == "K2_2")
        {
            BackGround.GetComponent<Image>().sprite = K2_1;
            ItemK2_mini[1].SetActive(false);
            ItemK2_mini[0].SetActive(true);
            RoomNow = "K2_1";
        }
        if (RoomNow == "K2_3")
        {
            BackGround.GetComponent<Image>().sprite = K2_1;
            ItemK2_mini[2].SetActive(false);
            ItemK2_mini[0].SetActive(true);
            RoomNow = "K2_1";
        }
        if (RoomNow == "PazzleK2")
        {
            RoomNow = "K2_3";
            K2Pazzle.SetActive(false);
        }
        if (RoomNow == "K3")
        {
            RoomNow = "T3";
            ItemT3.SetActive(true);
            ItemK3.SetActive(false);
            BackGround.GetComponent<Image>().sprite = T3;
        }
        if (RoomNow == "PazzleK3")
        {
            RoomNow = "K3";
            K3Pazzle.SetActive(false);
        }
        if (RoomNow == "P")
        {
            RoomNow = "T1";
            ItemT1.SetActive(true);
            ItemP.SetActive(false);
            BackGround.GetComponent<Image>().sprite = T1;
        }
        // Runs on every back click, even when RoomNow matched no branch.
        GetComponent<SaveAndLoading>().ExitGame();
    }
#endregion

  

    public void ЛюкOpen()
    {
        // Acts only while the hatch is closed; once it is open, clicks give no sound or effect.
        if (!ЛюкОткрыт)
        {
            if (GetComponent<Inventory>()._ItemInHand == "КлючКрасный")
            {
                DestroyUsedItem();
                ClickSource(ЛюкОткрытыйЗвук);
                
                Люк.GetComponent<Image>().sprite = ЛюкОткрытый;
                Патроны.SetActive(true);
                Map[0].SetActive(true);
                ЛюкОткрыт = true;
                GetComponent<Inventory>()._ItemInHand = string.Empty;
                GetComponent<SaveAndLoading>().ExitGame();
            }
            else
            {
                ClickSource(ЛюкЗакрытыйЗвук);
            }

        }
    }

    /// <summary>
    /// Setting an overlay code makes the next ButtonBack close the overlay instead of leaving the
    /// room.
    /// </summary>
    public void PuzzleT2()
    {
        ClickSource(Click);
        T2Pazzle.SetActive(true);
        RoomNow = "PazzleT2";
    }

    public void PictureK1()
    {
        ClickSource(Click);
        if (GetComponent<Inventory>()._ItemInHand == "Зажженная свеча")
        {
            DestroyUsedItem();
            K1Picture.GetComponent<Image>().sprite = K1PictureTrue;
            K1PictureUsed = true;
            // Reassigning K1 makes every later switch to K1, including ButtonBack and DoorT1_K1,
            // show the revealed background.
            K1 = K1_2;
            BackGround.GetComponent<Image>().sprite = K1;
        }
        // The picture opens whether or not the candle was used; K1Entry is hidden while it shows
        // and is restored by ButtonBack.
        K1Picture.SetActive(true);
        K1Entry.SetActive(false);
        RoomNow = "PictureK1";
    }

    public void StairsK2()
    {
        ClickSource(Click);
        // Works once: after StairK2 is set, further clicks only play the click sound.
        if (!StairK2 && GetComponent<Inventory>()._ItemInHand == "Лестница")
        {
            GetComponent<SaveAndLoading>().UsedStairs = true;
            DestroyUsedItem();
            StairK2 = true;
            // FindChild returns null when no child of that name exists, so both mini views need a
            // child named "Лестница" or this throws.
            ItemK2_mini[1].transform.FindChild("Лестница").gameObject.SetActive(true);
            ItemK2_mini[0].transform.FindChild("Лестница").gameObject.SetActive(true);
        }
    }

    public void PazzleK2()
    {
        ClickSource(Click);
        K2Pazzle.SetActive(true);
        RoomNow = "PazzleK2";
    }

    public void PazzleK3()
    {
        ClickSource(Click);
        K3Pazzle.SetActive(true);
        RoomNow = "PazzleK3";
    }

    public void ChestHold1()
    {
        // This unbraced if covers the whole inner if/else, so once T1 is the open-chest sprite,
        // further clicks do nothing, not even the closed sound.
        if(T1 != T1OpenChest)
        if (GetComponent<Inventory>()._ItemInHand == "Ключ от сундука")
        {
            DestroyUsedItem();
            ClickSource(ЛюкОткрытыйЗвук);
            T1 = T1OpenChest;
            BackGround.GetComponent<Image>().sprite = T1;
            ChestHold1Open = true;
            // Starts the half-second timer in Update that then activates Map2 and calls its
            // ItemClick.
            ChestHold = true;
            KeyBlue.SetActive(true);
            KeyBlue.GetComponent<Item>().ItemClick();
            GetComponent<SaveAndLoading>().ExitGame();
        }
        else
        {
            ClickSource(ЛюкЗакрытыйЗвук);
        }
    }

    /// <summary>
    /// The first click with the blue key only unlocks the door; entering P takes a second click.
    /// </summary>
    public void DoorT1_P()
    {
        if(!DoorPOpen)
        {
            if (GetComponent<Inventory>()._ItemInHand == "Ключ синий")
            {
                DestroyUsedItem();
                DoorPOpen = true;
                // Swapping T1 keeps the open door visible whenever the player returns to T1.
                T1 = T1OpenP;
                BackGround.GetComponent<Image>().sprite = T1;
                GetComponent<SaveAndLoading>().ExitGame();
                
            }
            else
            {
                ClickSource(SoundsCloseDoor);
            }
        }
        else
        {
            BackGround.GetComponent<Image>().sprite = P;
            ClickSource(DoorT1_K1Audio);
            RoomNow = "P";
            ItemT1.SetActive(false);
            ItemP.SetActive(true);
            GetComponent<SaveAndLoading>().ExitGame();
        }
    }

    void Update()
    {
        // Using the candle is also checked every frame while the picture is open, so selecting the
        // candle while viewing the picture applies it without another click.
        if (RoomNow == "PictureK1" && K1Picture.GetComponent<Image>().sprite != K1PictureTrue)
            if(GetComponent<Inventory>()._ItemInHand == "Зажженная свеча")
            {
                DestroyUsedItem();
                K1Picture.GetComponent<Image>().sprite = K1PictureTrue;
                K1PictureUsed = true;
                K1 = K1_2;
                BackGround.GetComponent<Image>().sprite = K1;
            }
        // Example: at 60 frames per second, timer passes 0.5 after about 30 frames. Resetting it
        // and clearing ChestHold makes the reveal run once per chest opening.
        if (ChestHold)
        {
            timer += Time.deltaTime;
                if (timer > 0.5f)
                {
                    timer = 0;
                    Map2.SetActive(true);
                    Map2.GetComponent<MapItem>().ItemClick();
                    ChestHold = false;
                }
           
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name, so the clip passed in is played. "off" plays
    /// it at volume 0, and any other setting plays it at full volume.
    /// </summary>
    public void ClickSource(AudioClip Click)
    {
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            AudioSource.PlayClipAtPoint(Click, transform.position, 0);
        }
        else
        {
            AudioSource.PlayClipAtPoint(Click, transform.position, 1);
        }



    }
}
