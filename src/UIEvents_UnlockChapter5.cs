/// <summary>
/// The chapter-select screen's button that jumps to chapter 5 and offers it for sale.
/// </summary>
public class UIEvents_UnlockChapter5 : UIEvents {

	public override void triggerEvent() {
		GetComponentInParent<ZENNEMEXItemFlowChapterScene>().showUnlockChapter5();
	}
}
