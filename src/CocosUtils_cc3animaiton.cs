/*
 * Builds action descriptors for a node-animation runner. Each factory creates a CCActions subclass
 * and fills in an integer actionType code, a Vector3 amount and a duration dur. CC3Node.runAction,
 * as restoreAnimtaionFor shows, is one consumer. The 2D variants pack their Vector2 or float input
 * into that Vector3. Sequence and repeat types hold other actions, and the ease classes do not
 * create objects: they tag an existing action with an easeType string and return that same
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class CC3MoveTo : CCActions
{
	public CC3MoveTo()
	{
	}

	/// <summary>
	/// actionType 0 marks the absolute 3D move; the target in amount is stored exactly as passed,
	/// with no conversion.
	/// </summary>
	public static CC3MoveTo actionWithDuration_moveTo (float dur, Vector3 amount3)
	{
		CC3MoveTo cCO = new CC3MoveTo ();
		cCO.actionType = 0;
		cCO.amount = amount3;
		cCO.dur = dur;
		return cCO;
	}
}

public class CC3MoveBy:CCActions{

	public CC3MoveBy(float durK, Vector3 amount3)
	{
		// Code 100 separates the relative 3D move from the absolute move (0) and the 2D relative
		// move (101).
		actionType = 100;
		amount = amount3;
		dur = durK;
	}

	public static CC3MoveBy actionWithDuration_moveBy (float dur, Vector3 amount3)
	{
		return new CC3MoveBy (dur, amount3);
	}
}

public class CCMoveBy : CCActions
{
	public CCMoveBy()
	{
	}

	public static CCMoveBy actionWithDuration_position (float dur, Vector2 amount2)
	{
		// The Vector2 is padded with z = 0, so (5, 3) is stored as (5, 3, 0).
		return new CCMoveBy{ actionType = 101, amount = new Vector3(amount2.x, amount2.y, 0), dur = dur};
	}

}

public class CCScaleTo : CCActions
{
	public CCScaleTo()
	{
	}

	public static CCScaleTo actionWithDuration_scale (float dur, Vector2 amount2)
	{
		// Shares code 2 with CC3ScaleTo; only x and y come from the caller, and z is filled with
		// 0.
		return new CCScaleTo{ actionType = 2, amount = new Vector3(amount2.x, amount2.y, 0), dur = dur};
	}

	public static CCScaleTo actionWithDuration_scaleX_scaleY (float dur, float x, float y)
	{
		return new CCScaleTo{ actionType = 2, amount = new Vector3(x, y, 0), dur = dur};
	}

	public static CCScaleTo actionWithDuration_scale (float dur, float amount2)
	{
		// A uniform factor is copied to both axes: 1.5 becomes (1.5, 1.5) and then (1.5, 1.5, 0).
		return actionWithDuration_scale (dur, new Vector2(amount2, amount2));
	}
}

public class CC3ScaleTo : CCActions
{
	public CC3ScaleTo(float durF, Vector3 amount3)
	{
		actionType = 2;
		amount = amount3;
		dur = durF;
	}

	public static CC3ScaleTo actionWithDuration_scaleTo (float dur, Vector3 amount3)
	{
		return new CC3ScaleTo (dur, amount3);
	}
}

public class CCScaleBy : CCActions
{
	public CCScaleBy()
	{
	}

	public static CCScaleBy actionWithDuration_moveTo (float dur, Vector2 amount2)
	{
		// Builds code 1, the same code that CC3ScaleBy uses, with z padded to 0.
		return new CCScaleBy{ actionType = 1, amount = new Vector3(amount2.x, amount2.y, 0), dur = dur};
	}

}

public class CC3ScaleBy:CCActions
{
	public CC3ScaleBy(float durF, Vector3 amount3)
	{
		actionType = 1;
		amount = amount3;
		dur = durF;
	}

	public static CC3ScaleBy actionWithDuration_scaleBy (float dur, Vector3 amount3)
	{
		return new CC3ScaleBy (dur, amount3);
	}
}

public class CCRotateBy : CCActions
{
	public CCRotateBy()
	{
	}

	public static CCRotateBy actionWithDuration_angle (float dur, float amount2)
	{
		// The angle is divided by 360 and negated, and only z is set: 90 is stored as (0, 0,
		// -0.25).
		return new CCRotateBy{ actionType = 3, amount = new Vector3(0, 0, -amount2 /360), dur = dur};
	}
}

public class CC3RotateBy : CCActions
{
	public CC3RotateBy(float durF, Vector3 amount3)
	{
		actionType = 3;
		// Every axis is divided by 360 but keeps its sign, unlike the 2D form: (0, 180, 0) becomes
		// (0, 0.5, 0).
		amount = new Vector3(amount3.x/360, amount3.y/360, amount3.z/360);
		dur = durF;
	}

	public static CC3RotateBy actionWithDuration_rotateBy (float dur, Vector3 amount3)
	{
		return new CC3RotateBy (dur, amount3);
	}
}

public class CCRotateTo : CCActions
{
	public CCRotateTo()
	{
	}

	public static CCRotateTo actionWithDuration_moveTo (float dur, float amount2)
	{
		// Unlike rotate-by, the value is negated but not divided by 360: 45 is stored as (0, 0,
		// -45).
		return new CCRotateTo{ actionType = 4, amount = new Vector3(0, 0, -amount2), dur = dur};
	}

}

public class CC3RotateTo : CCActions
{
	public CC3RotateTo(float durF, Vector3 amount3)
	{
		actionType = 4;
		amount = amount3;
		dur = durF;
	}

	public static CC3RotateTo actionWithDuration_rotateTo (float dur, Vector3 amount3)
	{
		return new CC3RotateTo (dur, amount3);
	}
}

public class CCFadeTo : CCActions
{
	public CCFadeTo()
	{
	}

	public static CCFadeTo actionWithDuration_FadeTo (float dur, float alpha)
	{
		// The target alpha sits in amount.x. Fade-in and fade-out reuse code 10 with fixed targets
		// 1 and 0.
		return new CCFadeTo{actionType = 10, amount = new Vector3(alpha, 0, 0), dur = dur};
	}

}

public class CCFadeIn : CCActions
{
	public CCFadeIn()
	{
	}

	public static CCFadeIn actionWithDuration (float dur)
	{
		return new CCFadeIn{actionType = 10, amount = new Vector3(1, 0, 0), dur = dur};
	}
}

public class CCTintTo : CCActions
{
	public Color color;

	public CCTintTo()
	{
	}

	public static CCTintTo actionWithDuration_color (float dur, Color color)
	{
		// The color goes in its own field, and amount keeps its default value.
		return new CCTintTo{actionType = 11, color = color, dur = dur};
	}
}

public class CCFadeOut : CCActions
{
	public CCFadeOut()
	{
	}

	public static CCFadeOut actionWithDuration (float dur)
	{
		return new CCFadeOut{actionType = 10, amount = new Vector3(0, 0, 0),  dur = dur};
	}
}

public class CCSequence : CCActions
{
	public List<object> subActions;
	public int curentActionIndex;

	public CCSequence()
	{
	}

	public static CCSequence actions(params object[] pas)
	{
		// A trailing null, as in a null-terminated argument list, is removed so the sequence holds
		// only the entries before it. Nulls anywhere else stay in the list.
		if (pas [pas.Length - 1] == null) {
			List<object> subActions = new List<object> (pas);
			subActions.RemoveAt (subActions.Count - 1);
			pas = subActions.ToArray();
		}
		// Entries are stored as plain objects and dur is not set here. curentActionIndex starts at
		// its default of 0.
		return new CCSequence{ actionType = 5, subActions = new List<object>(pas)};
	}

	public static CCSequence actionWithArray(NSMutableArray pas){
		// The array's data list is copied and then goes through the same trailing-null trimming as
		// actions.
		return actions (pas.data.ToArray());
	}
}

public class CCRepeatForever : CCActions
{
	public CCActions repeatedOne;
	/// <summary>
	/// The value -100 is the default for both counters. The times factory sets both to the same
	/// count, and leftTimeOriPara keeps that starting value.
	/// </summary>
	public int leftTimeOriPara = -100;
	public int leftTime = -100;

	public CCRepeatForever()
	{
	}

	public static CCRepeatForever actionWithAction (CCActions ac)
	{
		// This overload leaves both counters at -100, which differs from any count passed to
		// actionWithAction_times.
		return new CCRepeatForever{ actionType = 6, repeatedOne = ac};
	}

	public static CCRepeatForever actionWithAction_times (CCActions ac, int repTime)
	{
		return new CCRepeatForever{ actionType = 6, repeatedOne = ac, leftTime = repTime, leftTimeOriPara = repTime };
	}
}


public class CCEaseIn:CCActions
{
	public CCEaseIn()
	{
	}

	/// <summary>
	/// act simply forwards to actionWithAction.
	/// </summary>
	public static CCActions act (CCActions ac)
	{
		return CCEaseIn.actionWithAction (ac);
	}

	public static CCActions actionWithAction (CCActions ac)
	{
		// This changes the passed action itself, so wrapping an action twice keeps only the last
		// ease name.
		ac.easeType = "easeInQuad";
		return ac;
	}
}

public class CCEaseOut:CCActions
{
	public CCEaseOut()
	{
	}

	public static CCActions act (CCActions ac)
	{
		return CCEaseOut.actionWithAction (ac);
	}


	public static CCActions actionWithAction (CCActions ac)
	{
		// This follows the same pattern as the other ease classes: the same instance comes back
		// with its easeType overwritten.
		ac.easeType = "easeOutQuad";
		return ac;
	}
}

public class CCEaseInOut:CCActions
{
	public CCEaseInOut()
	{
	}

	public static CCActions act (CCActions ac)
	{
		return CCEaseInOut.actionWithAction (ac);
	}

	public static CCActions actionWithAction (CCActions ac)
	{
		ac.easeType = "easeInOutQuad";
		return ac;
	}
}

public class CCEaseOutBack:CCActions
{
	public CCEaseOutBack()
	{
	}

	public static CCActions act (CCActions ac)
	{
		return CCEaseOutBack.actionWithAction (ac);
	}

	public static CCActions actionWithAction (CCActions ac)
	{
		// Only the ease name differs between these classes. The object returned is the one passed
		// in.
		ac.easeType = "easeOutBack";
		return ac;
	}
}

public class CCEaseInBack:CCActions
{
	public CCEaseInBack()
	{
	}

	public static CCActions act (CCActions ac)
	{
		return CCEaseInBack.actionWithAction (ac);
	}

	public static CCActions actionWithAction (CCActions ac)
	{
		ac.easeType = "easeInBack";
		return ac;
	}
}

public class CCEaseOutBounce:CCActions
{
	public CCEaseOutBounce()
	{
	}

	public static CCActions act (CCActions ac)
	{
		return CCEaseOutBounce.actionWithAction (ac);
	}

	public static CCActions actionWithAction (CCActions ac)
	{
		// No new action is made here: the easeType string is set on ac and ac is returned.
		ac.easeType = "easeOutBounce";
		return ac;
	}
}

public class CCEaseOutElastic:CCActions
{
	public CCEaseOutElastic()
	{
	}

	public static CCActions act (CCActions ac)
	{
		return CCEaseOutElastic.actionWithAction (ac);
	}

	public static CCActions actionWithAction (CCActions ac)
	{
		ac.easeType = "easeOutElastic";
		return ac;
	}
}

public class CCEaseInElastic:CCActions
{
	public CCEaseInElastic()
	{
	}
		
	public static CCActions act (CCActions ac)
	{
		return CCEaseInElastic.actionWithAction (ac);
	}

	public static CCActions actionWithAction (CCActions ac)
	{
		// Like the other ease wrappers, this mutates and returns the same action.
		ac.easeType = "easeInElastic";
		return ac;
	}
}

public class CCDelayTime : CCActions {
	public CCDelayTime(float delay){
		// A delay uses code 8, with dur holding the wait and amount set to zero.
		actionType = 8;
		dur = delay;
		amount = new Vector3( 0, 0, 0);
	}
	public static CCDelayTime actionWithDuration(float delay){
		return new CCDelayTime (delay);
	}
}

public class CCCallFunc:CCActions{

	public object target;
	public string methodName;
	public object[] paras;
	public CCCallFunc(object tra, string mn, params object[] pas)
	{
		actionType= 7;
		target = tra;
		methodName = mn;
		// paras stays null unless at least one extra argument arrives. The selector-only factory
		// passes null, which reaches pas as a null array.
		paras = null;
		if (pas != null && pas.Length>0) {
			paras = pas;
		}
	}
		
	public static CCCallFunc actionWithTarget_selector (object tra, string mn)
	{
		return actionWithTarget_selector_data (tra, mn, null);
	}
		
	public static CCCallFunc actionWithTarget_selector_data (object tra, string mn, params object[] pas)
	{
		return new CCCallFunc (tra, mn, pas);
	}

}

public class CC3Animate : CCActions{
	public string aniName;
	public float speed;
	/// <summary>
	/// fromTime defaults to -1, the value that every shorter overload forwards.
	/// </summary>
	public float fromTime = -1;

	public CC3Animate(){}
	public CC3Animate (string aniNameL) {
		aniName = aniNameL;
		actionType = 9;
		speed = 1;
		fromTime = -1;
	}

	public static CC3Animate actionWithAnimateName(string aniName){
		// The shorter overloads default speed to 1 and fromTime to -1.
		return actionWithAnimateName (aniName, 1, -1);
	}

	public static CC3Animate actionWithAnimateName(string aniName, float speed){
		return actionWithAnimateName (aniName, speed, -1);
	}

	public static CC3Animate actionWithAnimateName(string aniName, float speed, float fromTime){
		// This sets the same fields as the string constructor, but through an object initializer
		// that starts from the parameterless constructor.
		return new CC3Animate(){
			aniName = aniName,
			actionType = 9,
			speed = speed,
			fromTime = fromTime
		};
	}

	/// <summary>
	/// Returns silently when the object has no Animation component or no clip with that name.
	/// Otherwise it gets or adds a CC3Node and runs an animate action with speed -2 and the default
	/// fromTime.
	/// </summary>
	public static void restoreAnimtaionFor(GameObject go, string aniName){
		Animation ani = go.GetComponent<Animation> ();
		if (ani == null) {
			return;
		}
		AnimationState aniObj = ani [aniName];
		if (aniObj == null) {
			return;
		}
		CC3Node cc = ZENNEMEXUtils.getOrAddCC3Node(go);
		cc.runAction (actionWithAnimateName (aniName, -2));
	}
}
