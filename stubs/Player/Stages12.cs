// The host's part: the enemies of stages 1 and 2, which have no classes of their own: plain
// wgObjEnemy gunmen and a boss, and wgObjItemCarrier, driven by their scripts; and what the
// generator spawns in each part (plainest working form; no level design).
using System.Collections.Generic;
using UnityEngine;

public static class Stages12
{
	// Where the gunmen stand: on the far ground, up to the height of the cursor's start.
	const int Y = -40;

	public static void Prefabs(GameObject holder, List<GameObject> prefabs)
	{
		// A gunman walks in from the edge to the middle of the map, stops there a while, fires at
		// the nearest player, walks on and is released once off the map.
		AnmScript s = new AnmScript();
		s.Anm(4).Muki(1).Enemy(1, 0.75f).Label("in").Wait(1).If(6, -16, "stop").Jump("in")
			.Label("stop").Enemy(1, 0).Wait(90).AimShot("ObjEnShotNormal", 1, 2, 0, -24).Wait(30).Enemy(1, 0.75f)
			.Label("walk").Wait(1).Cmd(0x310, 18).To("out").To("walk")
			.Label("out").Obj(4).End();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnemy>(holder, prefabs, "ObjEnGunman", s.Build(), 3, new Rect(0, 20, 10, 20));

		// The boss: the Boss attribute from its first animation; it stands and fires pairs of shots.
		s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Boss).Wait(1).End();
		s.Anm(4).Label("fire").Wait(40).AimShot("ObjEnShotNormal", 0, 3, -16, -40).AimShot("ObjEnShotNormal", 1, 3, 16, -40, 24).Jump("fire");
		StagePrefabs.Dead(s, 60);
		StagePrefabs.Enemy<wgObjEnemy>(holder, prefabs, "ObjEnBoss", s.Build(), 60, new Rect(0, 24, 24, 32));

		// The carrier flies its loop by its own code; its item drops when it is shot.
		s = new AnmScript();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjItemCarrier>(holder, prefabs, "ObjItemCarrier", s.Build(), 2, new Rect(0, 0, 12, 10));
	}

	public static StageCourse.Area[] Areas(string scene)
	{
		if (scene.EndsWith("_Boss"))
		{
			return new StageCourse.Area[] { new StageCourse.Area(true, s => {
				s.Spawn("ObjEnBoss", 0, 0, -30, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score5000).Scene(0x0a, 1);
				Gunmen(s, 240, new ItemType[0]);
			}) };
		}
		return new StageCourse.Area[] { new StageCourse.Area(false, s => {
			s.Spawn("ObjItemCarrier", 0, 100, 40, 0, ItemType.Bonus1000, wgObjEnemy.ScoreType.Score500);
			Gunmen(s, 90, s_Items[scene.EndsWith("_1") ? 0 : 1]);
		}) };
	}

	// What the first gunmen of the timed parts (N_1, N_2) carry, so that every item drops in
	// stages 1 and 2; a bonus is at times turned into another
	// item by the enemies' item cycle.
	static readonly ItemType[][] s_Items =
	{
		new[] { ItemType.PowSGun, ItemType.Bomb, ItemType.Bonus500, ItemType.CollBag, ItemType.PowLGun, ItemType.Bonus5000 },
		new[] { ItemType.PowMGun, ItemType.PowGGun, ItemType.Bonus1500, ItemType.Money, ItemType.PowHatena, ItemType.ConvPow, ItemType.Bonus1000 },
	};

	/// <summary>A gunman from each side in turn, one every so many frames: first those with the items, then on with a few bonuses.</summary>
	static void Gunmen(AnmScript s, int frames, ItemType[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			s.Spawn("ObjEnGunman", 0, i % 2 == 0 ? 160 : -160, Y, 0, items[i], wgObjEnemy.ScoreType.Score200).Wait(frames);
		}
		s.Label("gunmen")
			.Spawn("ObjEnGunman", 0, 160, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score200).Wait(frames)
			.Spawn("ObjEnGunman", 0, -160, Y, 0, ItemType.Bonus500, wgObjEnemy.ScoreType.Score200).Wait(frames)
			.Jump("gunmen");
	}
}
