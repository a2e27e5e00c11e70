/// <summary>
/// On a chapter card: a tap offers the character gift, and gogogo goes on to level select.
/// </summary>
public class UIEvents_SelectChapter : UIEvents {

	public override void triggerEvent() {
		GetComponentInParent<ZENNEMEXItemFlowChapterScene>().showCharacterGift(this);
	}

	public void gogogo() {
		CrystalHitScene.getInstance().currentChapIND = GetComponent<CharpterSelect>().charpterIndex;
		GetComponentInParent<SceneContainer>().hideScene();
		CrystalHitScene.getInstance().levelSelectScene.showScene();
	}
}
