using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An NPC with lines for DialogUI: translation keys of "place@size@text" sayings.
/// </summary>
public class FingerNPC : MonoBehaviour {
	public List<string> sayings = new List<string>();
}
