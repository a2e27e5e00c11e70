using System.Collections.Generic;

/// <summary>
/// A stretch of road; refreshLevel puts every registered piece back to its start.
/// </summary>
public class RoadStride : CC3Node, IRefreshLevel {

	public List<IRefreshLevel> refreshLevelDeles = new List<IRefreshLevel>();

	public void refreshLevel() {
		foreach (IRefreshLevel dele in refreshLevelDeles.ToArray()) {
			dele.refreshLevel();
		}
	}
}
