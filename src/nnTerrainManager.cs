/*
 * Turns the dominant splat texture under a position on its terrain into a ground code through
 * TypeOfGround, indexed by texture layer. Entries default to -1, and a missing terrain or an
 * off-terrain position also gives -1.
 */
using UnityEngine;


[ExecuteInEditMode]
[System.Serializable]
public class nnTerrainManager : MonoBehaviour
{
	
	[HideInInspector]
	public int[] TypeOfGround = new int[]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1} ;
	
	public Terrain MainTerrain ;
	
	[HideInInspector]
	public Terrain OldTerrain ;
	
	private int Tex ;
	
	public int GetTypeOfGround(Vector3 pos){
		if (MainTerrain == null){
			Debug.LogError("指定のTerrainが存在しないです\n") ;
			return -1 ;
		}
		float Height = 0 ;
		string Name = string.Empty ;
		nnTerrainTextureChecker.GetTerrainTextureIndex(MainTerrain,pos,out Tex ,out Name ,out Height);
		
		if (Tex == -1){
			return -1 ;
		}
		return TypeOfGround[Tex] ;
	}
	
}
