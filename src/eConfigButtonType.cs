/*
 * Names the five settings buttons, RestorePurchase to NoAds, numbered 0 to 4.
 */
using UnityEngine;
using UnityEngine.Events;

public enum eConfigButtonType
{
	RestorePurchase,
	LowGraphic,
	NoMusic,
	NoSound,
	NoAds,
}
