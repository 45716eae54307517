// The start of the game: does the engine's part. It builds the scene (Scene.cs), runs frames in real
// time and reads typed commands from standard input, printing each command's effect:
//   tap <name or path>   tap an active object (name#N: the N-th of that name; or the text of its label)
//   square <file> <rank> tap a board point as a finger would (file 0-8 from the left, rank 0-9 from the top)
//   escape               press the Escape (back) key
//   wait <seconds>       let the game run
//   show                 the open menu, dialog and tips with their texts, the coins and the board
//   quit
// Data folders: env UNITY_DATA_PATH / UNITY_PERSISTENT_PATH, read by the engine stand-in (PlayerPrefs live there).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using GameClient;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		const float FrameTime = 1 / 30f;

		public static int Main()
		{
			Console.OutputEncoding = Encoding.UTF8;
			EngineHost.Reset();
			var scene = Scene.Build();

			var commands = new BlockingCollection<string>();
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null) commands.Add(line);
				commands.CompleteAdding();
			}) { IsBackground = true }.Start();

			var clock = Stopwatch.StartNew();
			double last = 0, waitUntil = 0;
			bool waiting = false;
			while (!EngineHost.QuitRequested)
			{
				double now = clock.Elapsed.TotalSeconds;
				EngineHost.Frame((float)Math.Min(Math.Max(now - last, 0.001), 0.25));
				last = now;
				if (waiting && now >= waitUntil)
				{
					waiting = false;
					Status();
				}
				string command;
				if (!waiting && commands.TryTake(out command))
				{
					Console.WriteLine("> " + command);
					double seconds;
					if (!Run(scene, command.Trim(), out seconds)) break;
					if (seconds > 0) { waiting = true; waitUntil = now + seconds; }
				}
				else if (!waiting && commands.IsCompleted) break;
				int sleep = (int)((last + FrameTime - clock.Elapsed.TotalSeconds) * 1000);
				if (sleep > 0) Thread.Sleep(sleep);
			}
			if (EngineHost.QuitRequested) Console.WriteLine("The game quit.");
			return 0;
		}

		/// <summary>Runs one command; false to stop. A wait comes back as seconds to let pass.</summary>
		static bool Run(Scene scene, string command, out double wait)
		{
			wait = 0;
			var words = command.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "quit":
					return false;
				case "show":
					Show(scene);
					return true;
				case "wait":
					if (!double.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out wait)) Console.WriteLine("wait <seconds>");
					return true;
				case "escape":
					EngineHost.PressKey(KeyCode.Escape);
					EngineHost.Frame(FrameTime);
					break;
				case "tap":
					var go = scene.Find(arg);
					if (go == null) { Console.WriteLine("No active object " + arg); return true; }
					Console.WriteLine("tap " + Scene.PathOf(go));
					EngineHost.Tap(go);
					break;
				case "square":
					int file, rank;
					var xy = arg.Split(' ');
					var point = UnityEngine.Object.FindObjectOfType<DetectionClickPoint>();
					if (xy.Length != 2 || !int.TryParse(xy[0], out file) || !int.TryParse(xy[1], out rank)) { Console.WriteLine("square <file 0-8> <rank 0-9>"); return true; }
					if (point == null) { Console.WriteLine("No board on screen"); return true; }
					EngineHost.Tap(point.gameObject, Scene.SquarePoint(file, rank));
					break;
				default:
					Console.WriteLine("Commands: tap <name or path>, square <file> <rank>, escape, wait <seconds>, show, quit");
					return true;
			}
			EngineHost.Frame(FrameTime);
			Status();
			return true;
		}

		/// <summary>One line: the open menu, dialog and tips, and the coins.</summary>
		static void Status()
		{
			var ui = MainUIController.Instance;
			Console.WriteLine("  [menu: " + string.Join(" ", Shown<MenuName>(ui)) + " | dialog: " + ui.CurrentDialogType
				+ " | tips: " + string.Join(" ", Tips()) + " | coins: " + (Client.ModPlayer == null ? "-" : Client.ModPlayer.CoinNum.ToString()) + "]");
		}

		/// <summary>The active children of the UI root named after that enum (menus or dialogs).</summary>
		static string[] Shown<TName>(MainUIController ui)
		{
			var names = Enum.GetNames(typeof(TName));
			return Enumerable.Range(0, ui.transform.childCount).Select(i => ui.transform.GetChild(i).gameObject)
				.Where(go => go.activeSelf && names.Contains(go.name)).Select(go => go.name).ToArray();
		}

		static string[] Tips()
		{
			return TipRootController.instance.tips.Where(t => t.items.Any(i => i.activeInHierarchy)).Select(t => t.type.ToString()).ToArray();
		}

		static void Show(Scene scene)
		{
			var ui = MainUIController.Instance;
			Status();
			foreach (var name in Shown<MenuName>(ui).Concat(Shown<DialogName>(ui)))
				Describe(ui.transform.Find(name).gameObject, name);
			foreach (var tip in TipRootController.instance.tips)
				foreach (var item in tip.items.Where(i => i.activeInHierarchy)) Describe(item, "tip " + tip.type);
			var board = UnityEngine.Object.FindObjectOfType<PieceManager>() != null ? PieceManager.instance.pieceList
				: UnityEngine.Object.FindObjectOfType<PieceManualManager>() != null ? PieceManualManager.instance.pieceList : null;
			if (board != null) Board(board);
		}

		/// <summary>Texts of the active objects under root; * marks what a tap reaches (with its child texts on its line).</summary>
		static void Describe(GameObject root, string title)
		{
			Console.WriteLine(title + ":");
			var summed = new System.Collections.Generic.HashSet<GameObject>();
			foreach (var go in Tree(root).Where(g => g.activeInHierarchy && g.GetComponent<Piece>() == null))
			{
				if (go.transform.parent != null && summed.Contains(go.transform.parent.gameObject)) continue;
				string tap = go.GetComponents<IPointerClickHandler>().Any(h => !(h is Behaviour) || ((Behaviour)h).enabled) ? " *" : "";
				var text = go.GetComponent<Text>();
				var item = go.GetComponent<EndGameItem>();
				var setting = go.GetComponent<BtnSettingSwitch>();
				if (item != null)
					Console.WriteLine("  " + go.name + " " + item.numLabel.text + item.nameLabel.text + (item.lockImage.gameObject.activeSelf ? " [locked]" : item.finishImage.gameObject.activeSelf ? " [done]" : "") + tap);
				else if (setting != null)
					Console.WriteLine("  " + go.name + ": " + string.Join("/", setting.textList.Where(o => o.enabled).Select(o => o.GetComponent<Text>().text)) + tap);
				else if (text != null)
					Console.WriteLine("  " + go.name + ": " + text.text + tap);
				else if (tap != "")
					Console.WriteLine("  " + go.name + " " + string.Join(" ", Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).GetComponent<Text>()).Where(t => t != null && t.gameObject.activeSelf).Select(t => t.text)) + tap);
				else continue;
				if (item != null || setting != null || (text == null && tap != "")) summed.Add(go);
			}
		}

		static System.Collections.Generic.IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			for (int i = 0; i < go.transform.childCount; i++)
				foreach (var c in Tree(go.transform.GetChild(i).gameObject)) yield return c;
		}

		/// <summary>The 9 x 10 points as the screen shows them (rank 0 at the top), pieces by sprite name, + for move hints.</summary>
		static void Board(System.Collections.Generic.List<Piece> pieces)
		{
			var grid = new string[10, 9];
			foreach (var p in pieces)
				grid[(p.sqIndex >> 4) - 3, (p.sqIndex & 15) - 3] = p.GetComponent<Image>().sprite == null ? "?" : p.GetComponent<Image>().sprite.name;
			if (TipListManager.instance != null && TipListManager.instance.gameObject.activeInHierarchy)
				foreach (var tip in TipListManager.instance.GetComponentsInChildren<Image>())
				{
					var at = tip.rectTransform.anchoredPosition;
					int file = Mathf.RoundToInt(at.x / PieceManager.instance.cellWidth) - 1, rank = Mathf.RoundToInt(-at.y / PieceManager.instance.cellHight) - 1;
					if (tip.gameObject != TipListManager.instance.gameObject && file >= 0 && file < 9 && rank >= 0 && rank < 10 && grid[rank, file] == null) grid[rank, file] = "+";
				}
			Console.WriteLine("board:      " + string.Join("", Enumerable.Range(0, 9).Select(f => f.ToString().PadRight(10))));
			for (int r = 0; r < 10; r++)
				Console.WriteLine("  " + r.ToString().PadRight(9) + string.Join("", Enumerable.Range(0, 9).Select(f => (grid[r, f] ?? ".").PadRight(10))));
		}
	}
}
