/*
 * Saves and restores one game run's progress to SaveItem.xml under Application.persistentDataPath.
 * ExitGame collects item names, map pieces and door, chest, monster and puzzle flags from the
 * Inventory and Room components on the same GameObject and from this component's own flags. It
 * stores them as 0/1 ints in an ItemSave and writes that over the file. The "Game" PlayerPrefs key
 * is set to "Continue" only once a save is written. When Start sees that key, LoadItem reads the
 * file and replays each flag onto the scene, refills the inventory by item name, and then calls
 * ExitGame to write the restored state back.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Every GetComponent call here expects Room and Inventory on this same GameObject; if either is
/// missing, GetComponent returns null and ExitGame or LoadItem throws at its first use.
/// </summary>
public class SaveAndLoading : MonoBehaviour {

	public GameObject[] ItemInvent; //Сет каждого предмета в игре

	public GameObject[] ItemInScene; //Сет всех предметов в игрв которые можно подобрать

	public GameObject[] Monsters; //Сет всех монстров

	public GameObject[] Map; //Сет частей карты

	public GameObject PazzleT2;

	/// <summary>
	/// ExitGame saves each flag as 1 or 0. LoadItem sets a flag to true when its saved value is 1
	/// and never sets one back to false.
	/// </summary>
	public bool MonsterT2Dead;
	public bool MonsterT3Dead; 
	public bool MonsterK2Dead;
	public bool MonsterK3Dead;
	public bool MonsterT1Dead;
	public bool UsedStairs;
	public bool PazzleK2Open;


	/// <summary>
	/// Two states of the K2 puzzle object. LoadItem shows the open one and hides the closed one
	/// when PazzleK2Open was saved as 1.
	/// </summary>
	public GameObject K2PazzleOpen;
	public GameObject K2PazzleClose;

	private int k = 20;
	
	void Start()
	{
		// A missing key reads as an empty string, so without a completed save the scene keeps its
		// starting state.
		if (PlayerPrefs.GetString ("Game") == "Continue") {
			LoadItem ();
		}
	}

	/// <summary>
	/// Clears the "Continue" flag while the file is written and sets it after, so a failure during
	/// serialization does not leave the next Start trying to load.
	/// </summary>
	public void ExitGame() //SaveItem
	{
		PlayerPrefs.SetString ("Game", "");
		// The current room name goes to PlayerPrefs, not into SaveItem.xml.
		PlayerPrefs.SetString ("RoomNow", gameObject.GetComponent<Room>().RoomNow);
		XmlSerializer serializer = new XmlSerializer (typeof(ItemSave));
		ItemSave save = new ItemSave ();

		// The inventory must have at most 20 slots, the size of a new ItemSave.ItemInvent; a
		// longer inventory makes the write to save.ItemInvent[i] throw IndexOutOfRangeException.
		for (int i = 0; i < gameObject.GetComponent<Inventory> ().ItemInvent.Length; i++) {
			if (gameObject.GetComponent<Inventory> ().ItemInvent [i] != null) {
				save.ItemInvent [i] = gameObject.GetComponent<Inventory> ().ItemInvent [i].GetComponent<Item> ().Name;
				// For the item named "Map", its MapNumber flags are copied into save.Map as 1 or
				// 0. MapNumber must have at least four entries, the length of save.Map.
				if (save.ItemInvent [i] == "Map") {
					for (int j = 0; j < save.Map.Length; j++) {
						save.Map [j] = System.Convert.ToInt32 (gameObject.GetComponent<Inventory> ().ItemInvent [i].GetComponent<MapItem> ().MapNumber [j]);
					}
				}
			} else {
				// An empty slot is written as "0" rather than null, so each slot keeps its own
				// element. On load a slot is filled only when some prefab Name equals the stored
				// string.
				save.ItemInvent [i] = "0";
			}
		}

		// Convert.ToInt32 turns each bool into 1 or 0, and LoadItem tests each of these fields for
		// == 1.
		save.ChestHold1Open = System.Convert.ToInt32 (gameObject.GetComponent<Room> ().ChestHold1Open);
		save.DoorT3Open = System.Convert.ToInt32 (gameObject.GetComponent<Room> ().DoorT3Open);
		save.DoorK2Open = System.Convert.ToInt32 (gameObject.GetComponent<Room> ().DoorK2Open);
		save.DoorK3Open = System.Convert.ToInt32 (gameObject.GetComponent<Room> ().DoorK3Open);
		save.DoorPOpen = System.Convert.ToInt32 (gameObject.GetComponent<Room> ().DoorPOpen);
		save.DoorK1_T2 = System.Convert.ToInt32 (gameObject.GetComponent<Room> ().DoorK1_T2);
		save.StairK2 = System.Convert.ToInt32 (gameObject.GetComponent<Room> ().StairK2);
		save.ЛюкОткрыт = System.Convert.ToInt32 (gameObject.GetComponent<Room> ().ЛюкОткрыт);

		save.MonsterT2Dead = System.Convert.ToInt32 (MonsterT2Dead);
		save.MonsterT3Dead = System.Convert.ToInt32 (MonsterT3Dead);
		save.MonsterK2Dead = System.Convert.ToInt32 (MonsterK2Dead);
		save.MonsterK3Dead = System.Convert.ToInt32 (MonsterK3Dead);
		save.MonsterT1Dead = System.Convert.ToInt32 (MonsterT1Dead);
		save.UsedStairs = System.Convert.ToInt32 (UsedStairs);
		save.PazzleK2Open = System.Convert.ToInt32(PazzleK2Open);

		save.K1PictureUsed = System.Convert.ToInt32 (gameObject.GetComponent<Room> ().K1PictureUsed);

		// FileMode.Create overwrites any earlier save.
		using (FileStream stream = new FileStream (Path.Combine (Application.persistentDataPath, "SaveItem.xml"), FileMode.Create, FileAccess.Write)) {
			serializer.Serialize (stream, save);
		}
		PlayerPrefs.SetString ("Game", "Continue");
	}

	/// <summary>
	/// Restores a save written by ExitGame. FileMode.Open throws if SaveItem.xml is absent; Start
	/// calls this only after "Continue" was set, which ExitGame does after writing the file. World
	/// flags are applied first, then inventory slots are refilled, then scene copies of held items
	/// are removed.
	/// </summary>
	public void LoadItem()
	{
		XmlSerializer serializer = new XmlSerializer (typeof(ItemSave));
		ItemSave save;
		using (FileStream streamR = new FileStream (Path.Combine (Application.persistentDataPath, "SaveItem.xml"), FileMode.Open, FileAccess.Read)) {
			// Deserialize throws InvalidOperationException when the file's XML does not match
			// ItemSave.
			save = serializer.Deserialize (streamR) as ItemSave;
		}

		if (save.PazzleK2Open == 1) {
			// Unity defers Destroy to the end of the frame, so destroyed entries stay in
			// ItemInScene during this call and later scans in this method still read their Item
			// components.
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene[i].GetComponent<Item> ().Name == "Отмычка") {
					Destroy(ItemInScene[i]);
				}
			}
			// Monsters[4] is switched on here and is also the entry that MonsterT1Dead destroys
			// below. With both flags saved as 1, it is activated first and then destroyed.
			Monsters [4].SetActive (true);
			K2PazzleOpen.SetActive(true);
			K2PazzleClose.SetActive(false);
			PazzleK2Open = true;
		}
		if (save.UsedStairs == 1) {
			gameObject.GetComponent<Room>().ItemK2_mini[1].transform.FindChild("Лестница").gameObject.SetActive(true);
			gameObject.GetComponent<Room>().ItemK2_mini[0].transform.FindChild("Лестница").gameObject.SetActive(true);
			UsedStairs = true;
			// StairK2 is restored only inside this branch, so a saved StairK2 of 1 has no effect
			// when UsedStairs is 0.
			gameObject.GetComponent<Room>().StairK2 = save.StairK2 == 1;
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene[i].GetComponent<Item> ().Name == "Лестница") {
					Destroy(ItemInScene[i]);
				}
			}
		}
		// Each monster flag destroys one fixed Monsters entry and the pickups tied to it: T2 is
		// index 0, T3 is 1, K2 is 2, K3 is 3 and T1 is 4.
		if (save.MonsterT2Dead == 1) {
			Destroy (Monsters [0]);
			MonsterT2Dead = true;
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene[i].GetComponent<Item> ().Name == "Пистолет 1") {
					Destroy(ItemInScene[i]);
				}
				if (ItemInScene[i].GetComponent<Item> ().Name == "Патроны") {
					Destroy(ItemInScene[i]);
				}
			}
		}
		if (save.MonsterK3Dead == 1) {
			Destroy (Monsters [3]);
			MonsterK3Dead = true;
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene[i].GetComponent<Item> ().Name == "Ружье") {
					Destroy(ItemInScene[i]);
				}
				if (ItemInScene[i].GetComponent<Item> ().Name == "Патроны2") {
					Destroy(ItemInScene[i]);
				}
			}
		}
		if (save.MonsterK2Dead == 1) {
			Destroy (Monsters [2]);
			MonsterK2Dead = true;
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene[i].GetComponent<Item> ().Name == "Попугай") {
					Destroy(ItemInScene[i]);
				}
			}
		}
		if (save.MonsterT1Dead == 1) {
			Destroy (Monsters [4]);
			MonsterT1Dead = true;
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene[i].GetComponent<Item> ().Name == "Кости") {
					Destroy(ItemInScene[i]);
				}
			}
		}
		if (save.MonsterT3Dead == 1) {
			Destroy (Monsters [1]);
			MonsterT3Dead = true;
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene[i].GetComponent<Item> ().Name == "Сабля") {
					Destroy(ItemInScene[i]);
				}
			}
		}
		if (save.DoorK1_T2 == 1) {
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene [i].GetComponent<Item> ().Name == "Топор") {
					// Топор has an Arrow1 object that is destroyed together with it, here and
					// again in the held-item pass below.
					Destroy (ItemInScene [i].GetComponent<Item> ().Arrow1);
					Destroy (ItemInScene [i]);
				}
			}
			gameObject.GetComponent<Room>().DoorK1_T2 = true;
			gameObject.GetComponent<Room> ().DoorK1_T2close.SetActive (false);
			gameObject.GetComponent<Room> ().DoorK1_T2open.SetActive (true);
		}

		if (save.K1PictureUsed == 1) {
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene [i].GetComponent<Item> ().Name == "Свеча") {
					Destroy (ItemInScene [i]);
				}
				if (ItemInScene [i].GetComponent<Item> ().Name == "Спички") {
					Destroy (ItemInScene [i]);
				}
			}
			// Shows K1PictureTrue on the K1 picture and replaces K1 with K1_2.
			gameObject.GetComponent<Room> ().K1Picture.GetComponent<UnityEngine.UI.Image> ().sprite = gameObject.GetComponent<Room> ().K1PictureTrue;
			gameObject.GetComponent<Room> ().K1PictureUsed = true;
			gameObject.GetComponent<Room> ().K1 = gameObject.GetComponent<Room>().K1_2;
		}

		if (save.ЛюкОткрыт == 1) {
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene [i].GetComponent<Item> ().Name == "КлючКрасный") {
					Destroy (ItemInScene [i]);
				}
			}
			// The key name is put in _ItemInHand before ЛюкOpen is called and is still there after
			// LoadItem returns.
			gameObject.GetComponent<Inventory>()._ItemInHand = "КлючКрасный";
			gameObject.GetComponent<Room> ().ЛюкOpen ();
		}

		if (save.ChestHold1Open == 1) {
			gameObject.GetComponent<Room>().ChestHold1Open = true;
			// The T1 and background swap sits inside the scan, so it happens only when ItemInScene
			// has at least one entry.
			for (int i = 0; i < ItemInScene.Length; i++) {
				gameObject.GetComponent<Room>().T1 = gameObject.GetComponent<Room>().T1OpenChest;
				gameObject.GetComponent<Room>().BackGround.GetComponent<UnityEngine.UI.Image>().sprite = gameObject.GetComponent<Room>().T1;
				
				if (ItemInScene [i].GetComponent<Item> ().Name == "Ключ от сундука") {
					Destroy (ItemInScene [i]);
				}
			}
		}
		if (save.DoorK3Open == 1) {
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene [i].GetComponent<Item> ().Name == "Ключ золотой") {
					Destroy (ItemInScene [i]);
				}
			}
			gameObject.GetComponent<Room>().DoorK3Open = true;
		}
		if (save.DoorK2Open == 1) {
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene [i].GetComponent<Item> ().Name == "Ключ желтый") {
					Destroy (ItemInScene [i]);
				}
			}
			gameObject.GetComponent<Room>().DoorK2Open = true;
		}
		if (save.DoorPOpen == 1) {
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene [i].GetComponent<Item> ().Name == "Ключ синий") {
					Destroy (ItemInScene [i]);
				}
			}
			gameObject.GetComponent<Room>().DoorPOpen = true;
			// This runs after the chest branch. With ChestHold1Open and DoorPOpen both at 1, T1
			// ends as T1OpenP, while within this method the background keeps the T1OpenChest
			// sprite set above.
			gameObject.GetComponent<Room>().T1 = gameObject.GetComponent<Room>().T1OpenP;
		}
		if (save.DoorT3Open == 1) {
			for (int i = 0; i < ItemInScene.Length; i++) {
				if (ItemInScene [i].GetComponent<Item> ().Name == "Ключ зеленый") {
					Destroy (ItemInScene [i]);
				}
			}
			gameObject.GetComponent<Room>().DoorT3Open = true;
		}
		// Each saved name is matched against the ItemInvent prefab set, and the matching object is
		// placed at the same slot index. A name with no match leaves that slot unchanged.
		for (int i = 0; i < save.ItemInvent.Length; i++) {
			for (int j = 0; j < ItemInvent.Length; j++) {
				if (save.ItemInvent [i] == ItemInvent [j].GetComponent<Item> ().Name) {
					gameObject.GetComponent<Inventory> ().ItemInvent [i] = ItemInvent [j];
					if (save.ItemInvent [i] == "Map") {
						for (int t = 0; t < save.Map.Length; t++) {
							// Example: a saved Map of {1,0,1,0} sets MapNumber to
							// true,false,true,false and removes Map1 and Map3 from the scene.
							// Piece index 3 has no scene object to remove.
							if (save.Map[t] == 0) {
								gameObject.GetComponent<Inventory> ().ItemInvent [i].GetComponent<MapItem> ().MapNumber [t] = false;
							} else {
								gameObject.GetComponent<Inventory> ().ItemInvent [i].GetComponent<MapItem> ().MapNumber [t] = true;
								for (int j2 = 0; j2 < ItemInScene.Length; j2++) {
									if (t == 0 && ItemInScene [j2].GetComponent<Item> ().Name == "Map1") {
										Destroy(ItemInScene [j2]);
									}
									if (t == 1 && ItemInScene [j2].GetComponent<Item> ().Name == "Map2") {
										Destroy(ItemInScene [j2]);
									}
									if (t == 2 && ItemInScene [j2].GetComponent<Item> ().Name == "Map3") {
										Destroy(ItemInScene [j2]);
									}
								}
							}
						}
					}
				}
			}
		}
		// Removes scene copies of every held item. Combined items also remove their parts; for
		// example "Пистолет заряженный 1" removes "Пистолет 1" and "Патроны".
		for (int i = 0; i < save.ItemInvent.Length; i++) {
			for (int j = 0; j < ItemInScene.Length; j++) {
				if (ItemInScene [j] != null && save.ItemInvent [i] == ItemInScene [j].GetComponent<Item> ().Name) {
					if (ItemInScene [j].GetComponent<Item> ().Name == "Топор") {
						Destroy (ItemInScene [j].GetComponent<Item> ().Arrow1);
					}
					Destroy (ItemInScene [j]);
				}
				if (save.ItemInvent [i] == "Пистолет заряженный 1") {
					for (int j2 = 0; j2 < ItemInScene.Length; j2++) {
						if (ItemInScene [j2].GetComponent<Item> ().Name == "Пистолет 1") {
							Destroy (ItemInScene [j2]);
						}
						if (ItemInScene [j2].GetComponent<Item> ().Name == "Патроны") {
							Destroy (ItemInScene [j2]);
						}
					}
				}
				if (save.ItemInvent [i] == "Пистолет заряженный 2") {
					for (int j2 = 0; j2 < ItemInScene.Length; j2++) {
						if (ItemInScene [j2].GetComponent<Item> ().Name == "Ружье") {
							Destroy (ItemInScene [j2]);
						}
						if (ItemInScene [j2].GetComponent<Item> ().Name == "Патроны2") {
							Destroy (ItemInScene [j2]);
						}
					}
				}
				if (save.ItemInvent [i] == "Зажженная свеча") {
					for (int j2 = 0; j2 < ItemInScene.Length; j2++) {
						if (ItemInScene [j2].GetComponent<Item> ().Name == "Свеча") {
							Destroy (ItemInScene [j2]);
						}
						if (ItemInScene [j2].GetComponent<Item> ().Name == "Спички") {
							Destroy (ItemInScene [j2]);
						}
					}
				}
			}
		}
		// Writes the restored state straight back to SaveItem.xml and sets "Continue" again.
		ExitGame ();
	}

	/// <summary>
	/// The saved form of one run. ItemInvent holds one item Name per slot ("0" when empty), Map
	/// holds a 0/1 value per map piece, and every other int is a 0/1 flag. The array sizes of 20
	/// and 4 limit what ExitGame can store.
	/// </summary>
	[System.Serializable]
	public class ItemSave
	{
		public string[] ItemInvent = new string[20];
		
		public int[] Map = new int[4];
		
		public int ChestHold1Open;
		public int DoorT3Open;
		public int DoorK2Open;
		public int DoorK3Open;
		public int DoorPOpen;
		public int DoorK1_T2;
		public int StairK2;
		public int ЛюкОткрыт;
		
		public int MonsterT2Dead;
		public int MonsterT3Dead;
		public int MonsterK2Dead;
		public int MonsterK3Dead;
		public int MonsterT1Dead;
		public int UsedStairs;
		public int PazzleK2Open;

		public int K1PictureUsed;
		public int k = 20;
	}
}
