using UnityEngine;

/// <summary>
/// Stands on an object in place of its NPC; npc is the one it loaded.
/// </summary>
public class MovingNPCLoader : MonoBehaviour {

	public MoveingNPC npc;

	/// <summary>
	/// Builds the NPC fileName of folder: a node named fileName with characterFigure and softBody
	/// as its children.
	/// </summary>
	public static MoveingNPC loadMovingNpcByName(string fileName, string folder) {
		MoveingNPC re = new GameObject(fileName).AddComponent<MoveingNPC>();
		re.characterFigure = new GameObject("characterFigure").AddComponent<CC3Node>();
		re.softBody = new GameObject("softBody").AddComponent<CC3Node>();
		re.addChild(re.characterFigure);
		re.addChild(re.softBody);
		return re;
	}
}
