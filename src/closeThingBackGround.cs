/*
 * Fills two text objects with localized strings and, when its event fires, disables the Button3D
 * on the scene's thingBackGround object, hides that object and shows the game-over UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class closeThingBackGround : UIEvents {

	public GameObject itemname;
	public GameObject des;

	public override void triggerEvent ()
	{
		CrystalHitScene.getInstance().thingBackGround.GetComponent<Button3D>().enabled = false;
	 	CrystalHitScene.getInstance().thingBackGround.SetActive(false);
		CrystalHitScene.getInstance().showGameOverUi();
	}

	public void setNameAndDes(string names, string dess){
	    itemname.GetComponent<Text>().text = Config.getLanFoStr(names);
		des.GetComponent<Text>().text = Config.getLanFoStr(dess);
	}
}
