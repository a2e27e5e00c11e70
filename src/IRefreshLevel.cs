/// <summary>
/// RoadStride.refreshLevel calls this on each registered piece to reset it.
/// </summary>
public interface IRefreshLevel {
	void refreshLevel();
}
