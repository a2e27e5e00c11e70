/*
 * Eases a camera toward a target position, Euler rotation and orthographic size each frame.
 * Targets are set from outside, or reached at once through moveToDesInstantly. Awake copies the
 * current state into the targets so nothing moves until a target changes. Update derives per-axis
 * speeds from the remaining gap and passes them to the three refresh methods, which scale them by
 * frame time and the matching speed factor.
 */
using System;
using UnityEngine;

public class ZENNEMEXNavigatingCamera :CC3Node
{
	public float desCameraLocationSpeedFactor;
	public float desCameraDirectionSpeedFactor;
	public float desUniformScaleSpeedFactor;
	[HideInInspector]
	public Vector3 cameraSpeed;
	[HideInInspector]
	public Vector3 cameraDirectionSpeed;
	[HideInInspector]
	Vector3 _desCameraLocation;
	public Vector3 desCameraLocation{
		get{
			return this._desCameraLocation;
		}
		set{
			_desCameraLocation = value;
		}
	}
	[HideInInspector]
	public Vector3 desCameraDirection;
	[HideInInspector]
	public float limitZMin = -9999;
	public float limitZMax = 9999;
	[HideInInspector]
	public float uniformScaleSpeed;
	[HideInInspector]
	public float desUniformScale;
	[HideInInspector]
	public float uniformScale{
		get{
			return this.gameObject.GetComponent<Camera>().orthographicSize;
		}
		set{
			this.gameObject.GetComponent<Camera>().orthographicSize = value;
		}
	}
	Vector3 tempLoc;
	Vector3 moveStep;
	Vector3 tempSpeed;
	public float speedLimit = 9999;
	/// <summary>
	/// Smoothed position speed from the previous frame, which Update blends into the new one.
	/// </summary>
	Vector3 lastSpeed = new Vector3 (0, 0, 0);
	/// <summary>
	/// Sets the targets to the current angles, location and size so the camera starts at rest.
	/// </summary>
	void Awake(){
		desCameraDirection = this.gameObject.transform.localEulerAngles;
		desCameraLocation = location;
		desUniformScale = uniformScale;
	}
	
	
	void Start() {
		go = this.gameObject;
	}
	
	void Update () {
		cameraDirectionSpeed = desCameraDirection - this.gameObject.transform.localEulerAngles;
		cameraSpeed = desCameraLocation - location;
		// Compresses each axis gap by raising its size to 0.9 and keeping its sign. A gap of 10
		// becomes about 7.94 and a gap of 0.5 becomes about 0.54, so large gaps close relatively
		// slower than small ones.
		cameraSpeed.x =  Mathf.Sign(cameraSpeed.x) * Mathf.Pow(Mathf.Abs(cameraSpeed.x),0.9f);
		cameraSpeed.y =  Mathf.Sign(cameraSpeed.y) * Mathf.Pow(Mathf.Abs(cameraSpeed.y),0.9f);
		cameraSpeed.z =  Mathf.Sign(cameraSpeed.z) * Mathf.Pow(Mathf.Abs(cameraSpeed.z),0.9f);
		uniformScaleSpeed = desUniformScale - uniformScale;
		// This low-pass step takes 20% of the new speed plus 80% of the last one, so a target
		// change ramps the speed up over several frames. Rotation and scale skip this smoothing.
		cameraSpeed = 0.2f * cameraSpeed + 0.8f * lastSpeed;
		lastSpeed = cameraSpeed;
		refreshCameraMove(Time.deltaTime);
		refreshCameraRotation(Time.deltaTime);
		refreshCameraScale(Time.deltaTime);
	}
	void refreshCameraMove(float time){
		if (!Vector3.zero.Equals(cameraSpeed)) {
			// Caps the speed vector's length at speedLimit before it is scaled by frame time and
			// the factor.
			tempSpeed = Vector3.ClampMagnitude(cameraSpeed, speedLimit);
			moveStep.x = tempSpeed.x * time * desCameraLocationSpeedFactor;
			moveStep.y = tempSpeed.y * time * desCameraLocationSpeedFactor;
			moveStep.z = tempSpeed.z * time * desCameraLocationSpeedFactor;
			tempLoc = location + moveStep;
			// The values -9999 and 9999 act as no-limit markers, so each z clamp applies only once
			// its limit is changed from them.
			if (limitZMin != -9999) {
				tempLoc.z = Mathf.Max (limitZMin, tempLoc.z);
			}
			if (limitZMax != 9999) {
				tempLoc.z = Mathf.Min (limitZMax, tempLoc.z);
			}
			location = tempLoc;
		}
	}
	void refreshCameraRotation(float time){
		if (!Vector3.zero.Equals(cameraDirectionSpeed)) {
			rotation = rotation + new Vector3(cameraDirectionSpeed.x * time * desCameraDirectionSpeedFactor, cameraDirectionSpeed.y * time * desCameraDirectionSpeedFactor, cameraDirectionSpeed.z * time * desCameraDirectionSpeedFactor);
		}
	}
	void refreshCameraScale(float time){
		if (uniformScaleSpeed != 0){
			uniformScale += uniformScaleSpeed * time * desUniformScaleSpeedFactor;
		}
	}
	/// <summary>
	/// Jumps straight to all three targets. lastSpeed keeps its value, so the next Update still
	/// blends in the old speed.
	/// </summary>
	void moveToDesInstantly(){
		this.rotation = this.desCameraDirection;
		this.location = this.desCameraLocation;
		this.uniformScale = this.desUniformScale;
	}
	
}
