/// <summary>
/// 一条小龙的数据
/// </summary>
public class ChickenBean {
	public int id;
	public double currentWeight;
	public double weightLimit;
	/// <summary>1 正常, 2 生病, 3 烦躁, 4 成年</summary>
	public int status;
}
