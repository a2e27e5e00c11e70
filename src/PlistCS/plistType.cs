/*
 * Names three property-list format choices: Auto at 0, the default, then Binary and Xml.
 */
using UnityEngine;


namespace PlistCS
{
	public enum plistType
	{
		Auto,
		Binary,
		Xml,
	}
}
