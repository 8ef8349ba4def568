/*
 * Finds which ground type lies under a world position. The first enabled checker becomes a static
 * instance, and its chosen child index is copied into a static every frame. The static query
 * passes on to the nnTerrainManager at that index under the instance. On Awake, it creates one
 * hidden manager child for each active terrain that has no manager yet.
 */
using UnityEngine;


[AddComponentMenu("nn/nnTools/nnTerrainGround")]
[ExecuteInEditMode]
public class nnTerrainGroundChecker : MonoBehaviour 
{
	private static nnTerrainGroundChecker Instance ;
	[SerializeField][HideInInspector]
	public int MainTerrainNum ;
	private static int nChildNum ;
	// Use this for initialization

	void OnEnable(){
		if (Instance == null){
			Instance = this;
			nChildNum = MainTerrainNum ;
		}
	}
	
	public void Start () 
	{	
		if (Instance == null){
			Instance = this;
			nChildNum = MainTerrainNum ;
		}
	}

	public void Awake(){
		AddChild() ;
	}
	
	public void SetMainChild(int Num){
		MainTerrainNum = Num ;
	}

	public int GetMainChild(){
		return MainTerrainNum ;
	}

	public void Update(){
		nChildNum = MainTerrainNum ;
	}

	public static int GetTypeOfGround(Vector3 pos)
	{
		if (Instance == null){
			Debug.LogError("TerrainGroundChecker見つかりませんでした\n") ;
			return -1 ;
		}

		nnTerrainManager[] Terrains = Instance.transform.GetComponentsInChildren<nnTerrainManager>() ;

		if ( Terrains.Length <= 0 ){
			return -1 ;
		}

		// Every failure path, including a missing instance, returns -1 instead of throwing.
		if ( nChildNum < 0 || nChildNum >= Terrains.Length ){
			return -1 ;
		}
		
		if (Terrains[nChildNum] == null){
			return -1 ;
		}
		
		return Terrains[nChildNum].GetTypeOfGround( pos ) ;
	}

	/// <summary>
	/// Matches children to terrains by position: with three active terrains and one existing
	/// manager, new managers are made for terrains 1 and 2.
	/// </summary>
	public void AddChild(){
		Terrain[] Terra = Terrain.activeTerrains ;
		if (Terra.Length > gameObject.transform.GetComponentsInChildren<nnTerrainManager>().Length){
			for (int i = gameObject.transform.GetComponentsInChildren<nnTerrainManager>().Length ; i < Terra.Length ; i++){
				GameObject Terrains = new GameObject() ;
				Terrains.AddComponent<nnTerrainManager>() ;
				Terrains.transform.parent = transform ;
				Terrains.hideFlags = HideFlags.HideInHierarchy ;
				Terrains.GetComponent<nnTerrainManager>().MainTerrain = Terra[i] ;
				Terrains.name = Terra[i].name ;
			}
		}
	}
}
