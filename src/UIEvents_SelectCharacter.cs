/// <summary>
/// The gift card's select button.
/// </summary>
public class UIEvents_SelectCharacter : UIEvents {

	public override void triggerEvent() {
		GetComponentInParent<ZENNEMEXItemFlowChapterScene>().selectCharacter();
	}
}
