/*
 * Post-processes a particle system each LateUpdate: it can wrap world-space particles into a box
 * ahead of this object, and can recolour each particle by the angle between its velocity and a
 * directional light. Both features share one buffer, so particles are read once, edited in place,
 * then written back with the same alive count. The light comes from Dir or, with UseMainLight,
 * from the first directional light found, cached in a static field shared by all instances.
 */
using UnityEngine;
using UnityEngine.Rendering;

[AddComponentMenu("nn/Effect/nnEffUtilityParticle")]
[ExecuteInEditMode]
public class nnEffUtiltyParticle : MonoBehaviour
{
	//////////////////////////////////////////
	// 制限エリア.
	//////////////////////////////////////////
	public bool Limit;
	// 制限エリアサイズ.
	public Vector3 Area = Vector3.one;
	// 制限エリアからの前方オフセット値.
	public float ForwardOfs;

	/////////////////////////////////////////
	// 直接光ライティング.
	//////////////////////////////////////////
	public bool DirLighting;
	// 光源をライトモジュールから参照する.
	public bool UseMainLight;
	// ハーフランバートの比率.
	[Range(0,1)]
	public float HarfLambert;
	// ディレクショナルライトのベクトル.
	public Vector3 Dir = Vector3.down;
	// ディレクショナルライトの強さ.
	public Color DiffuseColor = Color.white;
	// アンビエントライトの強さ.
	public Color AmbientColor = Color.black;
	// デバッグ情報.
	public bool DisplayInfo = true;

	// インスタンス.
	static private GameObject MainLight;
	private ParticleSystem mParticleSystem;
	private ParticleSystem.Particle[] mParticles;
	private int mNumParticlesAlive;
	/// <summary>
	/// Last light direction used, kept when no main light is found.
	/// </summary>
	private Vector3 LightDir = Vector3.down;

	void Start()
	{
		mParticleSystem = this.GetComponent<ParticleSystem>();
		if (mParticleSystem)
		{
			mParticles = new ParticleSystem.Particle[mParticleSystem.maxParticles];
		}
	}

	// LateUpdate処理.
	void LateUpdate()
	{
		if (mParticleSystem)
		{
			if (this.Limit || this.DirLighting)
			{
				// Grows the buffer if maxParticles was raised after Start.
				if (mParticles == null || mParticles.Length < mParticleSystem.maxParticles)
				{
					mParticles = new ParticleSystem.Particle[mParticleSystem.maxParticles];
				}
				mNumParticlesAlive = mParticleSystem.GetParticles(mParticles);
			}

			if (this.Limit)
			{
				ApplyLimit();
			}

			if (DirLighting)
			{
				ApplyDirLighting();
			}

			if (this.Limit || this.DirLighting)
			{
				mParticleSystem.SetParticles(mParticles, mNumParticlesAlive);
			}

		}
	}

	// 描画処理.
	void OnWillRenderObject()
	{
	}

	// Gizmo.
	void OnDrawGizmosSelected()
	{
		// 制限領域.
		if (Limit)
		{
			Vector3 Center = GetLimitCenter();
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireSphere(Center , 0.3f);
			Gizmos.DrawWireCube(Center , Area * 1);
		}
	}

	// 領域中心座標を返す.
	private Vector3 GetLimitCenter()
	{
		return this.transform.position +  this.transform.forward * ForwardOfs;
	}

	// 位置制限処理.
	private void ApplyLimit()
	{
		if (mParticleSystem.simulationSpace != ParticleSystemSimulationSpace.World)
		{
			return;
		}

		// A zero size would divide by zero, so that axis is placed on the box centre instead of
		// being wrapped.
		Vector3 Size = Area;

		Vector3 Center = GetLimitCenter();
		// The origin is pushed back 100 box sizes so the offset stays positive for particles up to
		// 99.5 boxes below the box, letting C#'s sign-keeping % give a fraction from 0 to 1.
		// Center then becomes the box's minimum corner.
		Vector3 WorldOrigen = Center + (Area * -100) + (Area * 0.5f);
		Center -= Area * 0.5f;

		for (int i=0;i<mNumParticlesAlive;i++)
		{
			Vector3 LocalPos = mParticles[i].position;
			LocalPos -= WorldOrigen;
			// Example on X with Area.x 2 and centre 0: the origin is -199 and the corner -1. A
			// particle at 1.5 gives 200.5 / 2 % 1 = 0.25, times 2 is 0.5, plus -1 is -0.5, one box
			// width back inside.
			LocalPos.x = Size.x == 0 ? 0 : (LocalPos.x / Size.x % 1) * Size.x;
			LocalPos.y = Size.y == 0 ? 0 : (LocalPos.y / Size.y % 1) * Size.y;
			LocalPos.z = Size.z == 0 ? 0 : (LocalPos.z / Size.z % 1) * Size.z;
			LocalPos += Center;

			mParticles[i].position = LocalPos;
		}
	}

	// 法線を使ったディレクショナルライティング.
	private void ApplyDirLighting()
	{
		if (UseMainLight)
		{
			if (isPlaying())
			{
				if (MainLight == null)
				{
					// Looked up only while the static cache is empty, so every instance shares the
					// first light found.
					MainLight = GetMainLight();
				}
			}
			else
			{
				MainLight = GetMainLight();
			}

			if (MainLight)
			{
				LightDir = -MainLight.transform.forward;
			}
		}
		else
		{
			LightDir = -Dir.normalized;
		}

		int NumSamples = 16;
		// Seventeen colours: entry i blends a clamped ramp, max(0, 2i/15 - 1), with (i/15)^2 by
		// HarfLambert, then scales DiffuseColor and adds AmbientColor. Entry 16 copies entry 15
		// because a DotV of exactly 1 maps to index 16.
		Color32[] PowerTable = new Color32[NumSamples + 1];
		for(int i=0;i<NumSamples;i++)
		{
			float LambertX = i * 2.0f / (NumSamples - 1) - 1;
			if (LambertX < 0){LambertX = 0;}
			float CosPower = Mathf.Pow((float)i / (NumSamples - 1) , 2);
			float Power = (LambertX) * (1 - HarfLambert) + (CosPower) * HarfLambert;
			PowerTable[i] = AmbientColor + (DiffuseColor * Power);

		}
		PowerTable[NumSamples] = PowerTable[NumSamples-1];

		Vector3 LookDir = LightDir;
		if (mParticleSystem.simulationSpace != ParticleSystemSimulationSpace.World)
		{
			// In local simulation space particle velocities are local, so the light direction is
			// brought into the same space.
			LookDir = this.transform.InverseTransformDirection(LookDir);
		}

		for (int i=0;i<mNumParticlesAlive;i++)
		{
			float DotV = Vector3.Dot(LookDir , mParticles[i].velocity.normalized);
			// A DotV of -1 gives index 0, 0 gives index 8 (a ramp of about 0.07 with HarfLambert
			// 0), and 1 gives 16. A particle with zero velocity also lands on 8.
			mParticles[i].startColor = PowerTable[(int)((DotV * 0.5f + 0.5f) * NumSamples)];
		}
	}

	// メインライトを得る.
	private GameObject GetMainLight()
	{
		Light[] Lights = (Light[])GameObject.FindObjectsOfType(typeof(Light));
		foreach(Light i in Lights)
		{
			if (i.type == LightType.Directional)
			{
				return i.gameObject;
			}
		}

		return null;
	}

	// プレイ状態にあるか.
	private bool isPlaying()
	{
		return true;
	}
}
