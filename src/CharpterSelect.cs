/*
 * A chapter entry that adds itself to the nearest SceneContainer's dataDeles list so that
 * refreshData can be called on it. refreshData reads the chapter's stored status to enable or
 * disable the Button3D on the same object, and counts the stars earned. It shows a gold lock
 * playing an idle animation unless a second stored flag is positive. removeGoldLock plays the
 * opening animation, shrinks the lock, and then calls gotoLevelselect through the action callback,
 * which moves on and hides the lock.
 */
using UnityEngine;

public class CharpterSelect : CC3Node, IRefreshData{

	public float chapterCenterDis;		//每個章節到中心點的距離
	public float chpaterLength;			//第一個mesh 與第二個Mesh之間的距離

	public int charpterIndex;			//章節數字
	public string charTitleStr;			//章節字眼	 --> 變成 lan 裡的 id
	public string charNameStr;			//章節字眼	 --> 變成 lan 裡的 id
	public string bgName;				//章節背景名稱

	public GameObject charTitle;			//章節靜態文字
	public GameObject charName;			//章節靜態文字

	public GameObject stars;
	[HideInInspector]
	public int starGainInChapter;

	public GameObject goldLock;

	void Awake () {
		// Looks on this object first, then on its parents.
		SceneContainer scenecc = this.GetComponent<SceneContainer>();
		if(scenecc == null)
			scenecc = this.GetComponentInParent<SceneContainer>();

		scenecc.dataDeles.Add(this);
	}

	public void refreshData(){
		// The key is a fixed prefix plus charpterIndex, so index 3 appends "3". A value of zero or
		// below locks the chapter's button.
		int chapterStatus = ZENNEMEXGameModel.getInstance().getIntData("FEJ)(JOI#DFSFD,.J@SL"+charpterIndex);		//因為 公安品管提醒 chapter Id 怕混寫 , 故改變 key 值
		if (chapterStatus <= 0) {
			lockChapter ();
		}else{
			unlockChapter();
		}
		
		starGainInChapter = ZENNEMEXUtils.getStarNumberOfChapter(charpterIndex);

		// A positive value under the second per-chapter key hides the lock.
		if(ZENNEMEXGameModel.getInstance().getIntData("KZXFBKV873Y4RJUNFIGVADfdg43"+charpterIndex) >0){
			if(goldLock != null)
				goldLock.SetActive(false);
		}else{
			if(goldLock !=null){
				goldLock.SetActive(true);
				// Stops the lock node's actions first so repeated refreshes do not stack lockstay
				// animations.
				goldLock.getOrAddCC3Node().stopAllActions();
				goldLock.getOrAddCC3Node().runAction(CC3Animate.actionWithAnimateName("lockstay"));
			}
		}
	}

	public void removeGoldLock(){
		
		CC3Node lockNode = goldLock.getOrAddCC3Node();
		
		// Runs in order: the open animation, a 1-second elastic shrink to scale 0.01, a 0.1 s
		// pause, and then the callback. The callback is found by the method name
		// "gotoLevelselect", so that method must keep its name.
		lockNode.runAction(
			CC3Animate.actionWithAnimateName("lockopen"),
			CCEaseInElastic.act(CC3ScaleTo.actionWithDuration_scaleTo(1, new Vector3(0.01F,0.01F,0.01F))),
			CCDelayTime.actionWithDuration(0.1F),
			CCCallFunc.actionWithTarget_selector(this,"gotoLevelselect"));
	}
	public void gotoLevelselect(){
		this.GetComponent<UIEvents_SelectChapter>().gogogo();
		goldLock.SetActive(false);
	}

	public void lockChapter(){
		// Through Button3D this grays the chapter and makes its tap handlers return false.
		this.GetComponent<Button3D>().isFunctional = false;
	}
	public void unlockChapter(){
		this.GetComponent<Button3D>().isFunctional = true;
	}
	
}
