using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the touch each frame, casts it into the scene from the main camera and hands presses and
/// releases to the tap delegates and drags to the pan delegates, in the order they registered,
/// until one takes it.
/// </summary>
public class UserInteractionHandler : MonoBehaviour {

	private class GestureDele {
		public IProtocolOfUserInteraction dele;
		public string key;
		public JWGestureType type;
	}

	private List<GestureDele> deles = new List<GestureDele>();
	private Vector2 startPos;
	private Vector2 lastPos;
	private Vector2 lastVelocity;
	// Set once the pointer has moved more than 10 pixels from the press: the touch is a pan.
	private bool panning;

	private static UserInteractionHandler INSTANCE = null;

	public static UserInteractionHandler getInstance() {
		return INSTANCE;
	}

	void Awake() {
		INSTANCE = this;
	}

	/// <summary>
	/// type is a JWGestureType; a second delegate under the same key replaces the first.
	/// </summary>
	public void addGestureDelegate(IProtocolOfUserInteraction dele, string key, int type) {
		removeDele(key);
		deles.Add(new GestureDele{ dele = dele, key = key, type = (JWGestureType)type });
	}

	public void removeDele(string key) {
		deles.RemoveAll(d => d.key == key);
	}

	public void changeGameControl(bool enable, IDisableControl dele) {
		dele.setEnableControl(enable);
	}

	void Update() {
		bool down = Input.GetMouseButtonDown(0);
		bool up = Input.GetMouseButtonUp(0);
		Vector2 pos = Input.mousePosition;
		if (!down && !up && (!Input.GetMouseButton(0) || pos == lastPos)) {
			return;
		}
		RaycastHit[] hits = Camera.main == null ? new RaycastHit[0] : Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition));
		if (down) {
			startPos = lastPos = pos;
			lastVelocity = Vector2.zero;
			panning = false;
			dispatch(JWGestureType.TAP, d => d.delegateTappedDownWithHits(hits));
			return;
		}
		// A drag, or the release, which carries the last move's velocity.
		if (pos != lastPos) {
			lastVelocity = (pos - lastPos) / Time.deltaTime;
		}
		lastPos = pos;
		panning = panning || Vector2.Distance(pos, startPos) > 10;
		dispatch(JWGestureType.PAN, d => d.delegatePaned(pos, pos - startPos, lastVelocity, up ? TouchPhase.Ended : TouchPhase.Moved, hits));
		if (up) {
			// A pan's release hits nothing, so a pressed button springs back without firing.
			RaycastHit[] upHits = panning ? new RaycastHit[0] : hits;
			dispatch(JWGestureType.TAP, d => d.delegateTappedUpWithHits(upHits));
		}
	}

	private void dispatch(JWGestureType type, System.Func<IProtocolOfUserInteraction, bool> call) {
		foreach (GestureDele d in deles.ToArray()) {
			if (d.type == type && call(d.dele)) {
				return;
			}
		}
	}
}
