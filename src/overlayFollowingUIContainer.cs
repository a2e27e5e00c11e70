/*
 * Every frame, copies the main camera's world position and rotation onto this object so it moves
 * with the camera.
 */
using UnityEngine;

public class overlayFollowingUIContainer : MonoBehaviour {

	void Update () {
		gameObject.transform.position = CrystalHitScene.getInstance().mainCamera.transform.position;
		gameObject.transform.rotation = CrystalHitScene.getInstance().mainCamera.transform.rotation;
	}
}
