/// <summary>
/// The gift card's close button.
/// </summary>
public class UIEvents_CloseBuyChara : UIEvents {

	public override void triggerEvent() {
		GetComponentInParent<ZENNEMEXItemFlowChapterScene>().closeBuyChara();
	}
}
