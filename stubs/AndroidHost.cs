// Stand-in for the Android app and its server that host the Unity view: hands home data in, answers
// the game's requests, gives boosters, and prints what the app would show for what it is sent.
using System;
using System.Collections.Generic;

public static class AndroidHost {
	/// <summary>What the game sent the app, in order.</summary>
	public static readonly List<string> Sent = new List<string>();
	static bool s_Listening;

	/// <summary>Hands the home data in and listens for the game's requests.</summary>
	public static void Start(string homeJson) {
		Sent.Clear();
		GameDataControl.CreateInstance().InitChickenList(homeJson);
		if (s_Listening) {
			return;
		}
		s_Listening = true;
		EventCenter.AddListener<int>(MyEventType.UseFeed, UseFeed);
		EventCenter.AddListener<int>(MyEventType.AddToCage, AddToCage);
		EventCenter.AddListener<string>(MyEventType.TaskReport, task => Print("TaskReport " + task));
		EventCenter.AddListener<int>(MyEventType.AddShit, count => Print("AddShit " + count));
		EventCenter.AddListener(MyEventType.Store, () => Print("Store " + GameDataControl.CreateInstance().GetReportJson()));
		foreach (MyEventType e in new[] { MyEventType.FeedEnough, MyEventType.CleanShit, MyEventType.CleanBug, MyEventType.CleanFanZao, MyEventType.GameChickenEatSuperFoodEnd }) {
			EventCenter.AddListener(e, () => Print(e.ToString()));
		}
	}

	/// <summary>The server takes the feed and lets the dragon eat it.</summary>
	static void UseFeed(int id) {
		Print("UseFeed " + id);
		EventCenter.Broadcast<string>(MyEventType.GameChickenEatFood, id + ":1");
	}

	/// <summary>The server buys the dragon.</summary>
	static void AddToCage(int id) {
		Print("AddToCage " + id);
		EventCenter.Broadcast<int>(MyEventType.GameChickenReward, id);
	}

	static void Print(string line) {
		Sent.Add(line);
		Console.WriteLine("[app] " + line);
	}

	/// <summary>The app gives a dragon a booster: it rolls the gain and lets the dragon eat it.</summary>
	public static void Booster(int id) {
		GameDataControl.CreateInstance().GetEatSuperFoodToWeight();
		EventCenter.Broadcast<int>(MyEventType.GameChickenEatSuperFood, id);
	}

	/// <summary>The server sends new home data.</summary>
	public static void Refresh(string homeJson) {
		GameDataControl.CreateInstance().RefreshChickenList(homeJson);
	}
}
