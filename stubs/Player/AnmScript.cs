// The host's part: writes animation scripts in the game's own format, the one ObjAnm runs (the
// level and animation data that the first commit does not hold). Word 0 ends a script; words 1-15
// point at the tables of m_AnmTblNum 1-15; a table holds the byte offsets of the scripts for
// animation -1 (its word before) and 0-255; jumps go to word indices; a string is a pair of word
// indices followed by its words, four ASCII bytes each. Animations that a script leaves unset wait
// a frame and end, as the blank script does.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AnmScript
{
	const int Tables = 16;
	const int Entries = 256;
	const int Blank = Tables;

	readonly List<int> m_Buf = new List<int>();
	readonly Dictionary<string, int> m_Labels = new Dictionary<string, int>();
	readonly List<KeyValuePair<int, string>> m_Fixups = new List<KeyValuePair<int, string>>();
	readonly int[] m_TablePos = new int[Tables];
	int m_Table;

	public AnmScript()
	{
		m_Buf.Add(0);
		for (int i = 1; i < Tables; i++)
		{
			m_Buf.Add(0);
		}
		// The blank script: wait a frame, end.
		m_Buf.AddRange(new[] { 0x0f, 1, 0 });
		Table(1);
	}

	/// <summary>The index of the next word.</summary>
	public int Pos
	{
		get { return m_Buf.Count; }
	}

	/// <summary>Makes table Num (m_AnmTblNum) the one that Anm fills.</summary>
	public AnmScript Table(int Num)
	{
		if (m_TablePos[Num] == 0)
		{
			m_Buf.Add(0);
			m_TablePos[Num] = Pos;
			for (int i = 0; i < Entries; i++)
			{
				m_Buf.Add(Blank * 4);
			}
		}
		m_Table = Num;
		return this;
	}

	/// <summary>Animation Num of the current table starts here (-1 is the generator's game over).</summary>
	public AnmScript Anm(int Num)
	{
		m_Buf[m_TablePos[m_Table] + Num] = Pos * 4;
		return this;
	}

	public AnmScript Label(string Name)
	{
		m_Labels[Name] = Pos;
		return this;
	}

	/// <summary>Raw words.</summary>
	public AnmScript Cmd(params int[] Words)
	{
		m_Buf.AddRange(Words);
		return this;
	}

	/// <summary>The index of a label, filled in when the script is built.</summary>
	public AnmScript To(string Name)
	{
		m_Fixups.Add(new KeyValuePair<int, string>(Pos, Name));
		m_Buf.Add(0);
		return this;
	}

	public static int F(float Val)
	{
		return BitConverter.ToInt32(BitConverter.GetBytes(Val), 0);
	}

	public AnmScript End()
	{
		return Cmd(0);
	}

	public AnmScript Wait(int Frames)
	{
		return Cmd(0x0f, Frames);
	}

	public AnmScript Jump(string Label)
	{
		return Cmd(0x01).To(Label);
	}

	/// <summary>Runs the part from the label to here Count times.</summary>
	public AnmScript Loop(int Count, string Label)
	{
		return Cmd(0x02, Count).To(Label);
	}

	/// <summary>Object control (0x11): 0 Step0Set, 2 Step1Set, 4 Release, 5 signal.</summary>
	public AnmScript Obj(int Com, int Val = 0)
	{
		return Cmd(0x11, Com, Val);
	}

	/// <summary>Effect parameters (0x100): 0-2 speed, 3-5 acceleration, 6-11 position.</summary>
	public AnmScript Effect(int Com, float Val)
	{
		return Cmd(0x100, Com, F(Val));
	}

	/// <summary>Scene control (0x200): the sub-command and its data.</summary>
	public AnmScript Scene(int Sub, params int[] Data)
	{
		Cmd(0x200, Sub, Pos + 3 + Math.Max(1, Data.Length));
		return Data.Length == 0 ? Cmd(0) : Cmd(Data);
	}

	/// <summary>Loads a scene (0x201).</summary>
	public AnmScript LoadScene(string Name)
	{
		int at = Pos;
		Cmd(0x201, 0, 0);
		return String(at, 1, at + 2, Name);
	}

	/// <summary>Attribute control (0x300): 0 reset, 1 set, 2 wait until set, 3 wait until clear.</summary>
	public AnmScript Atb(int Com, wgObjCharacter.AtbBit Bit)
	{
		return Cmd(0x300, Com, (int)Bit);
	}

	/// <summary>Status (0x302): 0 HP, 1 dying, 2-3 target from start, 6-8 target, 12 m_Yobi.w.</summary>
	public AnmScript Status(int Com, float Val)
	{
		return Cmd(0x302, Com, F(Val));
	}

	/// <summary>Enemy control by rank (0x304): 0 adds HP, 1 sets the x speed; the same value at every rank.</summary>
	public AnmScript Enemy(int Com, float Val)
	{
		Cmd(0x304, Com, 0, 0);
		for (int i = 0; i < 8; i++)
		{
			Cmd(F(Val));
		}
		return this;
	}

	/// <summary>Facing (0x305): 1 the centre, 2 the nearest player, 3 the start.</summary>
	public AnmScript Muki(int Com)
	{
		return Cmd(0x305, Com);
	}

	/// <summary>A test of the character (0x310) that jumps to the label when it holds.</summary>
	public AnmScript If(int Com, int Data, string Label)
	{
		return Cmd(0x310, Com, Data).To(Label);
	}

	/// <summary>Waits a frame at a time until the character's HP is gone (0x310 20), for those whose code plays no death.</summary>
	public AnmScript UntilDead(string Label)
	{
		return this.Label(Label).Wait(1).If(20, 0, Label + "_dead").Jump(Label).Label(Label + "_dead");
	}

	/// <summary>Rects (0x320): 0 bounding box, 1 defence, 2 attack, 3 shot cancel; centre and half size.</summary>
	public AnmScript Rect(int Com, int X, int Y, int W, int H)
	{
		return Cmd(0x320, Com, X, Y, W, H);
	}

	/// <summary>An enemy shot (0x400): the prefab at the offset (y down), with its mode and spare values.</summary>
	public AnmScript Shot(string Prefab, int Mode, int X, int Y, int Z = 0, int YobiX = 0, int YobiY = 0, int YobiZ = 0, int YobiW = 0, int ID = 0, bool Attach = false)
	{
		int at = Pos;
		Cmd(0x400, Mode, ID, X, Y, Z, YobiX, YobiY, YobiZ, YobiW, 0, 0, Attach ? 1 : 0);
		return String(at, 11, at + 10, Prefab);
	}

	/// <summary>
	/// An aimed enemy shot (0x401) of a wgObjEnShotNormal prefab: Cmd 0 a random player, 1 the
	/// nearest player (TobuX beside), 3-5 the ground; Mode is its speed.
	/// </summary>
	public AnmScript AimShot(string Prefab, int Cmd, int Mode, int X, int Y, int TobuX = 0, int TobuY = 0)
	{
		int at = Pos;
		this.Cmd(0x401, 0, 0, X, Y, 0, TobuX, TobuY, Cmd, Mode, 0, 0);
		return String(at, 11, at + 10, Prefab);
	}

	/// <summary>An old-style effect (0x402) of movement Alg (46-56) playing animation Anm, at the offset (y down).</summary>
	public AnmScript EffOld(int Alg, int Anm, int X, int Y, int YB1 = 0, int YB2 = 0, int YB3 = 0)
	{
		return Cmd(0x402, Alg, 0, X, Y, 0, 0, Pos + 12, Anm, YB1, YB2, YB3);
	}

	/// <summary>
	/// Spawns an enemy (0x800): Mode 0 at world X/Y, 2 relative to this object; with its item,
	/// score and spare values, an ID, and attached to the object of ID Attach.
	/// </summary>
	public AnmScript Spawn(string Prefab, int Mode, int X, int Y, int Z = 0, ItemType Item = ItemType.Nop, wgObjEnemy.ScoreType Score = wgObjEnemy.ScoreType.NoScore,
		float YobiX = 0, float YobiY = 0, float YobiZ = 0, float YobiW = 0, int ID = 0, int Attach = 0)
	{
		int at = Pos;
		Cmd(0x800, Mode, 0, ID, Attach, X, Y, Z, (int)Item, (int)Score, 0, F(YobiX), F(YobiY), F(YobiZ), F(YobiW));
		return String(at, 2, at + 10, Prefab);
	}

	/// <summary>Control of the last spawned character (0x803): 6/7 position, 8/9 steps, 0xa waits while Step0 is Val, 0xd AnmSet, 0xe waits for its animation.</summary>
	public AnmScript Gen(int Com, int Val)
	{
		return Cmd(0x803, Com, Val);
	}

	/// <summary>Makes the object of the ID the one that Gen controls (0x805).</summary>
	public AnmScript Select(int ID)
	{
		return Cmd(0x805, 0, ID);
	}

	/// <summary>Jumps when at least (Com 0) or at most (Com 1) Count objects hold the ID (0x806).</summary>
	public AnmScript IfCount(int Com, int ID, int Count, string Label)
	{
		Cmd(0x806, Com);
		To(Label);
		return Cmd(ID, Count);
	}

	/// <summary>
	/// Appends the string after the command that starts at At: word At+Ref points at its pair and
	/// word At+Next at the word after it, where the script goes on.
	/// </summary>
	AnmScript String(int At, int Next, int Ref, string Text)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(Text);
		int words = (bytes.Length + 3) / 4;
		Array.Resize(ref bytes, words * 4);
		int pair = Pos;
		m_Buf[Ref] = pair;
		Cmd(pair + 2, pair + 2 + words);
		for (int i = 0; i < words; i++)
		{
			m_Buf.Add(BitConverter.ToInt32(bytes, i * 4));
		}
		m_Buf[At + Next] = Pos;
		return this;
	}

	public AnmIntArray Build()
	{
		foreach (KeyValuePair<int, string> fix in m_Fixups)
		{
			m_Buf[fix.Key] = m_Labels[fix.Value];
		}
		// Tables that the script leaves out lead to table 1.
		for (int i = 1; i < Tables; i++)
		{
			m_Buf[i] = (m_TablePos[i] != 0 ? m_TablePos[i] : m_TablePos[1]) * 4;
		}
		AnmIntArray data = ScriptableObject.CreateInstance<AnmIntArray>();
		data.m_IntBuf = m_Buf.ToArray();
		return data;
	}
}
