/// <summary>
/// Boxed int; equal by value, so two numbers with the same value find the same dictionary entry.
/// </summary>
public class NSNumber : NSObject {

	private int value;

	public static NSNumber numberWithInt(int v) {
		return new NSNumber{ value = v };
	}

	public int intValue() {
		return value;
	}

	public override bool Equals(object obj) {
		NSNumber other = obj as NSNumber;
		return other != null && other.value == value;
	}

	public override int GetHashCode() {
		return value;
	}
}
