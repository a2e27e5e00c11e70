using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ordered list of objects in the cocoa style; data is the backing list.
/// </summary>
public class NSMutableArray : NSObject, IEnumerable {

	public List<object> data = new List<object>();

	public static NSMutableArray alloc() {
		return new NSMutableArray();
	}

	public NSMutableArray init() {
		return this;
	}

	public int count {
		get {
			return data.Count;
		}
	}

	public object objectAtIndex(int index) {
		return data[index];
	}

	public void addObject(object obj) {
		data.Add(obj);
	}

	public IEnumerator GetEnumerator() {
		return data.GetEnumerator();
	}
}
