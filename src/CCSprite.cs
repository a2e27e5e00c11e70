using UnityEngine;

/// <summary>
/// 2D node that draws one sprite from Resources.
/// </summary>
public class CCSprite : CCNode {

	/// <summary>
	/// The file name is a Resources path; its extension is dropped. A missing sprite gives an
	/// empty node of size zero.
	/// </summary>
	public static CCSprite spriteWithFile(string file) {
		CCSprite re = new GameObject(file).AddComponent<CCSprite>();
		Sprite sp = Resources.Load<Sprite>(ZENNEMEXUtils.removeFileType(file));
		re.gameObject.AddComponent<SpriteRenderer>().sprite = sp;
		if (sp != null) {
			re.contentSize = new Vector2(sp.rect.width, sp.rect.height);
		}
		return re;
	}
}
