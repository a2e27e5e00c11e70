/*
 * Static helpers for level and chapter numbering, for reading saved values through
 * ZENNEMEXGameModel, and for component lookup and render toggling on Unity objects. They also
 * cover 2D angle math, digit sprites and fades built from CC-style nodes, and weighted random
 * choice. No state carries between calls except scratch fields that each use overwrites.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ZENNEMEXUtils
{
	/// <summary>
	/// Adds up the saved int for each of the chapter's 15 levels. Each key is the chapter index,
	/// then a fixed text, then the level index from 0 to 14.
	/// </summary>
	public static int getStarNumberOfChapter(int charpterIndex){
		int re = 0;
		string pre = charpterIndex + "KDIelfnet";
		for (int i = 0 ; i< 15 ; i++){
			re += ZENNEMEXGameModel.getInstance().getIntData(pre + i);
		}
		return re;
	}
	public static Texture2D getTextureFromSprite(Sprite sprite){
		// Copies the sprite's area of its texture into a new texture of the sprite's rect size,
		// and Apply uploads the pixels.
		Texture2D newText = new Texture2D((int)sprite.rect.width,(int)sprite.rect.height);
		Color[]	 pixels = sprite.texture.GetPixels((int)sprite.textureRect.x,  
		                                       (int)sprite.textureRect.y,  
		                                       (int)sprite.textureRect.width,  
		                                       (int)sprite.textureRect.height);  
		
		newText.SetPixels(pixels);
		newText.Apply();
		return newText;
	}
	/// <summary>
	/// Levels are numbered 15 per chapter, so chapter 2, level 3 gives 33, and the two methods
	/// below turn 33 back into 2 and 3.
	/// </summary>
	public static int getLevelFullIDfrom( int charpter ,int levelinChapter){
		return charpter * 15 + levelinChapter;
	}
	public static int getCharpterIndexFromFullLevelID(int levelID){
		return levelID / 15;
	}
	public static int getLevelInChapterFromFullLevelID (int levelID){
		return levelID % 15;
	}
	public static int getNewChapid(){
		// Scans indices 4 down to 0 and returns the highest one whose saved value is positive, or
		// 0 if none is.
		for (int i = 4 ; i >= 0 ; i--){
			if (ZENNEMEXGameModel.getInstance().getIntData ("FEJ)(JOI#DFSFD,.J@SL" + i) > 0) {
				return i;
			}
		}
		return 0;
	}
	/// <summary>
	/// Scratch fields for showOrHideRender, overwritten on every recursive call.
	/// </summary>
	static Image renderImage;
	static Text renderText;
	static SpriteRenderer renderSprite;
	/// <summary>
	/// Enables or disables Image, Text and SpriteRenderer on the transform and, through recursion,
	/// on every descendant.
	/// </summary>
	public static void showOrHideRender(Transform parent, bool isShow){
		renderImage = parent.GetComponent<Image>();
		renderText = parent.GetComponent<Text>();
		renderSprite = parent.GetComponent<SpriteRenderer>();
		if(renderImage != null)
			renderImage.enabled = isShow;
		
		if(renderText != null)
			renderText.enabled = isShow;
		if(renderSprite != null)
			renderSprite.enabled = isShow;
		if(parent.childCount > 0){
			foreach (Transform child in parent){
				showOrHideRender(child,isShow);
			}
		}
	}
	/// <summary>
	/// A MovingNPCLoader's npc takes precedence. Otherwise an existing CC3Node is returned, or a
	/// new one is added.
	/// </summary>
	public static CC3Node getOrAddCC3Node (GameObject go){
		MovingNPCLoader mll = go.GetComponent<MovingNPCLoader>();
		if (mll != null) {
			return mll.npc;
		}
		CC3Node node = go.GetComponent<CC3Node>();
		if (node == null) {
			node = go.AddComponent<CC3Node>();
		}
		return node;
	}
	/// <summary>
	/// Looks on the object, then its parents, for a SceneContainer and adds the component to its
	/// dataDeles list.
	/// </summary>
	public static void registerDataRefresh(IRefreshData comp,GameObject go){
		SceneContainer sc = go.GetComponent<SceneContainer> ();
		if (sc == null) {
			sc = go.GetComponentInParent<SceneContainer>();
		}
		sc.dataDeles.Add (comp);
	}

	/// <summary>
	/// Levels 1 to 4 give 8, 12, 16 and 20, and any other level gives 8.
	/// </summary>
	public static int getEnergyNumFromLevel(int level){
		switch (level) {
		case 1:
			return 8;
		case 2:
			return 12;
		case 3:
			return 16;
		case 4:
			return 20;
		default:
			return 8;
		}
	}
	/// <summary>
	/// When nothing is saved, the default is stored before returning, so later reads find it.
	/// </summary>
	public static string getChosenCharacter(){
		string re = ZENNEMEXGameModel.getInstance ().getStringData ("FA943OIJa.Z()*OIWE4");
		if (re == null) {
			re = "C76";
			ZENNEMEXGameModel.getInstance ().changeData_Stringdata ("FA943OIJa.Z()*OIWE4", re);
		}
		
		return re;
	}
	public static MoveingNPC getMovingNPCof(GameObject go){
		MoveingNPC re = null;
		MovingNPCLoader mll = go.GetComponent<MovingNPCLoader> ();
		if (mll != null) {
			re = mll.npc;
		}else{
			MoveingNPC npc = go.GetComponent<MoveingNPC> ();
			if (npc != null) {
				re = npc;
			}
		}
		return re;
	}
	
	/// <summary>
	/// Converts degrees to radians and rotates the point clockwise, so (1, 0) by 90 gives about (0,
	/// -1).
	/// </summary>
	public static Vector2 roatatX_Y_byAngle(float x , float y, float angle){
		angle = angle /360 * 2 * Mathf.PI;
		return new Vector2( x * Mathf.Cos(angle) + y * Mathf.Sin(angle), y * Mathf.Cos(angle) - x * Mathf.Sin(angle));
	}
	/// <summary>
	/// Gives the angle in degrees, measured clockwise from +y: (1, 0) gives about 90 and (0, -1)
	/// gives 180. A zero vector makes 0/0, and the NaN check below returns 0 because NaN never
	/// equals itself.
	/// </summary>
	public static float caculateAngleFromVector(Vector2 moveVector){
		float length = Vector2.Distance(new Vector2(0,0),moveVector);
		
		float direction = 0;
		if(moveVector.y >=0)
			direction = CC_RADIANS_TO_DEGREES( Mathf.Asin(moveVector.x / length));
		else
			direction = 180 -  CC_RADIANS_TO_DEGREES( Mathf.Asin(moveVector.x / length));
		if (direction != direction)
		{
			return 0;
		}
		return direction;
	}
	/// <summary>
	/// Both conversions use 6.283 as the full turn in radians.
	/// </summary>
	public static float CC_RADIANS_TO_DEGREES(float rad){
		return rad / 6.283f * 360;
	}
	public static float CC_DEGREES_TO_RADIANS(float rad){
		return rad * 6.283f / 360;
	}
	public static CC3Billboard getParticleBillBoard_withYShift(int effectID ,float y){
		CC3Billboard cc3bb = getBillBoradOf(getParticleNode (effectID));
		cc3bb.location = new Vector3(0,y,0);
		return cc3bb;
	}
	public static CCNode getParticleNode(int effectID){
		BeanEffect be = (BeanEffect)Config.getInstance().effectDicTable.objectForKey(string.Empty + effectID);
		CCNode defaultReturn = CCNode.node ();
		return defaultReturn;
	}
	/// <summary>
	/// Splits the number into digits starting from the last one and places each sprite to the left
	/// of the one before. The inner node is then shifted right by half the total width to centre
	/// the row. A number of 0 or below gives an empty node.
	/// </summary>
	public static CCNode getNumberPNG_fromResNamePrefix(int number , string nameP){
		CCNode re = CCNode.node ();
		CCNode con = CCNode.node ();
		re.addChild (con);
		int n = number;
		float x = 0;
		while (n >0) {
			int nn = n / 10;
			int dig = n - nn * 10;
			n = nn;
			CCSprite spp = CCSprite.spriteWithFile(nameP + dig + ".png");
			spp.position = new Vector2(- x - spp.contentSize.x/2,0);
			x += spp.contentSize.x;
			con.addChild (spp);
		}
		con.position = new Vector2 (x / 2, 0);
		return re;
	}
	/// <summary>
	/// Drops the text after the last dot, so "a.b.png" becomes "a.b". A name without a dot is
	/// returned as it is.
	/// </summary>
	public static string removeFileType(string name){
		string[] strs = name.Split ('.');
		if (strs.Length < 2){
			return name;
		}
		name = string.Empty;
		for (int i = 0 ; i < strs.Length - 1 ; i++) {
			name += strs[i] +".";
		}
		return name.Substring(0, name.Length-1);
	}
	
	/// <summary>
	/// Recurses into every child first, adding a CCNode where one is missing. It then sets this
	/// node's opacity to 0 and runs a fade-in.
	/// </summary>
	public static void fadeInThings_dur(CCNode container , float dur){
		foreach (Transform t in container.children) {
			CCNode tt = t.gameObject.GetComponent<CCNode> ();
			if (tt == null) {
				tt = t.gameObject.AddComponent<CCNode>();
			}
			fadeInThings_dur (tt , dur);
		}
		container.stopAllActions ();
		container.opacity = (0);
		container.runAction (CCFadeIn.actionWithDuration (dur));
	}
	/// <summary>
	/// Fades only the direct children, adding a CCNode where one is missing. The container itself
	/// and deeper levels are left untouched.
	/// </summary>
	public static void fadeOutThings_dur(CCNode container , float dur){
		foreach (Transform t in container.children) {
			CCNode tt = t.gameObject.GetComponent<CCNode> ();
			if (tt == null) {
				tt = t.gameObject.AddComponent<CCNode>();
			}
			tt.stopAllActions ();
			tt.runAction (CCFadeOut.actionWithDuration (dur));
		}
	}
	
	public static CC3Billboard getBillBoradOf (CCNode node){
		CC3Billboard re = CC3Billboard.nodeWithBillboard (node);
		re.scale = 0.0125f;
		return re;
	}
	/// <summary>
	/// Stops the clip, sets its time and a speed of 0, then plays it, so the object holds the pose
	/// at that time.
	/// </summary>
	public static void freezeAniAtTime(GameObject go , float time , string aniName){
		Animation ani = go.GetComponent<Animation> ();
		ani.Stop ();
		AnimationState an = ani [aniName];
		an.time = time;
		an.speed = 0;
		ani.Play (aniName);
		
	}
	private static Texture2D newText;
	/// <summary>
	/// Each dictionary maps a weight key to a value. The draw (random % sum) + 1 has each
	/// dictionary's first key subtracted in turn until it reaches 0 or below, and that dictionary's
	/// value is returned. With weights 3 and 5 and a draw of 4, the remainders are 1 and then -4,
	/// so the second value is chosen. A sum of 0 or below gives null.
	/// </summary>
	public static object caculateWeight_ArrayOfWeightDataSingleDicPairs_withSum(NSMutableArray weights , int sum){
		
		
		if (sum <= 0){
			
			return null;
		}
		int random = (JWExtensions.arc4random() % sum) + 1;
		
		foreach(NSMutableDictionary dic in weights)
		{
			foreach(NSNumber key in dic)
			{
				random -= key.intValue();
				if (random <= 0){
					return dic.objectForKey(key);
				}
				break;
			}
		}
		return null;
	}
	/// <summary>
	/// Totals the keys of all dictionaries and passes that total as the sum.
	/// </summary>
	public static object caculateWeight_ArrayOfWeightDataSingleDicPairs ( NSMutableArray weights){
		int sum = 0;
		foreach(NSMutableDictionary dic in weights)
		{
			foreach(NSNumber key in dic)
			{
				sum += key.intValue();
			}
		}
		return ZENNEMEXUtils.caculateWeight_ArrayOfWeightDataSingleDicPairs_withSum(weights , sum);
	}

	/// <summary>
	/// Divides by the vector's length to give unit length in the same direction.
	/// </summary>
	public static Vector2 normalizePoint(Vector2 point){
		float length = (float)Math.Sqrt(point.x * point.x + point.y * point.y);
		return new Vector2(point.x / length ,point.y / length);
	}
}
class BeanPathCheckPoint : NSObject{
	public bool isFree;
	public NSMutableArray pathColAndRows;
}
