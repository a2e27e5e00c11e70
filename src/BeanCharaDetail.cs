/*
 * Plain data holder for one character entry: a file name, a display name, a level, a purchase type
 * and a discount, with no behavior.
 */
using UnityEngine;

public class BeanCharaDetail{
	
	public string fileName;
	public string charaName;
	public int colstLevel;
	public eCBuyType buyType;
	public float discount;
	
}
