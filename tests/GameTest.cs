using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, in a fresh data folder, types lines as a player would and
/// reads what they print.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	protected GameTest()
	{
		Console.SetOut(output);
		Application.persistentDataPath = Path.Combine(folder, "data");
		OnePF.OpenIAB.AnswerPaidInTests(false);
		Program.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}

	/// <summary>Types the lines; returns what they printed, with the status line after each.</summary>
	protected string Play(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (var line in lines)
		{
			Program.Do(line);
			Console.WriteLine(Program.Status());
		}
		return output.ToString();
	}

	protected static object Level => EngineHost.Level;
	protected static GameObject Camera => GameObject.Find("Main Camera");
	protected static Room Room => Camera.GetComponent<Room>();
	protected static Inventory Inventory => Camera.GetComponent<Inventory>();
	protected static SaveAndLoading Save => Camera.GetComponent<SaveAndLoading>();
	protected static string[] Held => Inventory.ItemInvent.Where(i => i != null).Select(i => i.GetComponent<Item>().Name).ToArray();
	protected static bool Live(string name) => GameObject.Find(name) != null;

	protected void NewGame() => Play("Menu/NewGame", "Prologue/ClickPicture", "Prologue/ClickPicture", "Prologue/ClickPicture", "wait 0.1");

	protected void ToMenuAndContinue() => Play("Main Camera/BackMenu", "wait 0.1", "Menu/Continue", "wait 0.2");

	/// <summary>Picks the items up wherever they lie in the level, as their own click does.</summary>
	protected static void Give(params string[] names)
	{
		foreach (var name in names) Save.ItemInScene.First(i => i != null && i.name == name).GetComponent<Item>().ItemClick();
	}

	protected void Hold(string name) =>
		Play("Main Camera/ClickItemInvent " + Array.FindIndex(Inventory.ItemInvent, i => i != null && i.GetComponent<Item>().Name == name),
			"Main Camera/ItemClickInventHand");

	/// <summary>Takes the item into the hand, then types the lines.</summary>
	protected string Use(string item, params string[] lines)
	{
		if (Array.IndexOf(Held, item) < 0) Give(item);
		Hold(item);
		return Play(lines);
	}

	protected void Join(int first, int second) =>
		Play("Main Camera/ItemJoin", "Main Camera/ClickItemInvent " + first, "Main Camera/ClickItemInvent " + second);
}
