/*
 * Test harness that spawns the assigned effect prefab at this object when Space is pressed,
 * parented to this object unless World is set.
 */
using UnityEngine;

[AddComponentMenu("nn/Effect/nnEffTestEmitter")]
public class nnEffTestEmitter : MonoBehaviour
{
	// ローカル空間/ワールド空間
	public bool World = false;

	// エミットするエフェクトのprefab
	public GameObject EffectPrefab;

	// ループ中のエフェクトのインスタンス格納
	private GameObject mTgt;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// エフェクトが登録されていないなら処理しない.
		if (!EffectPrefab) { return; }

		nnEffect Eff = EffectPrefab.GetComponent<nnEffect>();
		if (Eff)
		{
			// ループエフェクト.
			if (Eff.isLoop())
			{
				// A looping effect is spawned only when none is held in mTgt, so holding or
				// re-pressing Space keeps a single instance.
				if (Input.GetKeyDown(KeyCode.Space) && mTgt == null)
				{
					GameObject Src = Instantiate(EffectPrefab,this.transform.position,this.transform.rotation) as GameObject;
					if (World == false){Src.transform.parent = this.transform;}
					mTgt = Src;
				}
			}
			// ワンショットエフェクト.
			else
			{
				if (Input.GetKeyDown(KeyCode.Space))
				{
					GameObject Src = Instantiate(EffectPrefab,this.transform.position,this.transform.rotation) as GameObject;
					if (World == false){Src.transform.parent = this.transform;}
				}
			}

			// ループエフェクトの停止.
			if (!Input.GetKey(KeyCode.Space) && mTgt)
			{
				// Runs on any frame Space is up: the held looping instance is told to Stop and
				// forgotten, so the next press spawns a fresh one. One-shot spawns are never
				// stored and are left alone.
				nnEffect LoopEffect = mTgt.GetComponent<nnEffect>();
				LoopEffect.Stop();
				mTgt = null;
			}
		}
	}
}
