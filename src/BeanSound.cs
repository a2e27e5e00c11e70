/// <summary>
/// Holds one row of the sound table; Config sets each field after alloc().init().
/// </summary>
public class BeanSound : NSObject {
	public int id_;
	public string name;
	public int type;
	public string file;
	public float volumn;
	public int loop;
	public int cacheSize;
	public static BeanSound alloc() {
		return new BeanSound();
	}
	public BeanSound init() {
		return this;
	}
}
