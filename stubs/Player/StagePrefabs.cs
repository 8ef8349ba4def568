// The host's part: the prefab templates of a stage (players, shots, items, effects, enemy bullets and
// the enemies that code spawns by name), kept active under an inactive holder, with blank art.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StagePrefabs
{
	static SFCGSpriteArray s_Sprites;
	static AnmIntArray s_Anm;

	// Each name that the code spawns (ObjGen, GetPrefab) with the class it stands for.
	static readonly object[] s_Prefabs =
	{
		"ObjEffBGB", typeof(wgObjEffBGB), "ObjEffFlash", typeof(wgObjEffFlash), "ObjEffNew", typeof(wgObjEffNew),
		"ObjEffOld", typeof(wgObjEffOld), "ObjEffTileLight", typeof(wgObjEffTileLight), "ObjEffYakyou", typeof(wgObjEffYakyou),
		"ObjEffect1", typeof(wgObjEffect), "ObjScoreChip", typeof(wgObjScoreChip),
		"ObjItem", typeof(wgObjItem), "ObjItemBill", typeof(wgObjItemBill), "ObjItemCollBag", typeof(wgObjItemCollBag),
		"ObjEnShotNormal", typeof(wgObjEnShotNormal), "ObjEnDynamite", typeof(wgObjEnDynamite),
		"ObjEnST3BossShot", typeof(wgObjEnSt3BossShot), "ObjEnST3CShot", typeof(wgObjEnSt3CShot),
		"ObjEnST3DBossShot", typeof(wgObjEnSt3DShot), "ObjEnST5E", typeof(wgObjEnSt5DE), "ObjEnST62A", typeof(wgObjEnSt6_2A),
		"ObjEnST62CSub", typeof(wgObjEnSt6_2CSub), "ObjEnST6_2AShot", typeof(wgObjEnSt6_2AShot), "ObjEnST7A", typeof(wgObjEnSt7A),
		"ObjPlShotNormal", typeof(wgObjPlShotNormal), "ObjPlShotSGun", typeof(wgObjPlShotSGun),
		"ObjPlShotSGunSub", typeof(wgObjPlShotSGunSub), "ObjPlShotMGun", typeof(wgObjPlShotMGun),
		"ObjPlShotGGun", typeof(wgObjPlShotGGun), "ObjPlShotPGun", typeof(wgObjPlShotPGun), "ObjPlShotVGun", typeof(wgObjPlShotVGun),
		"ObjPlShotLasso", typeof(wgObjPlShotLasso), "ObjPlShotBomber", typeof(wgObjPlShotBomber),
		"ObjPlShotBomberSub", typeof(wgObjPlShotBomberSub), "ObjPlShotDynamite", typeof(wgObjPlShotDynamite),
		"ObjPlShotDoris", typeof(wgObjPlShotDoris), "ObjPlShotDroneBomb", typeof(wgObjPlShotDroneBomb),
	};

	/// <summary>The templates under an inactive holder: the player prefabs in GameMain, the rest in its PrefabCollect.</summary>
	public static void Make(GameMain main)
	{
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		main.m_PlayerPrefabClint = Player(holder, GameMain.ChrIndex.Clint, typeof(wgObjPlayer));
		main.m_PlayerPrefabAnnie = Player(holder, GameMain.ChrIndex.Annie, typeof(wgObjPlayer));
		main.m_PlayerPrefabDolis = Player(holder, GameMain.ChrIndex.Dolis, typeof(wgObjPlayerDoris));
		main.m_PlayerPrefabBullet = Player(holder, GameMain.ChrIndex.Bullet, typeof(wgObjPlayerBullet));
		List<GameObject> prefabs = new List<GameObject>();
		for (int i = 0; i < s_Prefabs.Length; i += 2)
		{
			wgObjBase obj = Template((Type)s_Prefabs[i + 1], (string)s_Prefabs[i], holder);
			prefabs.Add(obj.gameObject);
			wgObjPlShotLasso lasso = obj as wgObjPlShotLasso;
			if (lasso)
			{
				lasso.m_Disk = SceneKit.Child<MeshRenderer>(lasso, "Disk");
			}
		}
		EnemyShot(Find<wgObjEnShotNormal>(prefabs, "ObjEnShotNormal"));
		PlayerScripts.Prefabs(prefabs);
		Stages12.Prefabs(holder, prefabs);
		Stages34.Prefabs(holder, prefabs);
		Stages56.Prefabs(holder, prefabs);
		Stages78.Prefabs(holder, prefabs);
		main.m_PrefabCollect = ScriptableObject.CreateInstance<PrefabCollect>();
		main.m_PrefabCollect.m_PrefabArray = prefabs.ToArray();
	}

	/// <summary>
	/// An enemy's template: its class, script, HP and defence rects (centre and half size), with
	/// blank art, for the stage scripts to spawn by name.
	/// </summary>
	public static T Enemy<T>(GameObject holder, List<GameObject> prefabs, string name, AnmIntArray anm, float hp, params Rect[] def) where T : wgObjEnemy
	{
		T enemy = (T)Template(typeof(T), name, holder);
		enemy.m_AnmData = anm;
		enemy.m_HP = hp;
		enemy.m_DefRectArray = def;
		prefabs.Add(enemy.gameObject);
		return enemy;
	}

	/// <summary>What a death sets: no shot, lasso, bomb or clear hits it again.</summary>
	public const wgObjCharacter.AtbBit Gone = wgObjCharacter.AtbBit.Shot | wgObjCharacter.AtbBit.Lasso | wgObjCharacter.AtbBit.Bomb
		| wgObjCharacter.AtbBit.Clear | wgObjCharacter.AtbBit.Dead;

	/// <summary>
	/// The death every enemy script shares (animation 3): Gone, a burst (the old effects' movement
	/// 50), a wait, the end, after which the enemy's dead step releases it; with release, the script
	/// releases the enemy itself (for those whose dead step only plays the animation).
	/// </summary>
	public static AnmScript Dead(AnmScript s, int frames, bool release = false)
	{
		s.Anm(3).Atb(1, Gone).EffOld(50, 72, 0, -16).Wait(frames);
		return (release ? s.Obj(4) : s).End();
	}

	/// <summary>The template of the name in the list, as the class.</summary>
	public static T Find<T>(List<GameObject> prefabs, string name) where T : wgObjBase
	{
		return prefabs.Find(prefab => prefab.name == name).GetComponent<T>();
	}

	/// <summary>A part of an enemy's template: a child at the offset, with its own script.</summary>
	public static T Part<T>(wgObjEnemy parent, string name, float x, float y, AnmScript s) where T : wgObjEnemy
	{
		T part = (T)Template(typeof(T), name, parent.gameObject);
		part.transform.localPosition = new Vector3(x, y, 0);
		part.m_AnmData = s.Build();
		return part;
	}

	/// <summary>
	/// The plain enemy bullet: a player shot can cancel it (its defence rect); on landing its
	/// animation 5 raises the attack rect, a little below the point that 0x401 aims at, 40 above
	/// the player's feet.
	/// </summary>
	static void EnemyShot(wgObjEnShotNormal shot)
	{
		shot.m_DefRectArray = new Rect[] { new Rect(0, 0, 6, 6) };
		AnmScript s = new AnmScript();
		s.Anm(5).Rect(2, 0, -24, 10, 12).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(8).End();
		shot.m_AnmData = s.Build();
	}

	/// <summary>
	/// A player prefab: the linking root (wgObjPlayerBase) over the player, its cursor, gatling and
	/// laser (and Bullet's drone), with their scripts (PlayerScripts). The fall comes from the
	/// prefab, as no animation sets it.
	/// </summary>
	static GameObject Player(GameObject holder, GameMain.ChrIndex chr, Type type)
	{
		GameObject root = new GameObject("Player" + chr);
		root.transform.SetParent(holder.transform, false);
		wgObjPlayer player = (wgObjPlayer)Template(type, "Player", root);
		player.m_ChrIndex = chr;
		player.m_AnmData = PlayerScripts.Player(chr);
		player.m_Spd = new Vector3(1, 0, 0);
		player.m_Acc = new Vector3(0, -1, 0);
		player.m_LookOutMeshRendere = SceneKit.Child<MeshRenderer>(player, "LookOut");
		// The body that enemies and their shots hit, from the feet up.
		player.m_DefRectArray = new Rect[] { new Rect(0, 16, 8, 16) };
		root.AddComponent<wgObjPlayerBase>().m_Player = player;

		wgObjCursor cursor = (wgObjCursor)Template(typeof(wgObjCursor), "Cursor", root);
		cursor.m_Player = player;
		cursor.m_CursorIndex = SceneKit.Child<SFCGSpriteRenderer>(cursor, "CursorIndex");
		cursor.m_BulletRangeCursor = SceneKit.Child<SFCGSpriteRenderer>(cursor, "BulletRange");
		cursor.m_DorisSubCnt = SceneKit.Child<Transform>(cursor, "DorisSub").gameObject;
		// Dolis aims with up to seven sub cursors.
		cursor.m_DorisSub = SceneKit.Children<SFCGSpriteRenderer>(cursor.m_DorisSubCnt.transform, "DorisSub", 7);
		player.m_ObjCurosr = cursor;

		player.m_ObjGatling = (wgObjGatling)Template(typeof(wgObjGatling), "Gatling", root);
		player.m_ObjGatling.m_Player = player;
		player.m_ObjGatling.m_PauseMask &= ~wgObjSys.PAUSE_MASK.Gatling;
		player.m_LGun = (wgObjPlShotLGun)Template(typeof(wgObjPlShotLGun), "LGun", root);
		player.m_LGun.m_Player = player;
		player.m_LGun.m_Particle = (wgObjParticle)Template(typeof(wgObjParticle), "Particle", player.m_LGun.gameObject);
		player.m_LGun.m_Particle.gameObject.AddComponent<ParticleSystem>();

		wgObjPlayerBullet bullet = player as wgObjPlayerBullet;
		if (bullet)
		{
			bullet.m_Drone = (wgObjPlDrone)Template(typeof(wgObjPlDrone), "Drone", root);
			bullet.m_Drone.m_Player = player;
			bullet.m_Drone.m_Cursor = cursor;
			bullet.m_Drone.m_AnmData = PlayerScripts.Drone();
		}
		return root;
	}

	/// <summary>
	/// A template object of the class: an SFCGSpriteRenderer where it draws a sprite (else a plain
	/// renderer), the role that wgObjSys steps it in, a blank animation and no hit rects.
	/// </summary>
	public static wgObjBase Template(Type type, string name, GameObject parent)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent.transform, false);
		bool sprite = typeof(wgObjEffect).IsAssignableFrom(type);
		SFCGSpriteRenderer renderer = sprite ? Blank(obj.AddComponent<SFCGSpriteRenderer>()) : null;
		if (!sprite)
		{
			obj.AddComponent<MeshRenderer>();
		}
		wgObjBase wg = (wgObjBase)obj.AddComponent(type);
		wg.m_ObjStage = typeof(wgObjPlayer).IsAssignableFrom(type) ? wgObjSys.OBJ_STAGE.Player
			: typeof(wgObjPlShot).IsAssignableFrom(type) ? wgObjSys.OBJ_STAGE.PlayerShot
			: typeof(wgObjEnShot).IsAssignableFrom(type) ? wgObjSys.OBJ_STAGE.EnemyShot
			: typeof(wgObjEnemy).IsAssignableFrom(type) ? wgObjSys.OBJ_STAGE.Enemy
			: wgObjSys.OBJ_STAGE.Effect;
		Blank(wg);
		wgObjEffect effect = wg as wgObjEffect;
		if (effect)
		{
			effect.m_SpriteRenderer = renderer;
		}
		wgObjCharacter chara = wg as wgObjCharacter;
		if (chara)
		{
			chara.m_DefRectArray = new Rect[0];
		}
		return wg;
	}

	/// <summary>
	/// Gives the object the blank animation script: every animation of every table waits a frame,
	/// then ends. The wait keeps a state machine from cycling for ever within one step on
	/// animations that end as soon as they are set.
	/// </summary>
	public static void Blank(wgObjBase obj)
	{
		if (!s_Anm)
		{
			s_Anm = new AnmScript().Build();
		}
		obj.m_AnmData = s_Anm;
		obj.m_AnmTblNum = 1;
	}

	static SFCGSpriteRenderer Blank(SFCGSpriteRenderer renderer)
	{
		if (!s_Sprites)
		{
			s_Sprites = ScriptableObject.CreateInstance<SFCGSpriteArray>();
			s_Sprites.mSprites = new SFCGSprite[0];
		}
		renderer.m_SpriteArray = s_Sprites;
		return renderer;
	}
}
