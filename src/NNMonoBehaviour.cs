/*
 * Base class that turns Unity's callbacks into overridable hooks: Awake and Start forward to
 * onAwake and onStart, and each Update runs preMove, onMove and postMove unless PAUSE_MOVE is set
 * in m_objflag. preMove caches Time.deltaTime into m_deltaTime, so an override of preMove must
 * call the base to keep that value current. The properties wrap the transform's world and local
 * position, rotation and scale.
 */
using UnityEngine;

public class NNMonoBehaviour : MonoBehaviour {
	public const int PAUSE_MOVE = (1<<0);

	[System.NonSerialized]public NNMonoBehaviour m_parentMB;
	[System.NonSerialized]public int m_step0;
	[System.NonSerialized]public int m_step1;
	[System.NonSerialized]public float m_deltaTime;
	[System.NonSerialized]public int m_objflag = 0;

	public GameObject gobj {
		get {return this.gameObject;}
	}
	public GameObject parentObj {
		get {
			if (this.transform.parent == null) {return null;}
			return this.transform.parent.gameObject;
		}
	}
	public Vector3 m_pos {
		get {return this.transform.position;}
		set {this.transform.position = value;}
	}
	public Quaternion m_rot {
		get {return this.transform.rotation;}
		set {this.transform.rotation = value;}
	}
	public Vector3 m_localScale {
		get {return this.transform.localScale;}
		set {this.transform.localScale = value;}
	}
	public Vector3 m_localPos {
		get {return this.transform.localPosition;}
		set {this.transform.localPosition = value;}
	}
	public Quaternion m_localRot {
		get {return this.transform.localRotation;}
		set {this.transform.localRotation = value;}
	}

	protected virtual void Awake () {
		this.onAwake();
	}

	protected virtual void Start () {
		this.onStart();
	}
	
	private void Update () {
		// With PAUSE_MOVE set, all three move hooks are skipped for the frame, and m_deltaTime
		// keeps its last value.
		if ((m_objflag & PAUSE_MOVE) != 0) {return;}

		this.preMove();
		this.onMove();
		this.postMove();
	}

	protected virtual void onAwake () {}
	protected virtual void onStart () {}

	protected virtual void preMove () {
		m_deltaTime = Time.deltaTime;
	}
	protected virtual void onMove () {}
	protected virtual void postMove () {}
}
