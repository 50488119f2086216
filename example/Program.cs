// Plays one level as the engine would: builds the objects a level scene holds, sets the scripts'
// fields as the scene does, and runs frames of 1/60 s until the fail or complete panel shows or a
// minute of game time passes. Usage: dotnet run --project example -- LEVEL
using System;
using UnityEngine;

/// <summary>A level scene built in code: 16 levels, each but 0 with a wolf and an enemy.</summary>
public class LevelScene {
	public LManage manage;
	public FPSPlayer player;
	/// <summary>
	/// Nine weapons, all parented to the "Armoury" object built at the end of the constructor.
	/// </summary>
	public WeaponBehavior[] weapons = new WeaponBehavior [9];
	/// <summary>
	/// Indexed by level number, with slot 0 left null because level 0 gets no wolf or enemy; the
	/// same holds for enemies.
	/// </summary>
	public WolfAttack[] wolves = new WolfAttack [16];
	public NavMesh[] enemies = new NavMesh [16];

	public LevelScene () {
		GameObject playerObject = new GameObject ("Player");
		player = playerObject.AddComponent<FPSPlayer> ();
		manage = new GameObject ("LManage").AddComponent<LManage> ();
		manage.Player = playerObject;
		// Levels has 16 entries but enemynum only 15, because the count for level n sits at
		// enemynum [n - 1].
		manage.Levels = new GameObject [16];
		manage.enemynum = new int [15];
		for (int n = 0; n < 16; n++) {
			GameObject level = manage.Levels [n] = Hidden ("Level " + n);
			// Levels lie 100 units apart along x, each turned n * 10 degrees about y: level 3 sits
			// at (300, 0, 0) facing 30 degrees.
			level.transform.position = new Vector3 (n * 100f, 0f, 0f);
			level.transform.rotation = Quaternion.Euler (0f, n * 10f, 0f);
			if (n > 0) {
				// Level 3 gets enemynum [2] = 5, the value the tests expect in
				// CharacterDamage.deathcount once level 3 starts.
				manage.enemynum [n - 1] = n + 2;
				// The offset is added in world space, so level 3's wolf stands at (300, 0, 15), 15
				// units from a player placed on the level's origin.
				wolves [n] = Place ("Wolf", level.transform, new Vector3 (0f, 0f, 15f)).AddComponent<WolfAttack> ();
				wolves [n].player = player.transform;
				// The wolf's enemy field points at its own transform.
				wolves [n].enemy = wolves [n].transform;
				wolves [n].playerDamage = player;
				// The wolf starts 15 units away, inside this 20; a test lowers it to 10 to keep
				// the wolf idle.
				wolves [n].activationDist = 20;
				wolves [n].attackDist = 2;
				Animated (wolves [n], out wolves [n].idleAnim, out wolves [n].runAnim, out wolves [n].attackAnim);
				// The enemy stands 30 units the other way, at z - 30 from the level origin.
				GameObject enemy = Place ("Enemy", level.transform, new Vector3 (0f, 0f, -30f));
				// The tests read the destination the enemy asked for from this agent on the same
				// object.
				enemy.AddComponent<NavMeshAgent> ();
				enemies [n] = enemy.AddComponent<NavMesh> ();
				enemies [n].obj1 = playerObject;
				enemies [n].target1 = player.transform;
				enemies [n].playerDamage = player;
				// Animated also adds the Rigidbody whose constraints the tests check once an
				// attacker bites.
				Animated (enemies [n], out enemies [n].idleAnim, out enemies [n].runAnim, out enemies [n].attackAnim);
			}
		}
		manage.panels = new GameObject [6];
		for (int i = 0; i < 6; i++) {
			manage.panels [i] = Hidden ("Panel " + i);
			// Only panels 0 and 4 show at start, the same pair Resume brings back; Main stops when
			// panel 2 or 3 appears.
			manage.panels [i].SetActive (i == 0 || i == 4);
		}
		manage.Headshot = Hidden ("Headshot");
		manage.BodyShot = Hidden ("BodyShot");
		GameObject armoury = new GameObject ("Armoury");
		armoury.tag = "Armoury";
		for (int i = 0; i < 9; i++) {
			weapons [i] = Place ("Weapon " + i, armoury.transform, new Vector3 ()).AddComponent<WeaponBehavior> ();
			// Even slots 0, 2, 4, 6 and 8 start owned; weapon prefs below two leave these flags as
			// they are.
			weapons [i].haveWeapon = i % 2 == 0;
		}
	}

