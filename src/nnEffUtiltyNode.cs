/*
 * Runs in the editor and in play, and after each frame's updates it turns its object toward the
 * main camera in one of several billboard styles. It can also shift its mesh bounds along the
 * camera's view direction and snap chosen world axes to another object plus an offset. Start keeps
 * the original shared mesh and runs one pass at once, so the node is oriented before it is first
 * drawn. OneShot limits rotation to that first pass, while the bounds shift and position snap run
 * on every LateUpdate.
 */
using UnityEngine;
using UnityEngine.Rendering;

[AddComponentMenu("nn/Effect/nnEffUtilityNode")]
[ExecuteInEditMode]
public class nnEffUtiltyNode : MonoBehaviour
{
	// ビルボ―ドモード.
	public enum Mode
	{
		Off,			// オフ.
		Sprite,			// カメラの向きに合わせる.
		Axis,			// Y軸のみビルボ―ド.
		Lookup,			// 完全ビルボ―ド.
		AxisLookup,		// Y軸のみカメラ位置を向く.
	}

	// ビルボ―ドモード.
	public Mode BillbordMode;

	// ワンショットパーティクル.
	public bool OneShot;

	// カメラ対比位置補正.
	public float PriOfs;

	// ビルボ―ドしたときの位置補正.
	public bool PositionOfs;
	public GameObject PositionOfsTgt;
	public Vector3 PositionOfsVal;
	public bool PositionOfsX = true;
	public bool PositionOfsY = true;
	public bool PositionOfsZ = true;

	// インスタンス.
	private Mesh mMasterMesh;

	// ビルボ―ド処理フラグ.
	private bool mBillborEnable = true;

	private nnEffUtiltyNode()
	{
	}

	void Awake()
	{

	}

	// Use this for initialization
	void Start ()
	{
		// 元のメッシュを保持しておく.
		MeshFilter MF = this.GetComponent<MeshFilter>();
		if (MF && MF.sharedMesh)
		{
			// Bounds are always read from this original mesh, so each frame's shift is not added
			// on top of the previous one.
			mMasterMesh = MF.sharedMesh;
		}
		else
		{
			mBillborEnable = false;
		}

		LateUpdate();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	// Late Update
	void LateUpdate()
	{
		if (mBillborEnable && Camera.main)
		{
			ApplyBillbord(Camera.main.transform);
		}

		// With OneShot set, only the pass Start triggers rotates the node; otherwise every frame
		// does.
		mBillborEnable = !OneShot;

		if (PriOfs != 0 && Camera.main)
		{
			MeshFilter MF = this.GetComponent<MeshFilter>();
			if (MF && MF.sharedMesh)
			{
				// Accessing mesh gives this renderer its own mesh instance, so changing its bounds
				// leaves the shared original untouched.
				Mesh TgtMesh = MF.mesh;
				Bounds Bound = mMasterMesh.bounds;
				Vector3 CameraForward = Camera.main.transform.rotation * Vector3.forward;
				// Camera forward points away from the viewer, so a positive PriOfs moves the
				// bounds centre toward the camera. The direction is converted into local space
				// because mesh bounds are local.
				Bound.center += this.transform.InverseTransformDirection(CameraForward) * -PriOfs;
				TgtMesh.bounds = Bound;
			}
		}

		ApplyPositionOfs();
	}

	// Rendering Start
	void OnWillRenderObject()
	{
	}

	// Rendering
	void OnRenderObject()
	{
	}

	// ビルボ―ド.
	private void ApplyBillbord(Transform TgtTransform)
	{
		switch(BillbordMode)
		{
		case Mode.Sprite: // カメラの向きに合わせる.
			// Copies the camera rotation, then rotates back by the camera's Z euler angle to drop
			// its roll.
			this.transform.rotation = TgtTransform.rotation * Quaternion.AngleAxis(-TgtTransform.eulerAngles.z,Vector3.forward);
			break;

		case Mode.Axis: // Y軸のみビルボ―ド.
			{
				Vector3 ViewVector;
				if (this.transform.parent)
				{
					ViewVector = -this.transform.parent.InverseTransformDirection(TgtTransform.forward);
				}
				else
				{
					ViewVector = -TgtTransform.forward;
				}

				// Yaw is Atan2(x, z) of the reversed view direction in parent space. A camera
				// looking along +Z gives (0,0,-1) and 180 degrees, so the node's +Z faces the
				// camera.
				this.transform.localRotation =
					Quaternion.Euler(new Vector3(0 , Mathf.Atan2(ViewVector.x,ViewVector.z) * Mathf.Rad2Deg , 0));
			}
			break;

		case Mode.Lookup: // 完全ビルボ―ド.
			this.transform.LookAt(TgtTransform.position);
			break;

		case Mode.AxisLookup: // Y軸のみカメラ位置を向く.
			{
				Vector3 ViewVector;
				if (this.transform.parent)
				{
					Vector3 LocalPos = this.transform.parent.InverseTransformPoint(TgtTransform.position);
					ViewVector = (LocalPos - this.transform.localPosition);
				}
				else
				{
					ViewVector = TgtTransform.position - this.transform.position;
				}

				// Height is dropped so only the yaw toward the camera position is kept. Mode.Off
				// has no case and leaves rotation alone.
				ViewVector.y = 0;
				this.transform.localRotation =
					Quaternion.Euler(new Vector3(0 , Mathf.Atan2(ViewVector.x,ViewVector.z) * Mathf.Rad2Deg , 0));
			}
			break;
		}
	}

	// 位置補正.
	private void ApplyPositionOfs()
	{
		// 無効なら何もしない.
		if (PositionOfs == false) { return; }
		// ターゲットGameObjectが無い.
		if (PositionOfsTgt == null) { return; }

		// Axes whose flag is off keep their current world value. With only Y on, a target at y 2
		// and offset y 0.5 put this object at y 2.5.
		Vector3 NewPos = this.transform.position;

		if (PositionOfsX)
		{
			NewPos.x = PositionOfsTgt.transform.position.x + PositionOfsVal.x;
		}

		if (PositionOfsY)
		{
			NewPos.y = PositionOfsTgt.transform.position.y + PositionOfsVal.y;
		}

		if (PositionOfsZ)
		{
			NewPos.z = PositionOfsTgt.transform.position.z + PositionOfsVal.z;
		}

		this.transform.position = NewPos;
	}

	void OnValidate()
	{
	}

	void OnDrawGizmosSelected()
	{
	}
}
