/// <summary>
/// SceneContainer.showScene calls this on each data delegate after it has activated.
/// </summary>
public interface IRefreshData {
	void refreshData();
}
