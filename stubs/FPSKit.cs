// Stand-ins for the FPS kit the game is built on, which is not to be had here: the members the
// game's scripts call, and the player's health that turns the enemies' damage into its death.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	/// <summary>Raised once when the player dies; LManage clears it and opens the fail panel.</summary>
	public static bool PD;
	public float health = 100f;

	public void ApplyDamage (float damage) {
		if (health <= 0f) {
			return;
		}
		health -= damage;
		if (health <= 0f) {
			health = 0f;
			PD = true;
		}
	}
}

public class WeaponBehavior : MonoBehaviour {
	public bool haveWeapon;
	/// <summary>Set by a shot that hits an enemy's head or body; LManage pays for it and clears it.</summary>
	public static bool HeadShot, BodyShot;
}

public class CharacterDamage : MonoBehaviour {
	/// <summary>Enemies the level holds; set by LManage at level start.</summary>
	public static int deathcount;
	/// <summary>Set when a shot kills an enemy, LC when the level is complete.</summary>
	public static bool killed, LC;
}
