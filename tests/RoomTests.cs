/*
 * Walks the rooms of level 2 through doors, ButtonBack, overlays and the inventory, and checks
 * Room, Inventory and Save state against what the player is expected to see. Items are fetched
 * with Give or taken into the hand with Use. Rooms are often set directly through Room.RoomNow so
 * that one step can be tested alone. The status line and printed sounds show what a tap did. The
 * last tests finish the map, which ends the game, and check that Continue and a program restart
 * bring back every change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : GameTest
{
	static string Background => Room.BackGround.GetComponent<Image>().sprite.name;

	[Fact]
	public void DoorsOpenWithTheirKeysAndLockedOnesStayShut()
	{
		NewGame();
		Assert.Contains("sound door locked", Play("Main Camera/DoorT1_P"));
		Play("Main Camera/DoorT1_K1");
		Assert.Equal("K1", Room.RoomNow);
		var locked = Play("Main Camera/DoorK1_T2Close", "Main Camera/DoorK1_T3");
		// Split yields one more piece than there are matches, so two locked doors give three
		// pieces.
		Assert.Equal(2, locked.Split("sound door locked").Length - 1);
		Assert.Equal("K1", Room.RoomNow);

		// The axe breaks the closed door, which sets DoorK1_T2 and swaps the closed object for the
		// open one.
		Assert.Contains("sound axe", Use("Топор", "Main Camera/DoorK1_T2Close"));
		Assert.True(Room.DoorK1_T2 && Live("DoorK1_T2open") && !Live("DoorK1_T2close"));
		Play("Main Camera/DoorK1_T2Open");
		Assert.Equal(("T2", "T2"), (Room.RoomNow, Background));
		Use("Ключ желтый", "Main Camera/DoorT2_K2");
		Assert.Equal(("K2_1", "K2_1"), (Room.RoomNow, Background));
		// ButtonBack goes one room per tap, so two taps lead from K2_1 back to K1, and three taps
		// later lead from K3 to T1.
		Play("Main Camera/ButtonBack", "Main Camera/ButtonBack");
		Use("Ключ зеленый", "Main Camera/DoorK1_T3");
		Assert.Equal(("T3", "T3"), (Room.RoomNow, Background));
		Use("Ключ золотой", "Main Camera/DoorT3_K3");
		Assert.Equal(("K3", "K3"), (Room.RoomNow, Background));
		Play("Main Camera/ButtonBack", "Main Camera/ButtonBack", "Main Camera/ButtonBack");

		// The blue key's first tap only opens the door to P, shown by the background. The second
		// tap enters P. Every key used is gone by the end.
		Use("Ключ синий", "Main Camera/DoorT1_P");
		Assert.Equal(("T1", "T1 door open"), (Room.RoomNow, Background));
		Play("Main Camera/DoorT1_P");
		Assert.Equal(("P", "P"), (Room.RoomNow, Background));
		Assert.Empty(Held);
	}

	[Fact]
	public void BackLeadsOneStepFromEachRoomAndOverlay()
	{
		NewGame();
		// Each pair sets the room, taps into a room or overlay, and expects ButtonBack to return
		// to that room. Afterwards every overlay must be hidden.
		foreach (var (taps, back) in new[]
		{
			("DoorT1_K1", "T1"), ("DoorK1_T2Open", "K1"), ("PuzzleT2", "T2"), ("PictureK1", "K1"),
			("PazzleK2", "K2_3"), ("PazzleK3", "K3"), ("DoorT1_P", "T1"),
		})
		{
			Room.RoomNow = back;
			Play("Main Camera/" + taps, "Main Camera/ButtonBack");
			Assert.Equal(back, Room.RoomNow);
		}
		Assert.True(!Room.T2Pazzle.activeSelf && !Room.K1Picture.activeSelf && !Room.K2Pazzle.activeSelf && !Room.K3Pazzle.activeSelf);
		// Each from-to pair is one ButtonBack step, and both the room and the background sprite
		// must follow it.
		foreach (var (from, to) in new[] { ("K2_2", "K2_1"), ("K2_3", "K2_1"), ("K2_1", "T2"), ("T2", "K1"), ("T3", "K1"), ("K3", "T3"), ("P", "T1") })
		{
			Room.RoomNow = from;
			Play("Main Camera/ButtonBack");
			Assert.Equal((to, to), (Room.RoomNow, Background));
		}
	}

	[Fact]
	public void PickingUpTakesTheFirstFreeSlotFliesThereAndMovesTheHint()
	{
		NewGame();
		var axe = GameObject.Find("Топор");
		// Picking up fills slot 0, disables the item's button and hides Arrow1. After its 5 s
		// flight, the scene object no longer exists.
		Play("Топор/ItemClick");
		Assert.Equal("Топор", Inventory.ItemInvent[0].GetComponent<Item>().Name);
		Assert.False(axe.GetComponent<Button>().enabled);
		Assert.False(Live("Arrow1"));
		Play("wait 5");
		Assert.True(axe == null);

		Play("Main Camera/DoorT1_K1");
		Assert.True(Live("Arrow2"));
		// Using the axe empties slot 0, so the red key takes it as the first free slot and the
		// hint moves from Arrow2 to Arrow3.
		Use("Топор", "Main Camera/DoorK1_T2Close", "КлючКрасный/ItemClick");
		Assert.Equal("КлючКрасный", Inventory.ItemInvent[0].GetComponent<Item>().Name);
		Assert.True(!Live("Arrow2") && Live("Arrow3"));
		Play("Спички/ItemClick");
		Assert.Equal(new[] { "КлючКрасный", "Спички" }, Held);
		Assert.False(Live("Arrow3"));
	}

	[Fact]
	public void InventoryOpensHighlightsTheChosenSlotAndPutsItsItemInHand()
	{
		NewGame();
		Play("Топор/ItemClick", "Main Camera/OpenInvent");
		Assert.True(Live("Inventory") && !Live("Back"));
		Assert.Equal("Топор", Inventory.ButtonInvent[0].GetComponent<Image>().sprite.name);
		// Slot 1 is empty, so its light turns on but the hand stays empty. The ?? covers a null
		// name.
		Play("Main Camera/ClickItemInvent 1", "Main Camera/ItemClickInventHand");
		Assert.True(Inventory.ButtonInventLight[1].activeSelf);
		Assert.Equal("", Inventory._ItemInHand ?? "");
		Play("Main Camera/ClickItemInvent 0", "Main Camera/ItemClickInventHand");
		Assert.True(Inventory.ButtonInventLight[0].activeSelf && !Inventory.ButtonInventLight[1].activeSelf);
		Assert.Equal("Топор", Inventory._ItemInHand);
		Assert.Equal("Топор", Inventory.ItemInHand.transform.FindChild("Image").GetComponent<Image>().sprite.name);
		Play("Main Camera/OpenInvent");
		Assert.True(!Live("Inventory") && Live("Back"));
	}

	[Fact]
	public void JoinModeCombinesTheThreePairsAndNothingElse()
	{
		NewGame();
		// Give fills slots 0 to 5 in this order.
		Give("Пистолет 1", "Спички", "Патроны", "Ружье", "Свеча", "Патроны2");
		Play("Main Camera/OpenInvent", "Main Camera/ItemJoin");
		Assert.Equal("join on", Inventory.JoinButton.GetComponent<Image>().sprite.name);
		// Pistol and matches are not a pair: nothing changes and join mode turns off.
		Play("Main Camera/ClickItemInvent 0", "Main Camera/ClickItemInvent 1");
		Assert.Equal(new[] { "Пистолет 1", "Спички", "Патроны", "Ружье", "Свеча", "Патроны2" }, Held);
		Assert.Equal("join off", Inventory.JoinButton.GetComponent<Image>().sprite.name);
		// The expected results are a loaded pistol in slot 0, a lit candle in slot 1 and the
		// second loaded pistol in slot 3. Slots 2, 4 and 5 are emptied, and an emptied slot shows
		// the "empty" sprite.
		Join(2, 0);
		Join(3, 5);
		Join(4, 1);
		Assert.Equal(new[] { "Пистолет заряженный 1", "Зажженная свеча", null, "Пистолет заряженный 2", null, null },
			Inventory.ItemInvent.Take(6).Select(i => i == null ? null : i.GetComponent<Item>().Name));
		Assert.Equal("empty", Inventory.ButtonInvent[5].GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void MapPiecesGatherInOneItemAndTheLastOneEndsTheGame()
	{
		NewGame();
		Use("КлючКрасный", "Main Camera/ЛюкOpen", "Map1/ItemClick");
		// The chest gives the blue key, and 0.6 s later the second map piece merges into the Map
		// in slot 0.
		Use("Ключ от сундука", "Main Camera/ChestHold1", "wait 0.6");
		Assert.Equal(new[] { "Map", "Ключ синий" }, Held);
		Assert.Equal(new[] { true, true, false, false }, Inventory.ItemInvent[0].GetComponent<MapItem>().MapNumber);
		// Tapping the map slot opens MapView in place of the inventory, showing only the pieces
		// collected so far.
		Play("Main Camera/OpenInvent", "Main Camera/ClickItemInvent 0");
		Assert.True(Live("MapView") && !Live("Inventory"));
		Assert.Equal(new[] { true, true, false, false }, Inventory.MapPieces.Select(p => p.activeSelf));
		Play("Main Camera/ExitMap");
		Assert.False(Live("MapView"));

		Use("Ключ синий", "Main Camera/DoorT1_P", "Main Camera/DoorT1_P", "Map4/ItemClick");
		// The loop waits in 0.01 s steps, for at most 300 steps, until MapView appears with every
		// piece shown.
		for (int frame = 0; frame < 300 && !Live("MapView"); frame++) Play("wait 0.01");
		Assert.True(Inventory.MapPieces.All(p => p.activeSelf));
		// After 1.4 s the Game and RoomNow keys are cleared while still at level 2. Level 4 then
		// plays movie 3.mp4 and loads the menu, where Continue finds nothing to load.
		Play("wait 1.4");
		Assert.Equal(("", "", 2), (PlayerPrefs.GetString("Game"), PlayerPrefs.GetString("RoomNow"), Level));
		Assert.Contains("level 4 loaded\nmovie 3.mp4\nlevel 0 loaded", Play("wait 0.2").Replace("\r", ""));
		Play("Menu/Continue");
		Assert.Equal(0, Level);
	}

	[Fact]
	public void AMapPieceTakesTheLastTwoFreeSlotsToo()
	{
		NewGame();
		// Every item in the scene that is not a map piece fills the inventory. Map1 is then
		// expected in slot 18.
		Give(Save.ItemInScene.Select(i => i.name).Where(name => !name.StartsWith("Map")).ToArray());
		Save.ItemInScene.First(i => i.name == "Map1").GetComponent<MapItem>().ItemClick();
		Assert.Equal("Map", Inventory.ItemInvent[18].name);
	}

	[Fact]
	public void HatchChestPictureAndStairsOpenOnlyWithTheirItems()
	{
		NewGame();
		// Both the hatch and the chest print "sound locked" when opened without their items.
		Assert.Contains("sound locked", Play("Main Camera/ЛюкOpen", "Main Camera/ChestHold1"));
		Assert.False(Room.ЛюкОткрыт);
		Use("КлючКрасный", "Main Camera/ЛюкOpen");
		// Opening the hatch reveals the ammo and Map1.
		Assert.True(Room.ЛюкОткрыт && Live("Патроны") && Live("Map1"));
		Assert.Equal("hatch open", Room.Люк.GetComponent<Image>().sprite.name);

		Use("Ключ от сундука", "Main Camera/ChestHold1");
		Assert.Equal("T1 chest open", Background);
		// The chest gives the blue key at once and the map after 0.6 s.
		Assert.Equal(new[] { "Ключ синий" }, Held);
		Play("wait 0.6");
		Assert.Equal(new[] { "Ключ синий", "Map" }, Held);

		Play("Main Camera/DoorT1_K1", "Main Camera/PictureK1");
		Assert.Equal("picture", Room.K1Picture.GetComponent<Image>().sprite.name);
		Give("Свеча", "Спички");
		Play("Main Camera/OpenInvent");
		Join(2, 3);
		// Taking the lit candle into the hand while the picture is open uses it, and the picture
		// lights up.
		Hold("Зажженная свеча");
		Assert.True(Room.K1PictureUsed);
		Assert.Equal("picture lit", Room.K1Picture.GetComponent<Image>().sprite.name);
		Play("Main Camera/ButtonBack");
		Assert.Equal("K1 lit", Background);

		Play("Main Camera/StairsK2");
		// Without the ladder the stairs stay unset. With it, the ladder appears in the first two
		// K2 views.
		Assert.False(Room.StairK2);
		Use("Лестница", "Main Camera/StairsK2");
		Assert.True(Room.StairK2 && Save.UsedStairs);
		Assert.True(Room.ItemK2_mini.Take(2).All(v => v.transform.FindChild("Лестница").gameObject.activeSelf));
	}

	[Fact]
	public void ContinueRestoresWhatThePlayerDid()
	{
		NewGame();
		Play("Топор/ItemClick", "Main Camera/DoorT1_K1", "Спички/ItemClick");
		Use("Топор", "Main Camera/DoorK1_T2Close", "Main Camera/DoorK1_T2Open", "Свеча/ItemClick", "Main Camera/OpenInvent");
		Join(0, 1);
		Play("Main Camera/OpenInvent", "Main Camera/ButtonBack", "Main Camera/PictureK1");
		Hold("Зажженная свеча");
		Play("Main Camera/ButtonBack", "Main Camera/ButtonBack");
		Use("КлючКрасный", "Main Camera/ЛюкOpen", "Map1/ItemClick");
		Use("Ключ от сундука", "Main Camera/ChestHold1", "wait 0.6");
		Use("Лестница", "Main Camera/StairsK2");
		Play("Main Camera/DoorT1_K1");
		Use("Ключ зеленый", "Main Camera/DoorK1_T3", "Main Camera/ButtonBack");
		// Held is read once, before either round, so both rounds are checked against the same
		// list.
		var held = Held;

		// Then the program starts again on the same data folder: the save left by the Continue holds it all.
		for (int round = 0; round < 2; round++)
		{
			// Round 0 reloads through the menu. Round 1 starts the program again on the same data
			// folder.
			if (round == 0) ToMenuAndContinue();
			else { Program.Start(); Play("Menu/Continue", "wait 0.2"); }
			// T1 compared with T1OpenChest shows that the restored background is the open-chest
			// one.
			Assert.True(Room.RoomNow == "K1" && Live("K1Entry") && Room.T1 == Room.T1OpenChest);
			Assert.Equal(held, Held);
			Assert.Equal(new[] { true, true, false, false }, Inventory.ItemInvent[0].GetComponent<MapItem>().MapNumber);
			Assert.True(Room.DoorK1_T2 && Room.DoorT3Open && Room.ЛюкОткрыт && Room.ChestHold1Open && Room.K1PictureUsed && Save.UsedStairs);
			Assert.Equal("picture lit", Room.K1Picture.GetComponent<Image>().sprite.name);
			Assert.True(Room.ItemK2_mini[1].transform.FindChild("Лестница").gameObject.activeSelf);
			// After a frame, none of the items already used or picked up may be back in the scene.
			Play("wait 0.1");
			var used = new[] { "Топор", "КлючКрасный", "Спички", "Свеча", "Ключ от сундука", "Ключ синий", "Лестница", "Map1", "Map2", "Ключ зеленый" };
			Assert.Empty(Save.ItemInScene.Where(i => i != null).Select(i => i.name).Intersect(used));
		}
	}

	[Fact]
	public void SmokeDriftsAndReturnsToItsRespawnPoint()
	{
		NewGame();
		var smoke = GameObject.Find("Smoke").transform;
		// After 2 s the smoke's x is past 170. Later it is lower again, back toward its respawn
		// point.
		Play("wait 2");
		var drifted = smoke.position.x;
		Assert.True(drifted > 170);
		Play("wait 3.2");
		Assert.True(smoke.position.x < drifted);
	}
}
