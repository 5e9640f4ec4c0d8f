/*
 * Checks the monsters and the four puzzles by replaying taps, touch phases and trigger events
 * through Play, then reading component fields, the inventory, the room and the save flags.
 * Monsters count down while the player is in their room, die only to one named item, and their
 * kills are recorded in Save fields. Each puzzle is solved step by step, and the tests check what
 * it opens or gives and which room the player ends up in.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MonsterPuzzleTests : GameTest
{
	/// <summary>
	/// TimeDead is the text of the monster's countdown, and it is cleared once the monster dies.
	/// </summary>
	static string TimeDead => GameObject.Find("TimeDead").GetComponent<Text>().text;

	/// <summary>
	/// Holds the axe, goes from T1 to K1, breaks the closed door to T2 and enters through the
	/// opened one.
	/// </summary>
	void EnterT2() => Use("Топор", "Main Camera/DoorT1_K1", "Main Camera/DoorK1_T2Close", "Main Camera/DoorK1_T2Open");

	[Fact]
	public void MonsterCountsDownAndDiesOnlyToItsItem()
	{
		NewGame();
		// Give fills slots 0 to 2 with the pistol, ammo and candle. Join(1, 0) combines ammo and
		// pistol into "Пистолет заряженный 1" while the inventory is open, and the second
		// OpenInvent closes it again.
		Give("Пистолет 1", "Патроны", "Свеча");
		Play("Main Camera/OpenInvent");
		Join(1, 0);
		Play("Main Camera/OpenInvent");
		EnterT2();
		Play("wait 1.5");
		// Holding the candle, a wrong item, and clicking the monster must leave it alive.
		Assert.Equal("4", TimeDead);
		Use("Свеча", "MonsterT2/ClickMonster");
		Assert.True(Live("MonsterT2"));

		// The loaded pistol kills it: an interstitial is shown, MonsterT2Dead is set, the
		// countdown and hand are cleared, and the green key drops beside the unused candle.
		var printed = Use("Пистолет заряженный 1", "MonsterT2/ClickMonster", "wait 0.1");
		Assert.Contains("ad: interstitial", printed);
		Assert.True(!Live("MonsterT2") && Save.MonsterT2Dead);
		Assert.Equal(("", ""), (TimeDead, Inventory._ItemInHand));
		Assert.Equal(new[] { "Ключ зеленый", "Свеча" }, Held);
		ToMenuAndContinue();
		Assert.Equal("T2", Room.RoomNow);
		// After Continue, Monsters[0] is null rather than restored, and the dead flag is still
		// set.
		Assert.True(Save.Monsters[0] == null && Save.MonsterT2Dead);
	}

	[Fact]
	public void EachMonsterDiesToItsOwnItemAndItsKillIsRecorded()
	{
		NewGame();
		// The order matches the indices of Save.Monsters: slot i is killed by kills[i].item, and
		// the matching Save flag records it.
		var kills = new (string item, Func<bool> recorded)[]
		{
			("Пистолет заряженный 1", () => Save.MonsterT2Dead), ("Сабля", () => Save.MonsterT3Dead), ("Попугай", () => Save.MonsterK2Dead),
			("Пистолет заряженный 2", () => Save.MonsterK3Dead), ("Кости", () => Save.MonsterT1Dead),
		};
		for (int i = 0; i < 5; i++)
		{
			var monster = Save.Monsters[i];
			// The monster and its parent are both activated, so each one can be clicked without
			// walking to its room.
			monster.SetActive(true);
			monster.transform.parent.gameObject.SetActive(true);
			// The killing item is taken from Save.ItemInvent and written straight into the first
			// empty slot, which skips the pickup. Use then finds it already held.
			Inventory.ItemInvent[Array.IndexOf(Inventory.ItemInvent, null)] = Save.ItemInvent.First(p => p.GetComponent<Item>().Name == kills[i].item);
			Use(kills[i].item, monster.name + "/ClickMonster", "wait 0.1");
			Assert.True(kills[i].recorded() && !monster.activeSelf);
		}
		// Five kills leave four items: the green and golden keys, the ladder, and the map, whose
		// third piece came from a kill.
		Assert.Equal(new[] { "Ключ зеленый", "Ключ золотой", "Лестница", "Map" }, Held);
		Assert.Equal(new[] { false, false, true, false }, Inventory.ItemInvent.First(i => i != null && i.name == "Map").GetComponent<MapItem>().MapNumber);
	}

	[Fact]
	public void AtZeroDeathShakesTheScreenSavesAtK1AndTheGameGoesOn()
	{
		NewGame();
		Give("Спички");
		EnterT2();
		// The item position in T2 is kept so the death shake can be detected as a change.
		var view = Room.ItemT2.transform.position;
		// Six seconds run past the countdown. Dead appears, and the game is saved at K1 with Game
		// set to "Continue".
		var printed = Play("wait 6");
		Assert.True(Live("Dead"));
		Assert.Equal(("K1", "Continue"), (PlayerPrefs.GetString("RoomNow"), PlayerPrefs.GetString("Game")));
		Assert.NotEqual(view, Room.ItemT2.transform.position);
		// The shake is expected to leave the background back at zero even though the T2 items have
		// moved.
		Assert.Equal(new Vector3(0, 0, 0), Room.BackGround.transform.localPosition);
		printed += Play("wait 3");
		Assert.Contains("ad: interstitial", printed);
		// Three more seconds show an interstitial, load level 3, play movie 2.mp4 and return to
		// level 2. The player is then in K1 with the matches still held.
		Assert.Contains("level 3 loaded\nmovie 2.mp4\nlevel 2 loaded", printed.Replace("\r", ""));
		Play("wait 0.1");
		Assert.Equal(("K1", "K1"), (Room.RoomNow, Room.BackGround.GetComponent<Image>().sprite.name));
		Assert.Equal(new[] { "Спички" }, Held);
	}

	[Fact]
	public void PuzzleT2OpensOnlyWhileAllEightZonesHoldTheirParts()
	{
		NewGame();
		EnterT2();
		// Part2 dropped into Zone1_0 is the wrong part, so the zone's flag stays false.
		Play("Main Camera/PuzzleT2", "Zone1_0/OnTriggerEnter2D Part2");
		var puzzle = Room.T2Pazzle.GetComponent<PazzleT2>();
		Assert.False(puzzle._1[0]);
		// Eight zones, Zone1_0 to Zone4_1, each take Part k. OpenT2 must stay absent until the
		// last one is filled.
		for (int k = 1; k <= 4; k++)
			for (int i = 0; i < 2; i++)
			{
				Assert.False(Live("OpenT2"));
				Play($"Zone{k}_{i}/OnTriggerEnter2D Part{k}");
			}
		Assert.True(Live("OpenT2"));
		// Taking any one part out closes the puzzle again, so it is put back before opening.
		Play("Zone3_1/OnTriggerExit2D Part3");
		Assert.False(Live("OpenT2"));
		Play("Zone3_1/OnTriggerEnter2D Part3");

		// Opening shows an interstitial, hides the puzzle, destroys its button (a null reference)
		// and gives the saber in T2.
		Assert.Contains("ad: interstitial", Play("PazzleT2/OpenClick", "wait 0.1"));
		Assert.True(!Room.T2Pazzle.activeSelf && puzzle.ButtonPazzle == null);
		Assert.Equal("T2", Room.RoomNow);
		Assert.Equal(new[] { "Сабля" }, Held);
	}

	[Fact]
	public void PuzzleK2TurnsThePickAndOpensTheLock()
	{
		NewGame();
		Give("Отмычка");
		// Holding the pick inside the K2 puzzle moves it out of the inventory into the puzzle's
		// Jimmy, leaving the hand and inventory empty.
		Play("Main Camera/PazzleK2");
		Hold("Отмычка");
		var pick = Room.K2Pazzle.GetComponent<PazzleK2>().Jimmy.transform;
		Assert.True(pick.gameObject.activeSelf);
		Assert.Equal(("", 0), (Inventory._ItemInHand, Held.Length));

		// After this touch sequence the pick's z rotation is expected to be 2, checked to three
		// decimals. The next sequence, which ends the touch and lifts it, leaves it at 1.
		Play("PazzleK2/Down", "PazzleK2/PointerEnter 1", "touch 600 300 Began", "touch 660 300 Moved", "touch 660 300 Moved");
		Assert.Equal(2, pick.eulerAngles.z, 3);
		Play("touch 660 300 Stationary", "PazzleK2/PointerEnter 3", "touch 720 300 Moved", "touch 720 300 Ended", "untouch", "PazzleK2/Up");
		Assert.Equal(1, pick.eulerAngles.z, 3);

		// The pick entering the trigger shows OpenK2 and tightens the belts, and leaving it undoes
		// both.
		Play("K2Trigger/OnTriggerEnter2D Отмычка");
		Assert.True(Live("OpenK2"));
		Assert.Equal("belts tight", GameObject.Find("Belts").GetComponent<Image>().sprite.name);
		Play("K2Trigger/OnTriggerExit2D Отмычка");
		Assert.False(Live("OpenK2"));
		Assert.Equal("belts", GameObject.Find("Belts").GetComponent<Image>().sprite.name);

		var belts = GameObject.Find("Belts").GetComponent<Image>();
		// Entering again and then tapping open tears the belts, shows an ad, hides the puzzle,
		// activates Monsters[4] and moves to K2_3. All of this is checked again after Continue.
		Assert.Contains("ad: interstitial", Play("K2Trigger/OnTriggerEnter2D Отмычка", "K2Trigger/OpenClick"));
		Assert.Equal("belts torn", belts.sprite.name);
		Assert.True(!Room.K2Pazzle.activeSelf && Save.PazzleK2Open && Save.Monsters[4].activeSelf);
		Assert.Equal("K2_3", Room.RoomNow);
		Assert.True(Save.K2PazzleOpen.activeSelf && !Save.K2PazzleClose.activeSelf);

		ToMenuAndContinue();
		Assert.True(Save.K2PazzleOpen.activeSelf && !Save.K2PazzleClose.activeSelf && Save.Monsters[4].activeSelf && Save.PazzleK2Open);
	}

	[Fact]
	public void PuzzleK3SwapsTilesOnlyWithTheEmptyPlacesAndGivesItsItem()
	{
		NewGame();
		// ButtonLast 16 shows Last16. Dragging tile 0 onto 1 swaps nothing, because 1 is not an
		// empty place.
		Play("Main Camera/PazzleK3", "PazzleK3/ButtonLast 16", "PazzleK3/Down 0", "PazzleK3/PointerEnter 1");
		var tiles = Room.K3Pazzle.GetComponent<PazzleK3>();
		Assert.True(Live("Last16"));
		Assert.Equal("11", tiles.Image[0].name);
		var place = tiles.Image[10].transform.position;
		// Onto the empty place 10 the names swap, while the entry at index 10 keeps the position
		// it had, so tiles trade slots and not positions.
		Play("PazzleK3/Down 0", "PazzleK3/PointerEnter 10");
		Assert.Equal(("16", "11"), (tiles.Image[0].name, tiles.Image[10].name));
		Assert.Equal(place, tiles.Image[10].transform.position);
		Assert.False(tiles.End);
		// Two more swaps put the names in order 1 to 20, and End becomes true.
		Play("PazzleK3/Down 15", "PazzleK3/PointerEnter 0", "PazzleK3/Down 19", "PazzleK3/PointerEnter 5");
		Assert.True(tiles.End);
		Assert.Equal(Enumerable.Range(1, 20).Select(n => n.ToString()), tiles.Image.Select(t => t.name));

		// After the last buttons and 0.4 s, tiles 16 and 20 show their sprites but no item is
		// given yet. After 0.2 s more, the bones are given and the puzzle closes in K3.
		Play("PazzleK3/ButtonLast 16", "PazzleK3/ButtonLast 20", "wait 0.4");
		Assert.Equal(("tile 16", "tile 20"), (tiles.Image[15].GetComponent<Image>().sprite.name, tiles.Image[19].GetComponent<Image>().sprite.name));
		Assert.Empty(Held);
		Play("wait 0.2");
		Assert.Equal(new[] { "Кости" }, Held);
		Assert.True(!Room.K3Pazzle.activeSelf && !tiles.OpenPazzle.activeSelf);
		Assert.Equal("K3", Room.RoomNow);
	}

	[Fact]
	public void DragPuzzleKeepsEachPieceOnlyOnItsOwnTarget()
	{
		NewGame();
		Use("Ключ зеленый", "Main Camera/DoorT1_K1", "Main Camera/DoorK1_T3");
		// Piece 3 follows the touch to 500,400. Staying on Target4, which is not its own target,
		// does not mark it as placed.
		Use("Ключ золотой", "Main Camera/DoorT3_K3", "PazzleK3_2/Down 3", "touch 500 400 Moved", "Target4/OnTriggerStay2D Piece3");
		var drag = GameObject.Find("PazzleK3_2").GetComponent<PazzleK3_2>();
		Assert.Equal(new Vector3(500, 400, 0), drag.Image[3].transform.position);
		Assert.False(drag.ItemStay[3]);
		// On Target3, releasing snaps the piece onto its ImageStay spot and reparents it under
		// "Placed".
		Play("Target3/OnTriggerStay2D Piece3", "PazzleK3_2/Up 3");
		Assert.True(drag.ItemStay[3]);
		Assert.Equal(drag.ImageStay[3].transform.position, drag.Image[3].transform.position);
		Assert.Equal("Placed", drag.Image[3].transform.parent.name);

		var printed = "";
		// The other 19 pieces are placed the same way. The last one shows an ad, gives the yellow
		// key and removes the board in K3.
		for (int i = 0; i < 20; i++)
			if (i != 3) printed += Play($"PazzleK3_2/Down {i}", $"Target{i}/OnTriggerStay2D Piece{i}", $"PazzleK3_2/Up {i}");
		Assert.Contains("ad: interstitial", printed);
		Assert.Equal(new[] { "Ключ желтый" }, Held);
		Assert.True(!Live("PazzleK3_2") && !Live("DragBoard"));
		Assert.Equal("K3", Room.RoomNow);
	}
}
