using UnityEngine;

public class nnGroundTypes 
{
	/// <summary>
	/// The values stored in nnTerrainManager.TypeOfGround, where -1 means no type.
	/// </summary>
	public enum GroundTypes
	{
		Grass = 0, //芝
		Stone = 1, //石
		Sand = 2, //砂
		Mud = 3, //泥
		Water = 4, //水
	}
}
