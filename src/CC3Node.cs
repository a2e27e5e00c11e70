using UnityEngine;

/// <summary>
/// 3D node: location, rotation (Euler degrees) and scale are the local transform values.
/// </summary>
public class CC3Node : CCNode {

	public GameObject go;
	private bool _visible = true;

	public Vector3 location {
		get {
			return transform.localPosition;
		}
		set {
			transform.localPosition = value;
		}
	}

	public Vector3 rotation {
		get {
			return transform.localEulerAngles;
		}
		set {
			transform.localEulerAngles = value;
		}
	}

	public Vector3 scale {
		get {
			return transform.localScale;
		}
		set {
			transform.localScale = value;
		}
	}

	/// <summary>
	/// Shows or hides the renderers of this node and its children; the objects stay active.
	/// </summary>
	public bool visible {
		get {
			return _visible;
		}
		set {
			_visible = value;
			ZENNEMEXUtils.showOrHideRender(transform, value);
		}
	}
}
