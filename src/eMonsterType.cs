/*
 * Object categories with fixed codes that skip 4 and 11, so casting either of those ints gives an
 * unnamed value. MainCharacter is 0, the value of an unset field.
 */
using UnityEngine;

public enum eMonsterType
{
    kMonsterType_MainCharacter = 0,
    kMonsterType_BigBoss = 1,
    kMonsterType_MovingBoss = 2,
    kMonsterType_LittleMonster = 3,
    kMonsterType_Trap = 5,
    kMonsterType_Item = 6,
    kMonsterType_RoadSurface = 7,
    kMonsterType_Blocks = 8,
    kMonsterType_Default = 9,
    kMonsterType_Bridge = 10,
    kMonsterType_NotInteractive = 12,
    kMonsterType_RiverLog = 13,
    kMonsterType_SavePoint = 14,
    kMonsterType_Cannon = 15,
    kMonsterType_CannonBall = 16,
}
