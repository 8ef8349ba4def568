/*
 * Provides two pause helpers. NNPause is a scene singleton that survives scene loads and collects
 * GameObjects in m_pauseTarget. Pausable freezes its own hierarchy: LateUpdate reacts to a change
 * in m_pausing, Pause records and sleeps moving rigidbodies, disables enabled behaviours and
 * pauses playing particle systems, and Resume restores exactly the set Pause recorded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NNPause : MonoBehaviour{

    private static NNPause m_instance;

    public bool pausing;

    public List<GameObject> m_pauseTarget;

    //NNPauseのインスタンス取得
    public static NNPause getInstance() {

        //インスタンスが未取得なら、シーンから探して返す
        if (m_instance == null) {
            // FindObjectOfType returns null when no NNPause is in the scene, so callers get null
            // until one exists.
            m_instance = (NNPause)FindObjectOfType(typeof(NNPause));
        }
        return m_instance;
    }

    public void Awake() {

        //このクラスのインスタンス（シーンに最初から配置してるやつ）
        //が存在してたら、破棄する
        if (m_instance!= null && m_instance != this) {
            Destroy(this.gameObject);
            return;
        }

        //シーン切り替えで消えないようにするおまじない
        DontDestroyOnLoad(this.gameObject);
        // Set after DontDestroyOnLoad so the surviving instance is the registered one; if
        // getInstance found this object earlier, m_instance already equals this and the check
        // above lets it through.
        m_instance = this;
    }

    public void add(GameObject obj) {
        m_pauseTarget.Add(obj);
    }
}

/// <summary>
/// Rigidbody用補助クラス
/// 簡易ポーズ処理用
/// </summary>
public class RigidbodyVelocity {
    public Vector3 velocity;
    public Vector3 angularVeloccity;
    public RigidbodyVelocity(Rigidbody rigidbody) {
        // Vector3 is a struct, so these are snapshots that later changes to the rigidbody do not
        // alter.
        this.velocity = rigidbody.velocity;
        this.angularVeloccity = rigidbody.angularVelocity;
    }
}

/// <summary>
/// ポーズ可能にする
/// </summary>
public class Pausable : MonoBehaviour {
	public bool m_pausing = false;
	public GameObject[] m_ignoreGameObjects;
	private bool m_prevPausing = false;
	private bool m_prevFixedPausing = false;

	private RigidbodyVelocity[] m_rigidbodyVelocities;
	private Rigidbody[] m_pausingRigidbodies;
	private Behaviour[] m_pausingMonoBehaviours;
	private ParticleSystem[] m_pausingParticles;

	private float tttspd;

	void Awake () {
		// Ensures FindIndex in FixedPause never receives a null array when nothing was assigned.
		if(m_ignoreGameObjects == null) m_ignoreGameObjects = new GameObject[]{};
	}
	
	private void LateUpdate() {
		// Acts only on a change, so setting the same value twice does nothing. Because
		// m_prevPausing starts false, the first change always calls Pause, which fills the arrays
		// Resume reads.
		if(m_prevPausing != m_pausing) {
			if(m_pausing) Pause();
			else Resume();
			m_prevPausing = m_pausing;
		}
	}

	private void Pause() {
		// FixedUpdate in pause
		this.FixedPause();

		// Only behaviours enabled at pause time are stored, so ones already disabled stay disabled
		// after Resume. The search includes this object's own components, hence the self check
		// below.
		m_pausingMonoBehaviours = Array.FindAll(base.GetComponentsInChildren<Behaviour>(), (obj) => obj.enabled);
		foreach(var monoBehaviour in m_pausingMonoBehaviours) {
			// destoyed
			if(monoBehaviour == null) {continue;}

			// self?
			if(monoBehaviour == this) {continue;}
			
				// Every behaviour on a GameObject that has a Terrain is skipped, not just the
				// Terrain itself.
				var terrain = monoBehaviour.GetComponent<Terrain>();
				if(terrain != null) {continue;}
			
			monoBehaviour.enabled = false;
		}
		
		// Only systems playing now are recorded; Pause(true) also pauses their child systems.
		m_pausingParticles = Array.FindAll(base.GetComponentsInChildren<ParticleSystem>(), (obj) => obj.isPlaying);
		foreach(var particle in m_pausingParticles) {
			particle.Pause(true);
		}
	}

	private void Resume() {
		// FixedUpdate in resume
		this.FixedResume();
		
		foreach(var monoBehaviour in m_pausingMonoBehaviours) {
			// detroyed
			if(monoBehaviour == null) {continue;}
			
			//　self?
			if(monoBehaviour == this) {continue;}

				var terrain = monoBehaviour.GetComponent<Terrain>();
				if(terrain != null) {continue;}

			monoBehaviour.enabled = true;
		}

		foreach(var particle in m_pausingParticles) {
			if(particle == null) {continue;}
			// Play(false) restarts only this system; children that were playing are in the array
			// themselves.
			particle.Play(false);
		}
	}

	private void FixedPause() {
		Predicate<Rigidbody> isIgnore = (obj) => {
			// Returns true for bodies to pause: awake ones whose GameObject is not listed in
			// m_ignoreGameObjects.
			return obj.IsSleeping() == false
			&& Array.FindIndex(m_ignoreGameObjects, gameObject => gameObject == obj.gameObject) < 0;
		};
		this.m_pausingRigidbodies = Array.FindAll(base.transform.GetComponentsInChildren<Rigidbody>(), isIgnore);

		// 既に寝てるかもしれないのでRigidbodyを記録しておく
		m_rigidbodyVelocities = new RigidbodyVelocity[m_pausingRigidbodies.Length];
		// Velocities are stored at the same index as their body, so FixedResume can match each
		// body to its own values.
		for(int i = 0; i < m_pausingRigidbodies.Length; i++) {
			m_rigidbodyVelocities[i] = new RigidbodyVelocity(m_pausingRigidbodies[i]);
			m_pausingRigidbodies[i].Sleep();
		}
	}

	private void FixedResume() {
		// 記録したRigidbodyを再現する
		// 記録したものからしか再現しない
		for(int i = 0; i < m_pausingRigidbodies.Length; i++) {
			// Bodies destroyed while paused compare equal to null through Unity's == and are
			// skipped.
			if(m_pausingRigidbodies[i] == null) {continue;}
			m_pausingRigidbodies[i].WakeUp();
			m_pausingRigidbodies[i].velocity = m_rigidbodyVelocities[i].velocity;
			m_pausingRigidbodies[i].angularVelocity = m_rigidbodyVelocities[i].angularVeloccity;
		}
	}
}
