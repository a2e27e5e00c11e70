public interface IDisableControl {
	void setEnableControl(bool ss);
}
