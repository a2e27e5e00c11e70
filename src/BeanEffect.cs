/// <summary>
/// Holds one row of the effects table; Config sets each field after alloc().init().
/// </summary>
public class BeanEffect : NSObject {
	

	public int id_;
	
	public string plists;
	
	public string scales;
	
	public string xShifts;
	
	public string yShifts;
	
	public static BeanEffect alloc() {
		return new BeanEffect();
	}
	
	public BeanEffect init() {
		return this;
	}
}
