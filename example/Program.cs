using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine host's part: loads level 0, then takes the player's taps as typed lines, runs a frame after
/// each and prints what the screen shows.
/// </summary>
public static class Program
{
	public const float FrameTime = 1f / 30;

	public static void Main(string[] args)
	{
		Application.persistentDataPath = args.Length > 0 ? args[0]
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "escape", "data");
		Start();
		Console.WriteLine(Status());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Do(line);
			Console.WriteLine(Status());
		}
	}

	/// <summary>Loads level 0 and runs its first frame.</summary>
	public static void Start()
	{
		EngineHost.LevelBuilder = Levels.Build;
		EngineHost.LoadLevel(0);
		EngineHost.Frame(FrameTime);
	}

	/// <summary>
	/// NAME/Method [arg] sends Method to the live object NAME (arg: an integer, or the name of an object
	/// whose Collider2D is handed on); wait S; touch X Y PHASE; untouch; mouse X Y. Then a frame runs.
	/// </summary>
	public static void Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "wait":
				for (float t = 0; t < Number(words[1]); t += FrameTime) EngineHost.Frame(FrameTime);
				return;
			case "touch":
				Input.SetTouches(new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = Enum.Parse<TouchPhase>(words[3]) });
				break;
			case "untouch":
				Input.SetTouches();
				break;
			case "mouse":
				Input.mousePosition = new Vector2(Number(words[1]), Number(words[2]));
				break;
			default:
				EngineHost.Frame(FrameTime, () => Send(line.Trim()));
				return;
		}
		EngineHost.Frame(FrameTime);
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Send(string line)
	{
		int slash = line.IndexOf('/');
		var call = line.Substring(slash + 1).Split(' ', 2);
		var target = slash > 0 ? GameObject.Find(line.Substring(0, slash)) : null;
		object arg = null;
		if (call.Length > 1)
			arg = int.TryParse(call[1], out var n) ? n : UnityEngine.Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.name == call[1]);
		if (target == null || (call.Length > 1 && arg == null))
			Console.WriteLine("nothing live to take: " + line);
		else
			target.SendMessage(call[0], arg);
	}

	/// <summary>The level; in the game also the room, the background, the item in hand and the inventory.</summary>
	public static string Status()
	{
		var status = "level " + EngineHost.Level;
		var camera = GameObject.Find("Main Camera");
		var room = camera?.GetComponent<Room>();
		if (room == null) return status;
		var inventory = camera.GetComponent<Inventory>();
		return status + " | room " + Or(room.RoomNow) + " | background " + room.BackGround.GetComponent<Image>().sprite.name
			+ " | hand " + Or(inventory._ItemInHand) + " | inventory:"
			+ string.Concat(inventory.ItemInvent.Select((item, i) => item == null ? "" : " " + i + " " + item.GetComponent<Item>().Name));
	}

	static string Or(string text) => string.IsNullOrEmpty(text) ? "-" : text;
}
