/*
 * Keeps a list of running actions and moves them on once a frame. runAction wraps several actions
 * into one sequence. LateUpdate passes Time.deltaTime to advance, which recurses into sequences
 * (type 5) and repeats (type 6), calls a method (type 7), drives an Animation clip (type 9), or
 * otherwise eases a value from a start captured on its first frame, through startValue, ease and
 * apply. stopAllActions raises a generation counter, so a nested run that is still being walked
 * stops mid-way. Colour and opacity are read from and written to the Image, Text and
 * SpriteRenderer on the same object.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cocos-style node on a GameObject. It runs CCActions once a frame from LateUpdate, which no
/// subclass defines, so the subclasses' own Awake, Start and Update do not hide the runner.
/// </summary>
public class CCNode : MonoBehaviour {

	/// <summary>
	/// The progress of one action. from and fromColor are captured on its first advance, sub is the
	/// child run of a sequence or repeat, index is the position in a sequence, and timesLeft is the
	/// number of rounds left, where -100 means endless.
	/// </summary>
	private class RunningAction {
		public CCActions action;
		public int generation;
		public bool started;
		public float elapsed;
		public Vector3 from;
		public Color fromColor;
		public RunningAction sub;
		public int index;
		public int timesLeft;
	}

	private List<RunningAction> runningActions = new List<RunningAction>();
	// stopAllActions moves to a new generation; runs of an older one stop at once.
	private int generation;
	private Vector2 _contentSize;

	public static CCNode node() {
		return new GameObject("CCNode").AddComponent<CCNode>();
	}

	public void addChild(CCNode child) {
		child.transform.SetParent(transform, false);
	}

	public Vector2 position {
		get {
			return new Vector2(transform.localPosition.x, transform.localPosition.y);
		}
		set {
			transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z);
		}
	}

	public Vector2 contentSize {
		get {
			return _contentSize;
		}
		set {
			_contentSize = value;
		}
	}

	public Transform children {
		get {
			return transform;
		}
	}

	/// <summary>
	/// Alpha of the Image, Text and SpriteRenderer on this node; 1 when it has none.
	/// </summary>
	public float opacity {
		get {
			return getColor().a;
		}
		set {
			changeColor(old => new Color(old.r, old.g, old.b, value));
		}
	}

	/// <summary>
	/// Several actions run one after another, as one sequence.
	/// </summary>
	public void runAction(params CCActions[] actions) {
		CCActions action = actions.Length == 1 ? actions[0] : CCSequence.actions(actions);
		runningActions.Add(new RunningAction{ action = action, generation = generation });
	}

	public void stopAllActions() {
		generation++;
		runningActions.Clear();
	}

	void LateUpdate() {
		// A copy is walked because a called method can add runs or clear the list mid-loop; the
		// generation test then skips any run that stopAllActions dropped during this pass.
		foreach (RunningAction run in runningActions.ToArray()) {
			if (run.generation == generation && advance(run, Time.deltaTime) >= 0) {
				runningActions.Remove(run);
			}
		}
	}

	/// <summary>
	/// Moves a run on by dt seconds; gives back the time left over once it is done, or -1 while it
	/// still runs.
	/// </summary>
	private float advance(RunningAction run, float dt) {
		CCActions action = run.action;
		// Leftover time flows into the next step in the same frame: with a 0.3 s first step and dt
		// 0.5, the second step starts with 0.2. The generation is checked after each step, because
		// a call step may have stopped everything.
		if (action.actionType == 5) {
			List<object> subs = ((CCSequence)action).subActions;
			while (run.index < subs.Count) {
				if (run.sub == null) {
					run.sub = new RunningAction{ action = (CCActions)subs[run.index], generation = run.generation };
				}
				dt = advance(run.sub, dt);
				if (dt < 0 || run.generation != generation) {
					return -1;
				}
				run.sub = null;
				run.index++;
			}
			return dt;
		}
		if (action.actionType == 6) {
			CCRepeatForever repeat = (CCRepeatForever)action;
			if (!run.started) {
				run.started = true;
				run.timesLeft = repeat.leftTime;
			}
			while (true) {
				bool fresh = run.sub == null;
				if (fresh) {
					run.sub = new RunningAction{ action = repeat.repeatedOne, generation = run.generation };
				}
				float before = dt;
				dt = advance(run.sub, dt);
				if (dt < 0 || run.generation != generation) {
					return -1;
				}
				run.sub = null;
				// Only a repeat with a count counts down; -100 loops until the generation changes.
				if (run.timesLeft != -100 && --run.timesLeft <= 0) {
					return dt;
				}
				// A round that took no time waits for the next frame.
				if (fresh && dt >= before) {
					return -1;
				}
			}
		}
		if (action.actionType == 7) {
			CCCallFunc call = (CCCallFunc)action;
			// The method is looked up by name on the target's runtime type, public or not, and is
			// invoked with paras. It takes no time, so all of dt is handed back.
			call.target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(call.target, call.paras);
			return dt;
		}
		float duration = action.dur;
		if (action.actionType == 9) {
			CC3Animate animate = (CC3Animate)action;
			Animation ani = GetComponent<Animation>();
			AnimationState state = ani == null ? null : ani[animate.aniName];
			// Without an Animation or a clip of that name, the step ends at once and nothing
			// plays.
			if (state == null) {
				return dt;
			}
			if (!run.started) {
				run.started = true;
				// A speed of -2 means stop and rewind to 0; this takes no time.
				if (animate.speed == -2) {
					ani.Stop();
					state.time = 0;
					return dt;
				}
				state.time = Mathf.Max(0, animate.fromTime);
				state.speed = animate.speed;
				ani.Play(animate.aniName);
				run.from = new Vector3(state.time, 0, 0);
			}
			// The length is the rest of the clip divided by the speed: a 2 s clip started at 0.5
			// with speed 1.5 lasts 1 s. A speed of 0 or less gives 0, so the step ends at once
			// while the clip keeps its state.
			duration = animate.speed > 0 ? (state.length - run.from.x) / animate.speed : 0;
		} else if (!run.started) {
			run.started = true;
			// Start values are read when the step first runs, not when runAction is called, so a
			// later step in a sequence starts from wherever the node is at that point.
			run.from = startValue(action.actionType);
			run.fromColor = getColor();
		}
		run.elapsed += dt;
		// Progress is capped at 1, and a zero duration jumps straight to the end value.
		apply(run, ease(action.easeType, duration > 0 ? Mathf.Min(1, run.elapsed / duration) : 1));
		return run.elapsed >= duration ? run.elapsed - duration : -1;
	}

	/// <summary>
	/// Position, scale and Euler angles feed the transform types; every other type stores the
	/// current opacity in x.
	/// </summary>
	private Vector3 startValue(int actionType) {
		switch (actionType) {
		case 0:
		case 100:
		case 101:
			return transform.localPosition;
		case 1:
		case 2:
			return transform.localScale;
		case 3:
		case 4:
			return transform.localEulerAngles;
		default:
			return new Vector3(opacity, 0, 0);
		}
	}

	private void apply(RunningAction run, float e) {
		Vector3 from = run.from;
		Vector3 a = run.action.amount;
		switch (run.action.actionType) {
		// 0 moves to amount, while 100 and 101 move by amount.
		case 0:
			transform.localPosition = from + (a - from) * e;
			break;
		case 100:
		case 101:
			transform.localPosition = from + a * e;
			break;
		// Multiplies the start scale: from (2,2,2) with amount (1.5,1,1) ends at (3,2,2).
		case 1:
			transform.localScale = from + (new Vector3(from.x * a.x, from.y * a.y, from.z * a.z) - from) * e;
			break;
		case 2:
			transform.localScale = from + (a - from) * e;
			break;
		// amount counts whole turns, so (0,1,0) adds 360 degrees around y.
		case 3:
			transform.localEulerAngles = from + a * 360 * e;
			break;
		// Turns the short way to the target angles: from 350 to 10 goes +20 degrees.
		case 4:
			transform.localEulerAngles = from + new Vector3(Mathf.DeltaAngle(from.x, a.x), Mathf.DeltaAngle(from.y, a.y), Mathf.DeltaAngle(from.z, a.z)) * e;
			break;
		case 10:
			opacity = from.x + (a.x - from.x) * e;
			break;
		// Tints only r, g and b and keeps each component's current alpha.
		case 11:
			Color f = run.fromColor;
			Color to = ((CCTintTo)run.action).color;
			changeColor(old => new Color(f.r + (to.r - f.r) * e, f.g + (to.g - f.g) * e, f.b + (to.b - f.b) * e, old.a));
			break;
		}
	}

	/// <summary>
	/// The curves named by the CCEase helpers; any other name is linear.
	/// </summary>
	private static float ease(string easeType, float t) {
		// s sets how far the back curves pass their ends; easeOutBack at t 0.8 gives about 1.05.
		const float s = 1.70158f;
		switch (easeType) {
		case "easeInQuad":
			return t * t;
		case "easeOutQuad":
			return t * (2 - t);
		case "easeInOutQuad":
			return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		case "easeInBack":
			return t * t * ((s + 1) * t - s);
		case "easeOutBack":
			t -= 1;
			return t * t * ((s + 1) * t + s) + 1;
		case "easeOutBounce":
			if (t < 1 / 2.75f) {
				return 7.5625f * t * t;
			} else if (t < 2 / 2.75f) {
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			} else if (t < 2.5f / 2.75f) {
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		case "easeOutElastic":
			// The ends are pinned exactly, because the formula is not exactly 0 and 1 there.
			if (t <= 0 || t >= 1) {
				return t;
			}
			return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * Mathf.PI / 0.3f) + 1;
		case "easeInElastic":
			if (t <= 0 || t >= 1) {
				return t;
			}
			t -= 1;
			return -Mathf.Pow(2, 10 * t) * Mathf.Sin((t - 0.075f) * 2 * Mathf.PI / 0.3f);
		default:
			return t;
		}
	}

	private Color getColor() {
		Image image = GetComponent<Image>();
		Text text = GetComponent<Text>();
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		// Reading takes the first of Image, Text and SpriteRenderer that exists, while changeColor
		// writes to all of them.
		return image != null ? image.color : text != null ? text.color : sprite != null ? sprite.color : Color.white;
	}

	private void changeColor(System.Func<Color, Color> change) {
		Image image = GetComponent<Image>();
		Text text = GetComponent<Text>();
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if (image != null) {
			image.color = change(image.color);
		}
		if (text != null) {
			text.color = change(text.color);
		}
		if (sprite != null) {
			sprite.color = change(sprite.color);
		}
	}
}
