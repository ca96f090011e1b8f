/// <summary>
/// Holds a placement name with the name and amount of its reward, set once in the constructor and
/// exposed only through getters.
/// </summary>
public class IronSourcePlacement {

	private string rewardName;
	private int rewardAmount;
	private string placementName;

	public IronSourcePlacement(string placementName, string rewardName, int rewardAmount) {
		this.placementName = placementName;
		this.rewardName = rewardName;
		this.rewardAmount = rewardAmount;
	}

	public string getRewardName() {
		return rewardName;
	}

	public int getRewardAmount() {
		return rewardAmount;
	}

	public string getPlacementName() {
		return placementName;
	}

	/// <summary>
	/// For example, ("p", "coins", 5) gives "p : coins : 5".
	/// </summary>
	public override string ToString() {
		return placementName + " : " + rewardName + " : " + rewardAmount;
	}
}
