/*
 * LoadArray unpacks BytesFile into 32-bit integers, four bytes each in machine byte order, and
 * drops any trailing leftover bytes.
 */
using System;
using UnityEngine;

public class SFCBytesToIntArray : MonoBehaviour
{
	public TextAsset BytesFile;
	public int[] _Array;

	void Start()
	{

	}

	void Update()
	{

	}

	public void LoadArray()
	{
		Array.Resize(ref _Array,BytesFile.bytes.Length/4);
		for (int i = 0; i < _Array.Length; i++)
		{
			_Array[i] = BitConverter.ToInt32(BytesFile.bytes, i*4);
		}
	}
}
