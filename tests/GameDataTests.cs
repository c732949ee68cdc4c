/*
 * Checks GameDataControl's herd list, feed and dirt counters, and its random rolls, all loaded
 * from home JSON. Data reseeds UnityEngine.Random with 1 and reloads the data each time, so every
 * test starts from known values. Parallel runs are turned off because the tests share the static
 * random state and whatever CreateInstance returns.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The herd data and rolls of GameDataControl that the nest rests on.</summary>
public class GameDataTests {
	static GameDataControl Data(string animals, int shit = 0, int feed = 1000) {
		UnityEngine.Random.InitState(1);
		GameDataControl data = GameDataControl.CreateInstance();
		data.InitChickenList("{\"animalList\":[" + animals + "],\"shitCount\":" + shit + ",\"feedStat\":" + feed + ",\"newUserGuide\":true}");
		return data;
	}

	[Fact]
	public void HomeJsonLoadsTheHerdAndTheReportListsIt() {
		GameDataControl data = Data("{\"id\":3,\"currentWeight\":2.5,\"weightLimit\":5,\"status\":2}", 4, 600);
		ChickenBean bean = data.GetChickenData(3);
		Assert.Equal((2.5, 5.0, 2), (bean.currentWeight, bean.weightLimit, bean.status));
		Assert.Equal((1, 4, 600, true), (data.GetChickenCurrentNum, data.GetBianBianNum, data.GetFoodNum, data.GetIsGuide));
		// The report lists only the herd. WeightLimit comes back as 5.0 because it is a double,
		// and an empty herd reports "".
		Assert.Equal("[{\"id\":3,\"currentWeight\":2.5,\"weightLimit\":5.0,\"status\":2}]", data.GetReportJson());
		Assert.Equal("", Data("").GetReportJson());
	}

	[Fact]
	public void DragonsAreAddedUpdatedAndSold() {
		GameDataControl data = Data("{\"id\":1,\"currentWeight\":5,\"weightLimit\":5,\"status\":4}");
		data.GetCreatChicken(new ChickenBean { id = 2, currentWeight = 0.1, weightLimit = 5, status = 1 });
		data.UpdateChickenList(new ChickenBean { id = 2, currentWeight = 0.4, weightLimit = 5, status = 1 });
		Assert.Equal(2, data.GetChickenCurrentNum);
		Assert.Equal(0.4, data.GetChickenData(2).currentWeight);
		// Selling an unknown id changes nothing, so the count drops to 1 only once id 1 is sold.
		data.GetSellChicken(9);
		data.GetSellChicken(1);
		Assert.Equal(new[] { 2 }, data.GetChickenList().Select(c => c.id));
		Assert.Equal(1, data.GetChickenCurrentNum);
	}

	[Fact]
	public void FeedAndDirtStopAtTheirBounds() {
		GameDataControl data = Data("", 0, 100);
		data.GetEatFood();
		data.CleanBianBian();
		// One meal from 100 feed, and one cleaning of a nest with no piles, must both leave 0.
		Assert.Equal((0, 0), (data.GetFoodNum, data.GetBianBianNum));
		for (int i = 0; i < 200; i++) {
			data.IsCreatBianBian();
		}
		// 200 rolls are enough to reach the cap of 5 piles. After that a roll returns false.
		Assert.Equal(5, data.GetBianBianNum);
		Assert.False(data.IsCreatBianBian());
	}

	[Fact]
	public void RollsGiveOnlyTheirListedValues() {
		GameDataControl data = Data("");
		var food = new HashSet<float>();
		var booster = new HashSet<float>();
		var reward = new HashSet<bool>();
		for (int i = 0; i < 500; i++) {
			food.Add(data.GetEatFoodToWeight());
			float roll = data.GetEatSuperFoodToWeight();
			booster.Add(roll);
			// The booster roll is also stored, and AndroidHost.Booster relies on this before it
			// broadcasts GameChickenEatSuperFood.
			Assert.Equal(roll, data.GetChickenSuperFoodWeight);
			reward.Add(data.GetIsRewardFeed());
		}
		// With seed 1, 500 rolls must produce every listed value and nothing else.
		Assert.Equal(new[] { 0.3f, 0.4f, 0.5f, 0.6f }, food.OrderBy(w => w));
		Assert.Equal(new[] { 0.6f, 0.8f, 1f, 1.2f }, booster.OrderBy(w => w));
		Assert.Equal(2, reward.Count);
	}

	[Fact]
	public void OnlyANormalDragonInADirtyNestFallsIllOrRestless() {
		GameDataControl data = Data("", 1);
		bool ill = false, restless = false;
		for (int i = 0; i < 300; i++) {
			ill |= data.IsCreatShengbing(1);
			restless |= data.IsCreatFanzao(1);
			// Statuses 2, 3 and 4 never roll a change. After the single pile is cleaned, status 1
			// never does either.
			Assert.False(data.IsCreatShengbing(2) || data.IsCreatFanzao(3) || data.IsCreatShengbing(4) || data.IsCreatFanzao(4));
		}
		Assert.True(ill && restless);
		data.CleanBianBian();
		for (int i = 0; i < 300; i++) {
			Assert.False(data.IsCreatShengbing(1) || data.IsCreatFanzao(1));
		}
	}
}
