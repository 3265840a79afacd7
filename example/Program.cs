// The start: plays the Unity player's part. It loads Scene_Intro, runs the frame loop, and reads one command a line
// from standard input (see README), printing what a player would see.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Player
	{
		public static TextWriter Out = Console.Out;

		/// <summary>A fresh player: registers the scenes and loads the first one.</summary>
		public static void Boot()
		{
			Engine.Reset();
			Scenes.Register();
			Engine.LoadScene("Scene_Intro");
		}

		/// <summary>Runs one command; false on quit.</summary>
		public static bool Run(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			switch (w[0])
			{
				case "tap": if (w.Length > 1) Tap(w[1]); else Out.WriteLine("tap what?"); break;
				case "send": if (w.Length > 2) Send(w[1], w[2]); else Out.WriteLine("send OBJECT METHOD"); break;
				case "key":
					if (w.Length > 1 && Enum.TryParse(w[1], out KeyCode k)) { Engine.PressKey(k); Engine.Frame(); }
					else Out.WriteLine("unknown key: " + (w.Length > 1 ? w[1] : ""));
					break;
				case "wait": Engine.Step(w.Length > 1 ? float.Parse(w[1], CultureInfo.InvariantCulture) : 1f); break;
				case "pause": Engine.ApplicationPause(true); Engine.Frame(); break;
				case "resume": Engine.ApplicationPause(false); Engine.Frame(); break;
				case "show": Show(); break;
				case "quit": return false;
				default: Out.WriteLine("unknown command: " + w[0]); break;
			}
			return true;
		}

		/// <summary>What a tap on the object does: its UIEventListener.onClick, else the handler the scene wires to it.</summary>
		public static void Tap(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) { Out.WriteLine("nothing to tap named " + name + " on screen"); return; }
			Collider touch = go.GetComponent<Collider>();
			if (touch != null && !touch.enabled) { Out.WriteLine(name + " takes no touch now"); return; }
			UIEventListener l = go.GetComponent<UIEventListener>();
			if (l != null && l.onClick != null) l.onClick(go);
			else if (Scenes.Buttons.TryGetValue(name, out var h)) Engine.CallByName(h.Key, h.Value);
			else { Out.WriteLine("nothing is wired to " + name); return; }
			Engine.Frame();
		}

		static void Send(string obj, string method)
		{
			GameObject go = GameObject.Find(obj);
			if (go == null) { Out.WriteLine("no object named " + obj); return; }
			bool any = false;
			foreach (Component c in go.GetComponents<Component>()) any |= Engine.CallByName(c, method);
			if (!any) Out.WriteLine(obj + " has no method " + method);
			Engine.Frame();
		}

		public static void Show()
		{
			string scene = Engine.ActiveScene;
			Out.Write("== " + scene);
			if (scene == "Scene_Game")
				Out.Write(string.Format(CultureInfo.InvariantCulture, "  score {0}  coins {1:0.#}  best {2}", Singleton<GameData>.Instance.nScore,
					Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount, Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore));
			Out.WriteLine();
			if (scene == "Scene_Game" && Singleton<GameData>.Instance.bGameStart) Out.WriteLine("ahead: " + Ahead());
			GameObject root = GameObject.Find("UI Root");
			if (root == null) return;
			for (int i = 0; i < root.transform.childCount; i++)
			{
				GameObject panel = root.transform.GetChild(i).gameObject;
				if (!panel.activeSelf) continue;
				var sw = new StringWriter();
				Describe(panel.transform, sw);
				// A panel with a background of its own is on screen even when it holds no text.
				if (sw.ToString().Length > 0 || panel.GetComponent<UISprite>() != null) Out.Write("[" + panel.name + "]\n" + sw);
			}
		}

		/// <summary>The next tiles as the player sees them: the clip on the tile's wall, or "-" for open bridge.</summary>
		static string Ahead()
		{
			GameObject gm = GameObject.Find("GameMgr");
			int pos = (int)typeof(GameManager).GetField("nBridgeIndexPos", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gm.GetComponent<GameManager>());
			BridgePlacementSystem bps = GameObject.Find("BridgeSystem").GetComponent<BridgePlacementSystem>();
			var parts = new System.Collections.Generic.List<string>();
			for (int k = 1; k <= 6; k++)
			{
				int i = (pos + k) % 90;
				Transform wall = bps.BunchObjects[i / 30].Bridge[i % 30].transform.GetChild(0);
				tk2dSpriteAnimator a = wall.GetComponent<tk2dSpriteAnimator>();
				parts.Add(wall.gameObject.activeSelf && a.CurrentClip != null ? a.CurrentClip.name : "-");
			}
			return string.Join(" ", parts);
		}

		static void Describe(Transform t, TextWriter w)
		{
			UILabel label = t.GetComponent<UILabel>();
			if (label != null && label.enabled && label.text.Length > 0) w.WriteLine("  " + t.name + ": " + label.text.Replace("\n", " / "));
			UISprite sprite = t.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && sprite.spriteName.Length > 0) w.WriteLine("  " + t.name + " (" + sprite.spriteName + ")");
			for (int i = 0; i < t.childCount; i++)
				if (t.GetChild(i).gameObject.activeSelf) Describe(t.GetChild(i), w);
		}

		public static void Main()
		{
			Boot();
			Engine.Step(0.1f);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length > 0) Out.WriteLine("> " + line.Trim());
				if (!Run(line)) break;
			}
		}
	}
}
