/*
 * Drives the dragon nest as a player would. Each test builds a home-data JSON string, hands it to
 * AndroidHost.Start through Load, and loads the scene. It then advances time with Player.Run and
 * acts through taps, broadcasts or host calls. Results are read back from the scene objects, the
 * shared GameDataControl instance, the toast text and AndroidHost.Sent. Load seeds
 * UnityEngine.Random with 3 first, so walks, dirt drops and illness rolls come out the same on
 * every run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What a player does in the nest, through the scene stand-in and the host stand-in.</summary>
public class NestTests {
	/// <summary>
	/// Animals go in unquoted as a comma-joined list of Dragon strings. Guide is written as
	/// lowercase true/false because C# prints a bool as "True", which JSON rejects. For example,
	/// Home(Dragon(1,"1",1),4,1000,false) gives
	/// {"animalList":[{...}],"shitCount":4,"feedStat":1000,"newUserGuide":false}.
	/// </summary>
	static string Home(string animals, int shit, int feed, bool guide) {
		return "{\"animalList\":[" + animals + "],\"shitCount\":" + shit + ",\"feedStat\":" + feed + ",\"newUserGuide\":" + (guide ? "true" : "false") + "}";
	}

	/// <summary>
	/// Weight and limit are strings spliced in raw, so "2.4" appears as the JSON number 2.4 with no
	/// culture-dependent double formatting. Dragon(2,"5",4,"6") gives
	/// {"id":2,"currentWeight":5,"weightLimit":6,"status":4}.
	/// </summary>
	static string Dragon(int id, string weight, int status, string limit = "5") {
		return "{\"id\":" + id + ",\"currentWeight\":" + weight + ",\"weightLimit\":" + limit + ",\"status\":" + status + "}";
	}

	/// <summary>
	/// The defaults mean a clean nest, 1000 feed and no guide. The seed must be set before Start so
	/// every random roll after it repeats.
	/// </summary>
	static void Load(string animals, int shit = 0, int feed = 1000, bool guide = false) {
		UnityEngine.Random.InitState(3);
		AndroidHost.Start(Home(animals, shit, feed, guide));
		HomeScene.Load();
	}

	static ChickenData Data(int id) {
		return HomeScene.Find(id).GetComponent<ChickenData>();
	}

	/// <summary>
	/// Returns whatever HomeScene reports as shown for that dragon, or an empty string when no
	/// button is shown.
	/// </summary>
	static string Buttons(int id) {
		return HomeScene.Shown(HomeScene.Find(id));
	}

	static string Toast() {
		return ToastUtil.Instance.m_ToastText.text;
	}

	[Fact]
	public void NestShowsEachDragonAndEachPile() {
		Load(Dragon(1, "0.5", 1) + "," + Dragon(2, "2.4", 2) + "," + Dragon(3, "5", 4), 2);
		// At a 5-ton limit, 0.5 tons fills the bar to 0.1.
		Assert.Equal(("0.5吨", 0.1f, 1f), (Data(1).m_ProgressTv.text, Data(1).m_PorgressBar.fillAmount, Data(1).transform.localScale.x));
		Assert.Equal(("2.4吨", 1.35f, new Vector3(0, 20)), (Data(2).m_ProgressTv.text, Data(2).transform.localScale.x, Data(2).StatusPos.transform.localPosition));
		// Status 1 offers feed, status 2 offers cure and status 4 offers sell.
		Assert.Equal(("feed", "cure", "sell"), (Buttons(1), Buttons(2), Buttons(3)));
		Assert.StartsWith("Little", HomeScene.Find(1).GetComponent<Animator>().m_State);
		Assert.Equal("BigChickenShengbing", HomeScene.Find(2).GetComponent<Animator>().m_State);
		Assert.Equal(2, HomeScene.Each<GameBianBianControl>().Count);
		Player.Run(1);
		Transform walker = HomeScene.Find(1).transform;
		Vector3 at = walker.parent.localPosition;
		Assert.NotEqual(Vector3.zero, at);
		Player.Run(0.1f);
		// The walker's depth follows the height its parent had on the previous frame: z = |y +
		// 1000|.
		Assert.Equal(Mathf.Abs(at.y + 1000), walker.localPosition.z);
		Assert.Equal(Vector3.zero, HomeScene.Find(2).transform.parent.localPosition);
		// A walk ends on the frame that moves less than the 6 units of a full frame; each ends more
		// than 50 units from the last in x and in y.
		Transform grown = HomeScene.Find(3).transform.parent;
		var ends = new System.Collections.Generic.List<Vector3>();
		for (int i = 0; i < 3000; i++) {
			Vector3 was = grown.localPosition;
			Player.Run(0.1f);
			// The threshold sits just under 6 so that float error on a full frame is not counted
			// as a walk end.
			if (Vector3.Distance(was, grown.localPosition) < 5.999f) {
				ends.Add(grown.localPosition);
			}
		}
		// 3000 frames of 0.1 s cover 300 s of walking.
		Assert.True(ends.Count > 20);
		for (int i = 1; i < ends.Count; i++) {
			// The failure message prints both ends of the failing pair.
			Assert.True(Mathf.Abs(ends[i].x - ends[i - 1].x) > 50 && Mathf.Abs(ends[i].y - ends[i - 1].y) > 50, ends[i - 1] + " -> " + ends[i]);
		}
	}

	[Fact]
	public void RefreshUpdatesDragonsAndRemovesTheUnlisted() {
		Load(Dragon(1, "0.5", 1) + "," + Dragon(2, "2.4", 1));
		// Only dragon 1 is listed, with new weight and status; one frame is run so the refresh
		// applies.
		AndroidHost.Refresh(Home(Dragon(1, "3.2", 2), 0, 1000, false));
		Player.Run(0.1f);
		Assert.Equal(("3.2吨", "cure"), (Data(1).m_ProgressTv.text, Buttons(1)));
		Assert.Null(HomeScene.Find(2));
	}

	[Fact]
	public void FeedingAddsWeightCostsFeedAndGrowsTheDragon() {
		Load(Dragon(1, "4.6", 1));
		// Tap returns true when the button is accepted. While eating, no button is shown.
		Assert.True(HomeScene.Tap(HomeScene.Find(1), "feed"));
		Assert.Equal("", Buttons(1));
		Player.Run(2);
		ChickenBean bean = GameDataControl.CreateInstance().GetChickenData(1);
		Assert.InRange(bean.currentWeight, 4.9, 5.2);
		// Feed drops from 1000 to 800, so a meal costs 200. From 4.6 tons the meal reaches the
		// limit and status 4.
		Assert.Equal((4, "sell", 800), (bean.status, Buttons(1), GameDataControl.CreateInstance().GetFoodNum));
		Assert.StartsWith("小龙吃饱了", Toast());
		Assert.False(HomeScene.Tap(HomeScene.Find(1), "feed"));
	}

	[Fact]
	public void FeedingIsRefusedInADirtyNestOrWithoutFeed() {
		// Four piles block feeding with a toast.
		Load(Dragon(1, "1", 1), 4, 1000);
		HomeScene.Tap(HomeScene.Find(1), "feed");
		Assert.Equal("龙窝太脏了，赶紧清理一下吧", Toast());
		GameDataControl.CreateInstance().GetBianBianNum = 3;
		// With three piles but 199 feed, one short of a meal, only "FeedEnough" is sent. Neither
		// refusal sends anything else, and the weight stays at 1.
		GameDataControl.CreateInstance().GetFoodNum = 199;
		HomeScene.Tap(HomeScene.Find(1), "feed");
		Player.Run(2);
		Assert.Equal(new[] { "FeedEnough" }, AndroidHost.Sent);
		Assert.Equal(1, GameDataControl.CreateInstance().GetChickenData(1).currentWeight);
	}

	[Fact]
	public void AFreeMealCostsNoFeed() {
		Load(Dragon(1, "1", 1), 0, 500);
		// Broadcasting the eat event directly, with payload "1:0", skips the tap. Feed stays at
		// 500 while the weight still rises by 0.3 to 0.6.
		EventCenter.Broadcast<string>(MyEventType.GameChickenEatFood, "1:0");
		Player.Run(2);
		Assert.Equal(500, GameDataControl.CreateInstance().GetFoodNum);
		Assert.InRange(GameDataControl.CreateInstance().GetChickenData(1).currentWeight, 1.3, 1.6);
	}

	[Fact]
	public void ABoosterAddsItsRollAndJumpsToFiveTonsInTheGuide() {
		Load(Dragon(1, "1", 1) + "," + Dragon(2, "1", 1), 0, 1000, false);
		AndroidHost.Booster(1);
		Player.Run(2);
		// Outside the guide, a booster adds exactly the rolled super-food weight, compared to 4
		// decimal places.
		Assert.Equal(1 + GameDataControl.CreateInstance().GetChickenSuperFoodWeight, GameDataControl.CreateInstance().GetChickenData(1).currentWeight, 4);
		GameDataControl.CreateInstance().GetIsGuide = true;
		// With the guide on, the booster takes the dragon straight to 5.0 tons and status 4.
		AndroidHost.Booster(2);
		Player.Run(2);
		Assert.Equal((5.0, 4), (GameDataControl.CreateInstance().GetChickenData(2).currentWeight, GameDataControl.CreateInstance().GetChickenData(2).status));
		Assert.Contains("GameChickenEatSuperFoodEnd", AndroidHost.Sent);
	}

	[Fact]
	public void CuringAndCalmingMakeADragonNormal() {
		Load(Dragon(1, "1", 2) + "," + Dragon(2, "1", 3));
		// An ill dragon (status 2) is not offered calm, so the tap is refused.
		Assert.False(HomeScene.Tap(HomeScene.Find(1), "calm"));
		HomeScene.Tap(HomeScene.Find(1), "cure");
		HomeScene.Tap(HomeScene.Find(2), "calm");
		Player.Run(2);
		Assert.Equal(("feed", "feed"), (Buttons(1), Buttons(2)));
		Assert.Equal(1, GameDataControl.CreateInstance().GetChickenData(1).status);
		Assert.Equal(1, GameDataControl.CreateInstance().GetChickenData(2).status);
		// Curing sends "CleanBug" and calming sends "CleanFanZao".
		Assert.Contains("CleanBug", AndroidHost.Sent);
		Assert.Contains("CleanFanZao", AndroidHost.Sent);
	}

	[Fact]
	public void AGrownDragonIsSoldToTheShopOnlyAtItsLimitAndInACleanNest() {
		// Dragon 2's limit is 6, so at 5 tons its sell tap has no effect and it stays.
		Load(Dragon(1, "5", 4) + "," + Dragon(2, "5", 4, "6"), 4);
		HomeScene.Tap(HomeScene.Find(1), "sell");
		Assert.Equal("龙窝太脏了，赶紧清理一下吧", Toast());
		GameDataControl.CreateInstance().GetBianBianNum = 0;
		HomeScene.Tap(HomeScene.Find(1), "sell");
		HomeScene.Tap(HomeScene.Find(2), "sell");
		Player.Run(0.5f);
		Transform flying = HomeScene.Find(1).transform.parent;
		// Half a second into the sale, dragon 1 is shrinking as it flies.
		Assert.True(flying.localScale.x < 1);
		Player.Run(1);
		// After 1.5 s it has landed at world (400, 300) and left the scene and the data list.
		Assert.Equal(new Vector3(400, 300), flying.position);
		Assert.Null(HomeScene.Find(1));
		Assert.NotNull(HomeScene.Find(2));
		Assert.Equal(new[] { 2 }, GameDataControl.CreateInstance().GetChickenList().Select(c => c.id));
	}

	[Fact]
	public void DragonsLeaveDirtWhereTheyStandUpToFivePiles() {
		Load(Dragon(1, "1", 4) + "," + Dragon(2, "1", 4) + "," + Dragon(3, "1", 4));
		// Thirty minutes of three status-4 dragons still yields only five piles. Every pile lies
		// left of x = 200 and above y = -100.
		Player.Run(60 * 30);
		Assert.Equal(5, GameDataControl.CreateInstance().GetBianBianNum);
		Assert.Equal(5, HomeScene.Each<GameBianBianControl>().Count);
		Assert.All(HomeScene.Each<GameBianBianControl>(), p => Assert.True(p.transform.localPosition.x < 200 && p.transform.localPosition.y > -100));
		// Turned off and on near the middle of the nest, a dragon waits a whole minute again before
		// it may leave dirt.
		Load(Dragon(1, "1", 1));
		// This second Load replaces the first nest, so the pile count starts again from zero.
		Player.Run(1);
		GameObject first = HomeScene.Find(1).transform.parent.gameObject;
		for (int i = 0; i < 40; i++) {
			first.SetActive(false);
			first.SetActive(true);
		}
		Assert.Equal(0, GameDataControl.CreateInstance().GetBianBianNum);
	}

	[Fact]
	public void CleaningAPileLowersTheDirtAndLetsTheDragonsEatAgain() {
		Load(Dragon(1, "1", 1), 4);
		HomeScene.Each<GameBianBianControl>()[0].OnClickBianBian();
		Player.Run(2);
		Assert.Equal((3, 3), (GameDataControl.CreateInstance().GetBianBianNum, HomeScene.Each<GameBianBianControl>().Count));
		Assert.Equal("龙窝干净一些了", Toast());
		Assert.Equal(new[] { "TaskReport bianbian", "AddShit 3", "CleanShit" }, AndroidHost.Sent);
		HomeScene.Tap(HomeScene.Find(1), "feed");
		Assert.Equal("UseFeed 1", AndroidHost.Sent[3]);
	}

	[Fact]
	public void InADirtyNestOnlyNormalDragonsTurnIllOrRestless() {
		// Five piles from the start make the nest dirty for the ten-minute run.
		Load(Dragon(1, "1", 1) + "," + Dragon(2, "1", 1) + "," + Dragon(3, "1", 1) + "," + Dragon(4, "5", 4), 5);
		Player.Run(60 * 10);
		int[] status = GameDataControl.CreateInstance().GetChickenList().Select(c => c.status).ToArray();
		Assert.Contains(2, status);
		Assert.Contains(3, status);
		// status follows list order, so index 3 is dragon 4. It was at status 4 and stays there.
		Assert.Equal(4, status[3]);
		// Adding 1 to the index gives the id, because the dragons were loaded with ids 1 to 4 in
		// order.
		int ill = System.Array.IndexOf(status, 2) + 1;
		Assert.Equal(("cure", "BigChickenShengbing"), (Buttons(ill), HomeScene.Find(ill).GetComponent<Animator>().m_State));
		// Turned off and on mid-wait, a dragon waits a whole minute again before its next roll.
		Load(Dragon(1, "1", 1), 5);
		Player.Run(30);
		GameObject first = HomeScene.Find(1).transform.parent.gameObject;
		for (int i = 0; i < 40; i++) {
			first.SetActive(false);
			first.SetActive(true);
		}
		Assert.Equal(1, GameDataControl.CreateInstance().GetChickenData(1).status);
	}

	[Fact]
	public void TappingADragonPlaysTheCrow() {
		Load(Dragon(1, "1", 1));
		// Sending OnMouseDown directly acts as a tap on the dragon without any input.
		HomeScene.Find(1).gameObject.SendMessage("OnMouseDown");
		Assert.Equal("crow", GameObject.Find("Music_Background").GetComponent<AudioSource>().m_LastPlayed.name);
	}

	[Fact]
	public void TheGuideHandShowsUntilFedAndAgainWhenGrown() {
		// Guide on, and 4.6 tons, so a single meal makes the dragon grown.
		Load(Dragon(1, "4.6", 1), 0, 1000, true);
		Player.Run(0.1f);
		GameObject hand = HomeScene.Find(1).GuideHand;
		Assert.True(hand.activeSelf);
		HomeScene.Tap(HomeScene.Find(1), "feed");
		Assert.False(hand.activeSelf);
		Player.Run(2);
		// The hand returns once the meal has made the dragon ready to sell.
		Assert.True(hand.activeSelf);
		HomeScene.Tap(HomeScene.Find(1), "sell");
		Assert.False(hand.activeSelf);
	}
}
