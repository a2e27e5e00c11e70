/// <summary>
/// Level kinds numbered 0 to 7, with BonusLevel set apart at 400.
/// </summary>
enum kLevelType
{
	Normal,
	Combine,
	SmallMonster,
	BigMonster,
	MovingMonster,
	Trigger,
	Trap,
	BigBlock,
	BonusLevel = 400
}
