// The player: loads a home JSON file into the host stand-in, loads the scene, then reads typed
// commands, runs game time after each and prints the screen.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program {
	static int Main(string[] args) {
		if (args.Length != 1) {
			Console.WriteLine("usage: dotnet run --project example -- HOME.json");
			// Exits with 2 on a wrong argument count, and with 0 once standard input ends.
			return 2;
		}
		AndroidHost.Start(File.ReadAllText(args[0]));
		HomeScene.Load();
		// Plays 2 s, that is 20 frames of 0.1 s, so Start methods and early coroutines run before
		// the first screen is printed.
		Player.Run(2);
		Screen();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			// A command that throws still lets 2 s of game time pass before the next screen.
			float seconds = 2;
			try {
				seconds = Command(words[0], words.Length > 1 ? words[1] : null);
			} catch (Exception e) when (e is FormatException || e is IOException || e is ArgumentException || e is LitJson.JsonException) {
				Console.WriteLine("can't: " + e.Message);
			}
			Player.Run(seconds);
			Screen();
		}
		return 0;
	}

	/// <summary>Runs one command; returns the game time to run after it.</summary>
	static float Command(string verb, string arg) {
		switch (verb) {
		case "feed":
		case "cure":
		case "calm":
		case "sell":
		case "tap":
		case "booster":
			// A missing or non-numeric id makes int.Parse throw FormatException, which Main
			// reports.
			ChickenControl dragon = HomeScene.Find(int.Parse(arg ?? ""));
			if (dragon == null) {
				Console.WriteLine("no dragon " + arg);
			} else if (verb == "tap") {
				// Goes through SendMessage, so it reaches any OnMouseDown that the dragon's
				// scripts define.
				dragon.gameObject.SendMessage("OnMouseDown");
			} else if (verb == "booster") {
				AndroidHost.Booster(dragon.m_ChickenId);
			} else if (!HomeScene.Tap(dragon, verb)) {
				Console.WriteLine("the " + verb + " button of dragon " + arg + " is hidden: no tap");
			}
			return 2;
		case "clean":
			GameBianBianControl pile = HomeScene.Each<GameBianBianControl>().FirstOrDefault();
			if (pile == null) {
				Console.WriteLine("no dirt to clean");
			} else {
				pile.OnClickBianBian();
			}
			return 2;
		case "refresh":
			AndroidHost.Refresh(File.ReadAllText(arg ?? ""));
			return 2;
		case "wait":
			// Player.Run rounds to whole frames, so "wait 0.26" gives 2.6 frames, which rounds to
			// 3 frames or 0.3 s.
			return float.Parse(arg ?? "");
		default:
			Console.WriteLine("commands: feed ID, cure ID, calm ID, sell ID, tap ID, booster ID, clean, refresh FILE, wait N");
			// An unknown verb only prints the list of commands and returns 0, so no game time
			// passes.
			return 0;
		}
	}

	static void Screen() {
		Console.WriteLine("-- " + Player.time.ToString("0.0") + " s");
		foreach (ChickenControl c in HomeScene.Each<ChickenControl>()) {
			ChickenData data = c.GetComponent<ChickenData>();
			Console.WriteLine("dragon " + c.m_ChickenId + ": " + data.m_ProgressTv.text + " fill " + data.m_PorgressBar.fillAmount.ToString("0.00")
				+ " scale " + c.transform.localScale.x.ToString("0.00") + " buttons [" + HomeScene.Shown(c) + "] clip " + c.GetComponent<Animator>().m_State
				+ (c.GuideHand.activeSelf ? " hand" : "") + " at " + c.transform.parent.localPosition + " depth " + c.transform.localPosition.z.ToString("0"));
		}
		GameDataControl game = GameDataControl.CreateInstance();
		AudioClip sound = GameObject.Find("Music_Background").GetComponent<AudioSource>().m_LastPlayed;
		// ToastUtil.Instance is set in ToastUtil.Awake, so this line needs the scene loaded first.
		Console.WriteLine("piles " + HomeScene.Each<GameBianBianControl>().Count + ", dirt " + game.GetBianBianNum + ", feed " + game.GetFoodNum
			+ ", toast: " + (ToastUtil.Instance.m_ToastText.text ?? "-") + ", sound: " + (sound != null ? sound.name : "-"));
	}
}
