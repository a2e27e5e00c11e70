using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Key to object map in the cocoa style; enumerating it gives the keys in insertion order.
/// </summary>
public class NSMutableDictionary : NSObject, IEnumerable {

	private Dictionary<object, object> dic = new Dictionary<object, object>();
	private List<object> keys = new List<object>();

	public static NSMutableDictionary alloc() {
		return new NSMutableDictionary();
	}

	public NSMutableDictionary init() {
		return this;
	}

	public void setObject_forKey(object obj, object key) {
		if (!dic.ContainsKey(key)) {
			keys.Add(key);
		}
		dic[key] = obj;
	}

	public void setValue_forKey(object obj, object key) {
		setObject_forKey(obj, key);
	}

	/// <summary>
	/// Null when the key is absent.
	/// </summary>
	public object objectForKey(object key) {
		object re;
		dic.TryGetValue(key, out re);
		return re;
	}

	public IEnumerator GetEnumerator() {
		return keys.GetEnumerator();
	}
}
