/*
 * Holds an array of materials as a ScriptableObject asset.
 */
using UnityEngine;

[System.Serializable]
public class MaterialCollection : ScriptableObject
{
    public Material[] m_MaterialArray;
}
