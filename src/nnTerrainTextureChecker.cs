/*
 * Finds the splat texture layer with the greatest weight at a world position on a terrain, and
 * returns its index, its name and the terrain height there. The public method stores the terrain
 * and cell in static fields that GetMainTexture then reads, so the two must run in that order.
 */
using UnityEngine;



[ExecuteInEditMode]
public class nnTerrainTextureChecker : MonoBehaviour 
{
	private static int surfaceIndex = 0   ;
	private static int mapX;
	private static int mapZ;
	private static Terrain terrain;
	private static TerrainData terrainData;
	private static Vector3 terrainPos;
	private static string surfaceName = string.Empty ;


	// Update is called once per frame
	void Update () 
	{
	
	
	}
	
	
	public static void GetTerrainTextureIndex(Terrain Terra, Vector3 Pos , out int TexIndex , out string TextureName ,out float outHeight )
	{
		TexIndex = -1 ;
		TextureName = string.Empty ; 
		outHeight = 0 ;

		
		if (Terra == null){return ;}
		
		
		terrain = Terra ;
		terrainData = terrain.terrainData ;
		terrainPos = terrain.transform.position;
		
		if(terrain)
		{
			// Turns world x and z into alphamap cells: for a terrain at x 0 with width 100 and a
			// 512-wide alphamap, x 50 maps to cell 256. Positions off the terrain log an error and
			// leave the -1 defaults.
			mapX = (int)(((Pos.x - terrainPos.x) / terrainData.size.x) * terrainData.alphamapWidth);
			mapZ = (int)(((Pos.z - terrainPos.z) / terrainData.size.z) * terrainData.alphamapHeight);
			
			if (mapX >= terrainData.alphamapWidth || mapX < 0 || mapZ >= terrainData.alphamapHeight || mapZ < 0 ){
				Debug.LogError("Terrain領域外座標") ;
				return ;
			}
		}
		
	
		outHeight = terrain.SampleHeight (Pos) ;
		
		surfaceIndex = GetMainTexture(mapX,mapZ);
		surfaceName = terrainData.splatPrototypes [surfaceIndex].texture.name ;

		TexIndex = surfaceIndex ;
		TextureName = surfaceName ;

	}

	/// <summary>
	/// Reads a single 1x1 alphamap sample and returns the layer with the highest weight. On a tie
	/// the lower index wins, and if every weight is 0 it returns 0.
	/// </summary>
	private static int GetMainTexture(int X ,int Z)
	{
		float[,,] splatmapArray = terrainData.GetAlphamaps(X,Z,1,1);
		float[] splatArray = new float[splatmapArray.GetUpperBound(2)+1];
		for (int i = 0; i < splatArray.Length; i++) 
		{
			splatArray[i] = splatmapArray[0, 0, i];
		}
		float[] mix = splatArray;
		float maxMix = 0;
		int maxIndex = 0;
		for(int i = 0; i < mix.Length; ++i){
			if(mix[i] > maxMix){
				maxIndex = i;
				maxMix = mix[i];
			}
		}
		return maxIndex;
	}
}
