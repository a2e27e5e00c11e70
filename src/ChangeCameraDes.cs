/*
 * Holds one inspector float, objectMinusCameraBaseDif, with no behavior of its own.
 */
using UnityEngine;

public class ChangeCameraDes : MonoBehaviour {

	public float objectMinusCameraBaseDif;
	
}
