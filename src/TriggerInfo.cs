/*
 * Two trigger enums: eTriggerEffectType lists fifteen effects, RemoveBlock through ControlTrain,
 * and eTriggerType lists four ways a trigger fires.
 */
using UnityEngine;

public enum eTriggerEffectType
{
	RemoveBlock,
	EnableRotate,
	DisableRotate,
	/// <summary>
	/// NoEffect is 3, so an unset effect field holds RemoveBlock.
	/// </summary>
	NoEffect,
	KillMonster,
	AddBlock,
	CharacterJumpDirctionChanger,
	ChangeSelfRotation,
	CharacterWait,
	EndPoint,
	Pillow,
	Button,
	SavePoint,
	CrackIce,
	ControlTrain,
}

public enum eTriggerType
{
	TriggerByCharacterTouch,
	TriggerByOtherTrigger,
	TriggerByItemOnCharacter,
	TriggerByCharacterTouchAtCenter,
}