	/// <summary>
	/// A hidden level also hides its wolf and enemy, since activeInHierarchy follows the parent, so
	/// their scripts neither start nor update until the level is activated.
	/// </summary>
	static GameObject Hidden (string name) {
		GameObject g = new GameObject (name);
		g.SetActive (false);
		return g;
	}

	/// <summary>
	/// Sets a world position from the parent's position plus the offset; the parent's rotation is
	/// not applied.
	/// </summary>
	static GameObject Place (string name, Transform parent, Vector3 offset) {
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent);
		g.transform.position = parent.position + offset;
		return g;
	}

	/// <summary>
	/// The three clips differ only by name; the scripts and Main match them against
	/// Animation.IsPlaying by that name.
	/// </summary>
	static void Animated (Component c, out AnimationClip idle, out AnimationClip run, out AnimationClip attack) {
		c.gameObject.AddComponent<Animation> ();
		c.gameObject.AddComponent<Rigidbody> ();
		idle = new AnimationClip { name = "idle" };
		run = new AnimationClip { name = "run" };
		attack = new AnimationClip { name = "attack" };
	}
}

public static class Program {
	public static void Main (string[] args) {
		// Needs one integer argument and is set before the first frame, in which the level scripts
		// start and read it.
		GuiManager.levelnum = int.Parse (args [0]);
		LevelScene scene = new LevelScene ();
		// This first frame starts every active script, so the line below prints the spawn after
		// the level start moved the player, e.g. (300.0, 0.0, 0.0) and 5 for level 3.
		Engine.Frame (1f / 60f);
		Console.WriteLine ("Level " + GuiManager.levelnum + ": player at " + scene.player.transform.position + ", deathcount " + CharacterDamage.deathcount);
		// Only the chosen level's wolf is active; for level 0, or a number with no level, this is
		// null and no clips are reported.
		WolfAttack wolf = Array.Find (scene.wolves, w => w != null && w.gameObject.activeInHierarchy);
		string clip = null;
		float nextHealth = 90f;
		// The game-time cap ends a run in which neither panel appears, after 3600 frames while
		// time runs at scale 1.
		while (!scene.manage.panels [2].activeSelf && !scene.manage.panels [3].activeSelf && Time.time < 60f) {
			Engine.Frame (1f / 60f);
			// The Animation here remembers one name, so at most one of the three clips matches.
			AnimationClip playing = wolf == null ? null : Array.Find (new[] { wolf.idleAnim, wolf.runAnim, wolf.attackAnim }, c => wolf.GetComponent<Animation> ().IsPlaying (c.name));
			if (playing != null && playing.name != clip) {
				clip = playing.name;
				Console.WriteLine ("At " + Time.time.ToString ("F2") + " s the wolf plays " + clip + ", " + Vector3.Distance (wolf.transform.position, scene.player.transform.position).ToString ("F1") + " from the player");
			}
			// Health is reported whenever it falls to the next multiple of ten: at 89.9 the
			// threshold becomes ceil(8.99) * 10 - 10 = 80, and at 80 it becomes 70.
			if (scene.player.health <= nextHealth) {
				Console.WriteLine ("At " + Time.time.ToString ("F2") + " s the player's health is " + scene.player.health.ToString ("F1"));
				nextHealth = (float)Math.Ceiling (scene.player.health / 10f) * 10f - 10f;
			}
		}
		// Prints the index of each panel showing, e.g. " 2" after a death.
		Console.Write ("Panels shown at the end:");
		for (int i = 0; i < 6; i++) {
			if (scene.manage.panels [i].activeSelf) Console.Write (" " + i);
		}
		Console.WriteLine ();
	}
}
