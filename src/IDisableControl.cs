/// <summary>
/// SceneContainer turns a delegate's control on when it shows a scene and off when it hides one.
/// </summary>
public interface IDisableControl {
	void setEnableControl(bool enable);
}
