/*
 * Creates the objects of one level when EngineHost.LoadLevel calls Build, which picks a builder by
 * the level key: an int, or a scene name. Ui makes a UI GameObject under a parent at a local
 * position, Picture gives it an Image, and S and Clip make fresh named assets. The builders then
 * add the scripts and fill their public fields. Build runs while EngineHost is building, so no
 * OnEnable or Start fires until every field is set. Game, for level 2, registers each inventory
 * object in prefab and each tappable scene object in inScene, and hands both to SaveAndLoading at
 * the end of its constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each level as its scene file would: the objects, components and field links that the scripts
/// read, with blank sprites and sounds. Levels: 0 the menu, 1 the prologue, 2 the game, 3 after death,
/// 4 the end, 5 continue, and "LoadingScene".
/// </summary>
public static class Levels
{
	/// <summary>
	/// A constant pattern on object matches only a boxed int of that value or the exact string, so
	/// a long 2 or the string "2" falls through to the exception.
	/// </summary>
	public static void Build(object level)
	{
		switch (level)
		{
			case 0: Menu(); break;
			case 1: Prologue(); break;
			case 2: new Game(); break;
			// Levels 3, 4 and 5 differ only in the file name and the level number handed to one
			// Play component; level 5 gets an empty name.
			case 3: Movie("2.mp4", 2); break;
			case 4: Movie("3.mp4", 0); break;
			case 5: Movie("", 2); break;
			case "LoadingScene": new GameObject("Loading").AddComponent<Loading>(); break;
			default: throw new ArgumentException("no level " + level);
		}
	}

	/// <summary>
	/// Every object gets a RectTransform; a null parent makes it a scene root.
	/// </summary>
	static GameObject Ui(string name, GameObject parent, bool active = true, float x = 0, float y = 0)
	{
		var go = new GameObject(name, typeof(RectTransform));
		// The parent is set before the position because the parent setter keeps the world
		// position, so x and y written afterwards are local. For example, a child at (100, 600)
		// under a parent at (1200, 80) sits at world (1300, 680).
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		// An inactive object hides all its descendants through activeInHierarchy, so their scripts
		// are not updated and GameObject.Find skips them, whatever their own flag.
		go.SetActive(active);
		return go;
	}

	static GameObject Picture(GameObject go, Sprite sprite)
	{
		go.AddComponent<Image>().sprite = sprite;
		return go;
	}

	/// <summary>
	/// Each call makes a new instance, so two S calls with one name give different objects; where
	/// two fields must hold one sprite, the existing one is passed on, as with SoundButton and
	/// SoundOff.
	/// </summary>
	static Sprite S(string name) => new Sprite(name);
	static AudioClip Clip(string name) => new AudioClip(name);

	static void Menu()
	{
		var menu = new GameObject("Menu");
		menu.AddComponent<AudioSource>();
		var canvas = Ui("Canvas", null);
		var all = Ui("All", canvas);
		var settings = Ui("Settings", canvas, false);
		foreach (var label in new[] { "NewGame", "Continue" })
		{
			// Picture returns the GameObject and AddComponent returns the Language, hence
			// language.gameObject to reach the object again. The button starts with a sprite of
			// the same name as its English field, but a separate instance.
			var language = Picture(Ui(label, all), S(label + " en")).AddComponent<Language>();
			language.gameObject.AddComponent<Button>();
			language.Russian = S(label + " ru");
			language.English = S(label + " en");
			language.RussianLight = S(label + " ru light");
			language.EnglishLight = S(label + " en light");
		}
		Ui("Hint", all).AddComponent<Bay_tip>();
		Ui("NoAds", settings).AddComponent<ADS_OFF>();
		// Fields are filled after AddComponent, yet no callback has seen them empty, because
		// EngineHost skips Refresh while a level is building.
		var script = menu.AddComponent<MenuScript>();
		script.setting = settings;
		script.All = all;
		script.Click = Clip("click");
		script.SoundOff = S("SoundOff");
		script.SoundOn = S("SoundOn");
		script.SoundButton = Picture(Ui("Sound", settings), script.SoundOff);
		menu.AddComponent<AdvertiseServise>();
	}

	static void Prologue()
	{
		var canvas = Ui("Canvas", null);
		var prologue = new GameObject("Prologue").AddComponent<PreHistory>();
		prologue.picture1 = Picture(Ui("Picture1", canvas), S("prologue 1"));
		prologue.picture2 = Picture(Ui("Picture2", canvas, false), S("prologue 2"));
		prologue.picture3 = Picture(Ui("Picture3", canvas, false), S("prologue 3"));
	}

	static void Movie(string name, int next)
	{
		var play = new GameObject("Movie").AddComponent<Play>();
		play.Name = name;
		play.LevelLoad = next;
	}

	/// <summary>
	/// Level 2. The rooms hold: T1 the axe, the hatch (red key: bullets, map piece 0), the chest (chest key:
	/// blue key, map piece 1), the smoke and, once puzzle K2 is open, a monster (bones); K1 the red key,
	/// matches and pistol, the doors and the picture; T2 candle, rifle bullets, puzzle T2 (saber) and a
	/// monster (loaded pistol: green key); T3 rifle, parrot and a monster (saber: gold key); K3 puzzle K3
	/// (bones), the drag puzzle (yellow key) and a monster (loaded rifle: map piece 2); K2 a monster
	/// (parrot: ladder), the stairs, the lock pick behind the ladder and puzzle K2 (chest key); P map piece 3.
	/// </summary>
	sealed class Game
	{
		/// <summary>
		/// Field initializers run in declaration order before the constructor body, so the camera,
		/// canvas, prefab root and shared click clip exist when it starts. Program.Status finds
		/// this object by the name "Main Camera".
		/// </summary>
		readonly GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		readonly Room room;
		readonly GameObject canvas = Ui("Canvas", null);
		/// <summary>
		/// The inactive root keeps every inventory object out of the live scene: their scripts get
		/// no Start or Update, and GameObject.Find does not return them.
		/// </summary>
		readonly GameObject prefabs = Ui("Prefabs", null, false);
		readonly Dictionary<string, GameObject> prefab = new Dictionary<string, GameObject>();
		/// <summary>
		/// Holds every object made by Tappable, that is each Thing and each map piece; monsters are
		/// not in it.
		/// </summary>
		readonly List<GameObject> inScene = new List<GameObject>();
		/// <summary>
		/// Assigned in the constructor before any Thing or Monster call, which read bag, dead and
		/// timeDead; calling those earlier would fail on null.
		/// </summary>
		readonly GameObject bag, dead, timeDead;
		readonly AudioClip click = Clip("click");

		public Game()
		{
			room = camera.AddComponent<Room>();
			var save = camera.AddComponent<SaveAndLoading>();
			var inventory = camera.AddComponent<Inventory>();
			camera.AddComponent<AdvertiseServise>();
			camera.AddComponent<MenuScript>().Click = click;
			// A disabled behaviour never becomes live, so Frame runs neither its Start nor its
			// Update, and SendMessage passes it by.
			camera.AddComponent<LastSceneLoad>().enabled = false;
			camera.AddComponent<AudioSource>();

			room.T1 = S("T1"); room.T1OpenChest = S("T1 chest open"); room.T1OpenP = S("T1 door open");
			room.K1 = S("K1"); room.K1_2 = S("K1 lit"); room.T2 = S("T2"); room.T3 = S("T3"); room.K3 = S("K3"); room.P = S("P");
			room.K2_1 = S("K2_1"); room.K2_2 = S("K2_2"); room.K2_3 = S("K2_3");
			room.ЛюкОткрытый = S("hatch open"); room.K1PictureTrue = S("picture lit");
			room.Click = click; room.DoorT1_K1Audio = Clip("door"); room.SoundsCloseDoor = Clip("door locked");
			room.K1_T2Topor = Clip("axe"); room.ЛюкОткрытыйЗвук = Clip("unlocked"); room.ЛюкЗакрытыйЗвук = Clip("locked");
			// The background starts with the very instance stored in room.T1.
			room.BackGround = Picture(Ui("BackGround", canvas), room.T1);
			bag = Ui("Bag", canvas, true, 1200, 80);
			timeDead = Ui("TimeDead", canvas);
			timeDead.AddComponent<Text>();
			dead = Picture(Ui("Dead", canvas, false), S("dead"));
			dead.AddComponent<AudioSource>();
			dead.AddComponent<Dead>().Loading = S("loading");

			// Only T1 starts active; every other room, and so everything built under it, stays
			// hidden until activated.
			var t1 = room.ItemT1 = Ui("T1", canvas);
			var k1 = room.ItemK1 = Ui("K1", canvas, false);
			room.K1Entry = Ui("K1Entry", canvas, false);
			var t2 = room.ItemT2 = Ui("T2", canvas, false);
			var t3 = room.ItemT3 = Ui("T3", canvas, false);
			var k2 = room.ItemK2 = Ui("K2", canvas, false);
			var k3 = room.ItemK3 = Ui("K3", canvas, false);
			room.ItemP = Ui("P", canvas, false);
			var views = room.ItemK2_mini = new[] { Ui("K2_1", k2), Ui("K2_2", k2, false), Ui("K2_3", k2, false) };

			// T1
			var arrow1 = Ui("Arrow1", t1);
			// Both arrows under K1 start hidden; the axe, the red key and the matches share these
			// objects, so one arrow is referenced from more than one Item.
			var arrow2 = Ui("Arrow2", k1, false);
			var arrow3 = Ui("Arrow3", k1, false);
			var axe = Thing("Топор", t1).GetComponent<Item>();
			axe.Arrow1 = arrow1;
			axe.Arrow2 = arrow2;
			room.Люк = Picture(Ui("Люк", t1), S("hatch"));
			room.Патроны = Thing("Патроны", t1, false);
			// Map pieces are numbered from zero: Map1 gets 0, Map2 1, Map3 2 and Map4 3.
			room.Map[0] = Piece("Map1", 0, t1, false);
			room.KeyBlue = Thing("Ключ синий", t1, false);
			room.Map2 = Piece("Map2", 1, t1, false);
			// Built inactive with no drop and no map piece; the same object is later given to the
			// K2 puzzle as MonsterHold1 and listed last in save.Monsters.
			var monsterT1 = Monster("T1", t1, "Кости", null, null, false);
			var smoke = Ui("Smoke", t1, true, 100, 600).AddComponent<MoveSmoke>();
			smoke.respawn = Ui("SmokeStart", t1, true, 100, 600).transform;
			smoke.speed = 40;
			smoke.timer = 5;

			// K1
			var red = Thing("КлючКрасный", k1).GetComponent<Item>();
			red.Arrow2 = arrow2;
			red.Arrow3 = arrow3;
			Thing("Спички", k1).GetComponent<Item>().Arrow3 = arrow3;
			Thing("Пистолет 1", k1);
			room.DoorK1_T2close = Ui("DoorK1_T2close", room.K1Entry);
			room.DoorK1_T2open = Ui("DoorK1_T2open", room.K1Entry, false);
			room.K1Picture = Picture(Ui("PictureK1", canvas, false), S("picture"));

			// T2, T3
			Thing("Свеча", t2);
			Thing("Патроны2", t2);
			var puzzleT2 = Ui("PuzzleT2", t2);
			var saber = Thing("Сабля", t2, false);
			// The drop is built first, as an argument, so the key already exists, hidden under T2,
			// when the monster refers to it.
			var monsterT2 = Monster("T2", t2, "Пистолет заряженный 1", Thing("Ключ зеленый", t2, false), null);
			Thing("Ружье", t3);
			Thing("Попугай", t3);
			var monsterT3 = Monster("T3", t3, "Сабля", Thing("Ключ золотой", t3, false), null);

			// K3
			var puzzleK3 = Ui("PuzzleK3", k3);
			var bones = Thing("Кости", k3, false);
			var yellow = Thing("Ключ желтый", k3, false);
			var monsterK3 = Monster("K3", k3, "Пистолет заряженный 2", null, Piece("Map3", 2, k3, false));
			var drag = Ui("PazzleK3_2", k3).AddComponent<PazzleK3_2>();
			// The three arrays and the loop below share the count 20. Each index i links Image[i],
			// ImageStay[i] and the target whose k is i.
			drag.ItemStay = new bool[20];
			drag.Image = new GameObject[20];
			drag.ImageStay = new GameObject[20];
			drag.Item = yellow;
			// DragBoard is a sibling of the drag object under K3, not one of its children.
			drag.OpenPazzle = Ui("DragBoard", k3);
			drag.Image2 = Ui("Placed", drag.gameObject);
			for (int i = 0; i < 20; i++)
			{
				// Pieces stand in a row: piece i is at x = 60i + 60, y = 100 within the drag
				// object, so piece 19 is at x = 1200.
				drag.Image[i] = Picture(Ui("Piece" + i, drag.gameObject, true, 60 * i + 60, 100), S("piece " + i));
				// The Collider2D lets a typed command pass this object as an argument, since
				// Program.Send looks the argument up by name among live Collider2D components.
				drag.Image[i].AddComponent<Collider2D>();
				// Targets form a grid five wide, filled row by row from the top: i = 7 gives
				// column 2 and row 1, so x = 600 and y = 500.
				drag.ImageStay[i] = Ui("Target" + i, drag.gameObject, true, 100 * (i % 5) + 400, 600 - 100 * (i / 5));
				drag.ImageStay[i].AddComponent<Collider2D>();
				var target = drag.ImageStay[i].AddComponent<TriggersPazzleK3>();
				target.k = i;
				target.Pazzle = drag.gameObject;
			}

			// K2, P
			var monsterK2 = Monster("K2", k2, "Попугай", Thing("Лестница", k2, false), null);
			// Three objects are named Лестница: the monster's drop and one in each of the first
			// two views. GameObject.Find returns whichever live one comes first in creation order.
			Ui("Лестница", views[0], false);
			// The lock pick Thing is a child of this second Лестница, so it is live only while the
			// second view is active.
			Thing("Отмычка", Ui("Лестница", views[1], false));
			var lockK2 = Ui("LockK2", views[2]);
			var chestKey = Thing("Ключ от сундука", views[2], false);
			Piece("Map4", 3, room.ItemP, true);

			// Puzzle T2: each part must lie in both of its zones.
			var pazzleT2 = room.T2Pazzle = Ui("PazzleT2", canvas, false);
			var t2Script = pazzleT2.AddComponent<PazzleT2>();
			t2Script.Saber = saber;
			t2Script.Cam = camera;
			t2Script.ButtonPazzle = puzzleT2;
			t2Script.Open = Ui("OpenT2", pazzleT2, false);
			t2Script.Click = click;
			// Four parts with two zones each make eight triggers. Each zone's Name is its part's
			// name, so Zone3_0 and Zone3_1 both name Part3.
			for (int k = 1; k <= 4; k++)
			{
				Ui("Part" + k, pazzleT2).AddComponent<Collider2D>();
				for (int i = 0; i < 2; i++)
				{
					var zone = Ui("Zone" + k + "_" + i, pazzleT2);
					zone.AddComponent<Collider2D>();
					var trigger = zone.AddComponent<PazzleT2Trigger>();
					trigger.Pazzle = pazzleT2;
					trigger.Name = "Part" + k;
					trigger.i = i;
					trigger.k = k;
				}
			}

			// Puzzle K2: the lock pick turned until it meets the trigger.
			var pazzleK2 = room.K2Pazzle = Ui("PazzleK2", canvas, false);
			var belts = Picture(Ui("Belts", pazzleK2), S("belts"));
			// Built hidden, and named Отмычка like the Thing in K2, so the two share a name for
			// GameObject.Find.
			var jimmy = Picture(Ui("Отмычка", pazzleK2, false), S("lock pick"));
			jimmy.AddComponent<Collider2D>();
			var k2Trigger = Ui("K2Trigger", pazzleK2);
			k2Trigger.AddComponent<Collider2D>();
			var k2TriggerScript = k2Trigger.AddComponent<PazzleK2Trigger>();
			k2TriggerScript.Open = Ui("OpenK2", pazzleK2, false);
			k2TriggerScript.Belts = belts;
			// The very sprite given to Belts above, not a new one of the same name.
			k2TriggerScript.BeltsSprite = belts.GetComponent<Image>().sprite;
			k2TriggerScript.BeltsSpriteНатянутые = S("belts tight");
			k2TriggerScript.BeltsSpriteПорванные = S("belts torn");
			k2TriggerScript.Click = click;
			var k2Script = pazzleK2.AddComponent<PazzleK2>();
			k2Script.Belts = belts;
			k2Script.Jimmy = jimmy;
			k2Script.Trigger = k2Trigger;
			k2Script.Key = chestKey;
			k2Script.OpenPazzle = lockK2;
			k2Script.MonsterHold1 = monsterT1;

			// Puzzle K3: sliding tiles; "16" and "20" are the empty places, three moves from solved.
			var pazzleK3 = room.K3Pazzle = Ui("PazzleK3", canvas, false);
			var tiles = pazzleK3.AddComponent<PazzleK3>();
			// Starts as the names "1" to "20" in place order, before five of them are swapped.
			var order = Enumerable.Range(1, 20).Select(n => n.ToString()).ToArray();
			(order[0], order[5], order[10], order[15], order[19]) = ("11", "20", "16", "1", "6");
			for (int i = 0; i < 20; i++)
				tiles.Image[i] = Picture(Ui(order[i], pazzleK3, true, 100 * (i % 5) + 400, 600 - 100 * (i / 5)), S(order[i] == "16" || order[i] == "20" ? "blank" : "tile " + order[i]));
			tiles.Item = bones;
			tiles.OpenPazzle = puzzleK3;
			// The real pictures of the two places that the grid shows blank.
			tiles.Last1 = Picture(Ui("Last16", pazzleK3), S("tile 16"));
			tiles.Last2 = Picture(Ui("Last20", pazzleK3), S("tile 20"));

			// Inventory
			var panel = inventory.InventoryObj = Ui("Inventory", canvas, false);
			inventory.UIMack = S("empty");
			for (int i = 0; i < 20; i++)
			{
				// Every slot starts with the very UIMack instance.
				inventory.ButtonInvent[i] = Picture(Ui("Slot" + i, panel), inventory.UIMack);
				inventory.ButtonInventLight[i] = Ui("Light" + i, panel, false);
				// Lights start inactive, and FindGameObjectsWithTag returns only live objects, so
				// a light is found by its tag only while it and the panel are active.
				inventory.ButtonInventLight[i].tag = "ButtonInventLight";
			}
			inventory.JoinOff = S("join off");
			inventory.JoinOn = S("join on");
			inventory.JoinButton = Picture(Ui("Join", panel), inventory.JoinOff);
			inventory.ItemInHand = Ui("Hand", canvas);
			Picture(Ui("Image", inventory.ItemInHand), inventory.UIMack);
			inventory.BackRoom = Ui("Back", canvas);
			inventory.Map = Ui("MapView", canvas, false);
			for (int i = 0; i < 4; i++) inventory.MapPieces[i] = Ui("MapPiece" + i, inventory.Map, false);
			// These names have no Thing in the scene, so their inventory objects are made only
			// here. The two loaded pistols are also the weapons named for monsters T2 and K3.
			inventory.PistolWithPatron = Prefab("Пистолет заряженный 1");
			inventory.PistolWithPatron2 = Prefab("Пистолет заряженный 2");
			inventory.BurningCandle = Prefab("Зажженная свеча");
			inventory.Click = click;
			inventory.PickUp = Clip("pick up");

			// Copies the dictionary and the list as they stand, so this must follow every Thing,
			// Piece and Prefab call; anything made later is missing from the save.
			save.ItemInvent = prefab.Values.ToArray();
			save.ItemInScene = inScene.ToArray();
			save.Monsters = new[] { monsterT2, monsterT3, monsterK2, monsterK3, monsterT1 };
			save.K2PazzleOpen = chestKey;
			// The same objects as the K2 puzzle's Key and OpenPazzle.
			save.K2PazzleClose = lockK2;
		}

		/// <summary>What the inventory holds: one per item name, and "Map" that gathers the pieces.</summary>
		GameObject Prefab(string name)
		{
			// A repeated name returns the existing entry, so every Thing of one name shares one
			// inventory object and one sprite instance.
			if (prefab.TryGetValue(name, out var go)) return go;
			go = prefab[name] = Ui(name, prefabs);
			var item = go.AddComponent<Item>();
			item.Name = name;
			item.sprite = S(name);
			// Only the shared "Map" entry gets a MapItem; every Piece points to it through
			// ObjResourse.
			if (name == "Map") go.AddComponent<MapItem>();
			return go;
		}

		/// <summary>
		/// Every tappable stands at (400, 300) within its parent and gets a Button.
		/// </summary>
		GameObject Tappable(string name, GameObject parent, bool active, Sprite sprite)
		{
			var go = Picture(Ui(name, parent, active, 400, 300), sprite);
			go.AddComponent<Button>();
			inScene.Add(go);
			return go;
		}

		GameObject Thing(string name, GameObject parent, bool active = true)
		{
			var resource = Prefab(name);
			// The scene object gets its own Item while ObjResourse points at the inventory object;
			// both carry the same sprite instance.
			var item = Tappable(name, parent, active, resource.GetComponent<Item>().sprite).AddComponent<Item>();
			item.Name = name;
			item.sprite = resource.GetComponent<Item>().sprite;
			item.ObjResourse = resource;
			item.InventoryTransform = bag.transform;
			return item.gameObject;
		}

		/// <summary>A map piece; its Item, disabled, only names it for the save.</summary>
		GameObject Piece(string name, int number, GameObject parent, bool active)
		{
			var go = Tappable(name, parent, active, S(name));
			var item = go.AddComponent<Item>();
			item.Name = name;
			// A disabled Item never becomes live and is skipped by SendMessage, which calls only
			// enabled behaviours.
			item.enabled = false;
			var piece = go.AddComponent<MapItem>();
			piece.Number = number;
			piece.ObjResourse = Prefab("Map");
			piece.InventoryTransform = bag.transform;
			return go;
		}

		GameObject Monster(string roomName, GameObject parent, string weapon, GameObject drop, GameObject map, bool active = true)
		{
			// Each monster stands at (700, 300) in its room. Its death sound is a new clip per
			// monster, unlike the shared click.
			var go = Picture(Ui("Monster" + roomName, parent, active, 700, 300), S("monster"));
			go.AddComponent<AudioSource>();
			var monster = go.AddComponent<Monster>();
			monster.Room = roomName;
			monster.ItemOfDead = weapon;
			monster.Player = camera;
			monster.Dead = dead;
			monster.TimeDead = timeDead;
			monster.Item = drop;
			monster.Map = map;
			monster.DeadSound = Clip("monster dies");
			return go;
		}
	}
}
