/// <summary>
/// 首页数据：小龙列表、便便数、饲料、新手引导
/// </summary>
public class BlcHomeData {
	public ChickenBean[] animalList;
	public int shitCount;
	/// <summary>
	/// The tests read these counts back as GetFoodNum and GetBianBianNum.
	/// </summary>
	public int feedStat;
	public bool newUserGuide;
}
