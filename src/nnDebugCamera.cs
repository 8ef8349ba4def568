/*
 * Keyboard-driven debug camera with two modes. In free flight, the arrow keys, PageUp/PageDown and
 * WASD move and turn it; in orbit mode, it circles OrbitObject at a clamped distance. Update
 * builds the target position MyPos and rotation MyRot from input, and LateUpdate writes them to
 * the transform. In the editor outside play mode, they are applied only while orbiting.
 */
using UnityEngine;

[ExecuteInEditMode]
public class nnDebugCamera : MonoBehaviour {
	
	/// <summary>
	/// Kept negative: it is the z offset from the orbit target in the camera's rotated frame,
	/// bounded between -MaxDistance and -MinDistance.
	/// </summary>
	[SerializeField]
	public float Distance = -50.0f ;

	[SerializeField]
	public float AngleX = 0 ; 
	[SerializeField]
	public float AngleY = 0 ;
	[SerializeField]
	public float OldGameFOV = -100.0f ;
	[SerializeField]
	public float CameraSpd = 30f ;
	[SerializeField]
	public float CameraRotSpd = 30f ;
	[SerializeField]
	public float MinDistance = 2.0f ;
	[SerializeField]
	public float MaxDistance = 100.0f ;

	[SerializeField]
	public GameObject OrbitObject ;
	[SerializeField]
	public GameObject OldOrbitObject ;
	
		
	[SerializeField]
	public Vector3 MyPos = new Vector3(0,0,0) ;
	[SerializeField]
	public Quaternion MyRot = new Quaternion(0,0,0,0) ;
	[SerializeField]
	public Quaternion MyRot2 = new Quaternion(0,0,0,0) ;
	[SerializeField]
	bool Cre ;
	
	public bool OnFocus = true ;

	private float XMove ;
	private float ZMove ;
	private float YMove ;
	
	private float XRot ;
	private float YRot ;
	
	private float CameraRealSpeed ;
	private float CameraRealRotSpeed ;

	void Awake(){
	}
	
	// Use this for initialization
	void Start () {

		// AngleX holds yaw (Euler y) and AngleY holds pitch (Euler x); MyRot is later built as
		// Euler(AngleY, AngleX, 0).
		AngleX = transform.eulerAngles.y ;
		AngleY = transform.eulerAngles.x ;

		MyPos = transform.position ;
		MyRot = transform.rotation ;
		GetComponent<Camera>().depth = 100f ;
		GetComponent<Camera>().hdr = true ;
		
		OldOrbitObject = OrbitObject ;

	}
	
	// Update is called once per frame
	void Update () 
	{
		XMove = 0 ;
		ZMove = 0 ;
		YMove = 0 ;

		XRot = 0 ;
		YRot = 0 ;
		
		// Speeds are per second, scaled by the frame time.
		CameraRealSpeed = CameraSpd * Time.deltaTime ;
		CameraRealRotSpeed = CameraRotSpd * Time.deltaTime ;
		
		if (Input.GetKey(KeyCode.UpArrow))
			ZMove += 1 ;
		if (Input.GetKey(KeyCode.DownArrow))
			ZMove += -1 ;
		if (Input.GetKey(KeyCode.RightArrow))
			XMove += 1 ;
		if (Input.GetKey(KeyCode.LeftArrow))
			XMove += -1 ;
		if (Input.GetKey(KeyCode.PageUp))
			YMove += 1 ;
		if (Input.GetKey(KeyCode.PageDown))
			YMove += -1 ;		
		if (Input.GetKey(KeyCode.W))
			XRot += -1 ;
		if (Input.GetKey(KeyCode.S))
			XRot += 1 ;
		if (Input.GetKey(KeyCode.A))
			YRot += -1 ;
		if (Input.GetKey(KeyCode.D))
			YRot += 1 ;
			
		// Turn input is negated while orbiting, since the rotation then drives the camera's
		// position around the target.
		if (OrbitObject){
			XRot *= -1 ;
			YRot *= -1 ;
		}
			
		AngleY += XRot * CameraRealRotSpeed ;
		AngleX += YRot * CameraRealRotSpeed ;
		
		// Moves along the axes of the transform as set in the previous LateUpdate. In orbit mode
		// MyPos is replaced at the end, so only Distance keeps the forward input.
		MyPos += ZMove * transform.forward * CameraRealSpeed ;
		MyPos += XMove * transform.right * CameraRealSpeed ;
		MyPos += YMove * transform.up * CameraRealSpeed ;
		
		Distance += ZMove * CameraRealSpeed ;
		
		AngleY = AngleLimit(AngleY) ;
		AngleX = AngleLimit(AngleX) ;

		// Example with MinDistance 2 and MaxDistance 100: -1 becomes -2 and -150 becomes -100.
		if ( -MinDistance <= Distance ){
			Distance = -MinDistance ; // 最短の撮影距離
		}
		if ( -MaxDistance >= Distance ){
			Distance = -MaxDistance ; // 最大の撮影距離
		}
		
		// On a new target, the current distance to it, clamped to the same range, becomes the
		// orbit distance, and the look direction toward it sets the angles, so orbiting starts
		// from roughly the current view.
		if (OrbitObject != OldOrbitObject){ //フォーカスしたオブジェクトが変わった場合
			if (OrbitObject){
				OldOrbitObject = OrbitObject ;

				Vector3 Dist = OrbitObject.transform.position - MyPos ;

				if ( -MinDistance <= -Dist.magnitude ){
					Distance = -MinDistance ; // 最短の撮影距離
				}
				else
				if ( -MaxDistance >= -Dist.magnitude ){
					Distance = -MaxDistance ; // 最大の撮影距離
				}
				else{
					Distance = -Dist.magnitude ;
				}
					

				Quaternion Rot = Quaternion.LookRotation(Dist);
				
				AngleX = Rot.eulerAngles.y ;
				AngleY = Rot.eulerAngles.x ;
			}
		}
		
		MyRot = Quaternion.Euler(AngleY,AngleX,0) ;

		if (OrbitObject){
			Vector3 ZDist = new Vector3(0,0,Distance) ;
			Vector3 ZPos = OrbitObject.transform.position ; //転回対象オブジェクトの座標
			ZPos.y += 1.0f ; //プレイヤーの高さ分ずらす
			// Places the camera Distance units behind the target along the rotated forward axis,
			// one unit above the target's origin.
			Vector3 CamPos = MyRot * ZDist + ZPos ; //指定位置へ

			MyPos = CamPos ;
		}
	}
	
	void LateUpdate(){

		if (Application.isPlaying){
			transform.position = MyPos ;
			transform.rotation = MyRot ;
		}
		else{
			if (OrbitObject){
				transform.position = MyPos ;
				transform.rotation = MyRot ;
			}
		}

	}

	/// <summary>
	/// Wraps only once, and only beyond ±360: 370 becomes 10, but -360 and 360 are kept as they
	/// are.
	/// </summary>
	public float AngleLimit(float angle){
		if (angle < -360){
			angle += 360 ;
		}
		if (angle > 360){
			angle -= 360 ;
		}
			
		return angle ;
	}
	

	public void OnGUI(){
	}
}
