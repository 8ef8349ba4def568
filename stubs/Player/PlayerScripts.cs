// The host's part: the animation scripts of the players and of what they throw, drop and collect
// (Bullet's drone, the lasso, the bombers, Dolis's shot, the items), in the game's own script
// format: the speeds that the code takes from them, the Anm3 flags and the ends that it waits for
// (plainest working form; every other animation stays blank).
using System.Collections.Generic;
using UnityEngine;

public static class PlayerScripts
{
	// Rise speeds a frame, against the player prefab's fall of 1 a frame: a jump and a roll.
	const float Jump = 8;
	const float Roll = 3;

	/// <summary>
	/// A player: walking (3) sets the walk speed (Bullet's ride on his drone leaves its own);
	/// the roll (5), the jumps (9, 13) and the double jumps (17, 21) rise; the lasso (26), the
	/// bomb (28) and the dynamite's throw (71) go off on Anm3, but Bullet's bomber comes from his
	/// drone. Dolis fires her volley on Anm3 (48-50), starts her roll on Anm3 (78) and strikes with
	/// an attack rect at the end of her jump attack (82).
	/// </summary>
	public static AnmIntArray Player(GameMain.ChrIndex chr)
	{
		AnmScript s = new AnmScript();
		s.Anm(3).Effect(0, 1).Wait(1).End();
		s.Anm(5).Effect(1, Roll).Wait(1).End();
		foreach (int anm in new[] { 9, 13, 17, 21 })
		{
			s.Anm(anm).Effect(1, Jump).Wait(1).End();
		}
		s.Anm(26).Wait(8).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(8).End();
		s.Anm(28).Wait(8);
		if (chr != GameMain.ChrIndex.Bullet)
		{
			s.Atb(1, wgObjCharacter.AtbBit.Anm3);
		}
		s.Wait(24).End();
		// The dynamite's throw (71) lets go on Anm3.
		s.Anm(71).Wait(8).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(16).End();
		if (chr == GameMain.ChrIndex.Dolis)
		{
			for (int anm = 48; anm <= 50; anm++)
			{
				s.Anm(anm).Wait(4).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(8).End();
			}
			s.Anm(78).Wait(6).Atb(1, wgObjCharacter.AtbBit.Anm3).End();
			s.Anm(79).Wait(16).End();
			s.Anm(82).Rect(2, 0, 16, 24, 16).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(8).End();
		}
		return s.Build();
	}

	/// <summary>
	/// Bullet's drone: the lasso's way out (51), sweep (52) and way back (53) over the frames that
	/// its code counts (12, 14, 12); its bomb (55) drops the bombs, then the bomber, on Anm3, and
	/// ends its bomb's shield (the Shot attribute that GoBomb sets).
	/// </summary>
	public static AnmIntArray Drone()
	{
		AnmScript s = new AnmScript();
		s.Anm(51).Wait(12).End();
		s.Anm(52).Wait(14).End();
		s.Anm(53).Wait(12).End();
		s.Anm(55).Wait(8).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(16).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(24)
			.Atb(0, wgObjCharacter.AtbBit.Shot).End();
		return s.Build();
	}

	/// <summary>The scripts and rects of the shot and item templates that the players spawn and collect.</summary>
	public static void Prefabs(List<GameObject> prefabs)
	{
		// The lasso flies to the cursor (1).
		AnmScript s = new AnmScript();
		s.Anm(1).Wait(12).End();
		StagePrefabs.Find<wgObjPlShotLasso>(prefabs, "ObjPlShotLasso").m_AnmData = s.Build();

		// The bomber rises or lands (1) and blasts (3); Dolis's (table 4) falls under its own weight.
		s = new AnmScript();
		s.Anm(1).Wait(16).End();
		s.Anm(3).Wait(60).End();
		s.Table(4).Anm(1).Effect(4, -0.5f).Wait(16).End();
		s.Anm(3).Wait(60).End();
		StagePrefabs.Find<wgObjPlShotBomber>(prefabs, "ObjPlShotBomber").m_AnmData = s.Build();

		// Dolis's shot: its flight time (the y acceleration, 0), its flight (1-4) and blast (5).
		s = new AnmScript();
		s.Anm(0).Effect(4, 16).Wait(1).End();
		for (int anm = 1; anm <= 4; anm++)
		{
			s.Anm(anm).Wait(16).End();
		}
		s.Anm(5).Wait(16).End();
		StagePrefabs.Find<wgObjPlShotDoris>(prefabs, "ObjPlShotDoris").m_AnmData = s.Build();

		// An item's animation (its type; as it pops up and when taken) keeps shots and bombs off it,
		// its code lets shots at it once risen; a bonus shows its score (20-23), then goes.
		s = new AnmScript();
		for (int anm = (int)ItemType.Nop; anm < (int)ItemType.Score500; anm++)
		{
			s.Anm(anm).Atb(1, wgObjCharacter.AtbBit.Shot | wgObjCharacter.AtbBit.Bomb).Wait(1).End();
		}
		for (int anm = (int)ItemType.Score500; anm <= (int)ItemType.Score5000; anm++)
		{
			s.Anm(anm).Wait(32).Obj(4).End();
		}
		Item(StagePrefabs.Find<wgObjItem>(prefabs, "ObjItem"), s, 16);
		// A bill shows its score (8), then goes.
		s = new AnmScript();
		s.Anm(8).Wait(32).Obj(4).End();
		Item(StagePrefabs.Find<wgObjItemBill>(prefabs, "ObjItemBill"), s, 8);
		Item(StagePrefabs.Find<wgObjItemCollBag>(prefabs, "ObjItemCollBag"), new AnmScript(), 16);
	}

	/// <summary>Items are collected by shooting them: their script and a defence rect of the half size.</summary>
	static void Item(wgObjEnemy item, AnmScript s, int half)
	{
		item.m_AnmData = s.Build();
		item.m_DefRectArray = new Rect[] { new Rect(0, 0, half, half) };
	}
}
