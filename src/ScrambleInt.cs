/*
 * Keeps an int stored with a random offset added, so the raw field differs from the value, and Get
 * subtracts the offset back.
 */
using System;
using UnityEngine;

public class ScrambleInt
{
	private int m_Val;
	private int m_Rand;
	
	public ScrambleInt()
	{
		m_Val  = 0;
		m_Rand = 0;
	}

	/// <summary>
	/// This constructor and every operator store the value with a zero offset, so results stay
	/// unscrambled until Set is called.
	/// </summary>
	public ScrambleInt(int Val)
	{
		m_Val  = Val;
		m_Rand = 0;
	}
	
	public int Get()
	{
		return m_Val - m_Rand;
	}
	
	public void Set(int Val)
	{
		// For example, Set(100) with offset 37 stores 137, and Get returns 100.
		m_Rand = UnityEngine.Random.Range(0,256);
		m_Val  = Val + m_Rand;
	}
	
	
	// intへのキャストをするとGetが呼ばれる
	public static implicit operator int(ScrambleInt a)
	{
		return a.Get();
	}
	
	public static ScrambleInt operator +(ScrambleInt a, ScrambleInt b)
	{
		ScrambleInt ret = new ScrambleInt(a.Get() + b.Get());
		return ret;
	}
	public static ScrambleInt operator +(ScrambleInt a, int b)
	{
		ScrambleInt ret = new ScrambleInt(a.Get() + b);
		return ret;
	}
	
	public static ScrambleInt operator ++(ScrambleInt a)
	{
		ScrambleInt ret = new ScrambleInt(a.Get()+1);
		return ret;
	}
	public static ScrambleInt operator --(ScrambleInt a)
	{
		ScrambleInt ret = new ScrambleInt(a.Get()-1);
		return ret;
	}
}
