using UnityEngine;

/// <summary>
/// 3D node that carries a 2D node as its child.
/// </summary>
public class CC3Billboard : CC3Node {

	/// <summary>
	/// A uniform scale on all three axes.
	/// </summary>
	public new float scale {
		get {
			return transform.localScale.x;
		}
		set {
			transform.localScale = new Vector3(value, value, value);
		}
	}

	public static CC3Billboard nodeWithBillboard(CCNode node) {
		CC3Billboard re = new GameObject("CC3Billboard").AddComponent<CC3Billboard>();
		re.addChild(node);
		return re;
	}
}
