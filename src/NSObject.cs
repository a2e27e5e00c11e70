/// <summary>
/// Common base of the cocoa-style data classes; it holds nothing.
/// </summary>
public class NSObject {
}
