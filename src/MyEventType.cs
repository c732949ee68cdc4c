/// <summary>
/// 事件类型
/// </summary>
public enum MyEventType {
	GameChickenListRefresh,
	GameChickenReward,
	GameChickenEatFood,
	GameChickenEatSuperFood,
	UseFeed,
	FeedEnough,
	AddToCage,
	Store,
	CleanBug,
	CleanFanZao,
	GameChickenEatSuperFoodEnd,
	/// <summary>
	/// Carries a Vector3 local position. GameHomeControl spawns a pile there.
	/// </summary>
	CreatBianBian,
	TaskReport,
	AddShit,
	CleanShit,
}
