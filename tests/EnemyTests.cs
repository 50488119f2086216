/*
 * Checks the enemy and wolf scripts on level 3 through the frame loop. Most tests mark the other
 * attacker dead through isDie so that only one can hurt the player. They then move one attacker
 * relative to the player and run frames. Afterwards they read the clip playing, the player's
 * health, and the attacker's position, facing and Rigidbody constraints.
 */
using UnityEngine;
using Xunit;

public class EnemyTests {
	/// <summary>
	/// FreezePosition 14 plus FreezeRotation 112 gives 126, the constraints expected on an attacker
	/// that is biting.
	/// </summary>
	const RigidbodyConstraints Frozen = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;

	[Fact]
	public void NavMeshEnemyHeadsForThePlayerAndAttacksWithin8 () {
		LevelScene scene = Game.Play (3);
		NavMesh enemy = scene.enemies [3];
		// With the wolf silenced, any loss of health comes from the enemy alone.
		scene.wolves [3].isDie = true;
		Assert.Equal (scene.player.transform.position, enemy.GetComponent<NavMeshAgent> ().destination);
		Assert.True (enemy.anim.IsPlaying ("run"));
		Assert.Equal (100f, scene.player.health, 3);
		// The enemy is moved to 8 units from the player, and one frame later one frame of attack
		// is expected to cost exactly 0.1 health.
		enemy.transform.position = scene.player.transform.position + new Vector3 (0f, 0f, 8f);
		Game.Run (1);
		Assert.True (enemy.anim.IsPlaying ("attack"));
		Assert.Equal (99.9f, scene.player.health, 3);
		Assert.Equal (Frozen, enemy.GetComponent<Rigidbody> ().constraints);
	}

	[Fact]
	public void NavMeshEnemyRunsWhenFiredAtAndADeadOneNeverHits () {
		LevelScene scene = Game.Play (3);
		NavMesh enemy = scene.enemies [3];
		scene.wolves [3].isDie = true;
		enemy.transform.position = scene.player.transform.position + new Vector3 (0f, 0f, 1f);
		// The enemy is placed 1 unit away, well within reach, yet while fired at it is expected to
		// run rather than attack.
		enemy.isfire = true;
		Game.Run (1);
		Assert.True (enemy.anim.IsPlaying ("run"));
		enemy.isfire = false;
		enemy.isDie = true;
		Game.Run (1);
		Assert.True (enemy.anim.IsPlaying ("run"));
		Assert.Equal (100f, scene.player.health, 3);
	}

	[Fact]
	public void WolfIdlesBeyondActivationDistance () {
		// Build, not Play, so the first of the 60 frames starts the scripts; the wolf stays 15
		// units away, beyond the lowered distance of 10.
		LevelScene scene = Game.Build (3);
		WolfAttack wolf = scene.wolves [3];
		wolf.activationDist = 10;
		Game.Run (60);
		Assert.True (wolf.GetComponent<Animation> ().IsPlaying ("idle"));
		Assert.Equal (15f, Vector3.Distance (wolf.transform.position, scene.player.transform.position), 3);
	}

	[Fact]
	public void WolfRunsAt2UnitsASecondThenBitesUpright () {
		LevelScene scene = Game.Play (3);
		WolfAttack wolf = scene.wolves [3];
		scene.enemies [3].isDie = true;
		// The player is raised by 1 unit so the y check below shows that the wolf stays on the
		// ground.
		scene.player.transform.position += new Vector3 (0f, 1f, 0f);
		Game.Run (60);
		Assert.True (wolf.GetComponent<Animation> ().IsPlaying ("run"));
		Assert.Equal (300f, wolf.transform.position.x, 1);
		Assert.Equal (0f, wolf.transform.position.y, 3);
		// 61 frames of running, the Play frame plus 60, at 2 units per second give 15 - 2.033 =
		// 12.97.
		Assert.Equal (15f - 2f * 61f / 60f, wolf.transform.position.z, 1);
		// Six more seconds bring the wolf within its attack distance of 2.
		Game.Run (360);
		float health = scene.player.health;
		Game.Run (1);
		Assert.True (wolf.GetComponent<Animation> ().IsPlaying ("attack"));
		Assert.Equal (health - 0.1f, scene.player.health, 3);
		Assert.Equal (Frozen, wolf.GetComponent<Rigidbody> ().constraints);
		Vector3 facing = wolf.transform.eulerAngles;
		// A yaw of 180 means the wolf faces -z toward the player, with no pitch despite the player
		// standing 1 unit higher.
		Assert.Equal ((0f, 180f, 0f), (facing.x, (float)System.Math.Round (facing.y), facing.z));
	}

	[Fact]
	public void DeadWolfNeitherMovesNorBites () {
		LevelScene scene = Game.Play (3);
		WolfAttack wolf = scene.wolves [3];
		scene.enemies [3].isDie = wolf.isDie = true;
		Vector3 position = wolf.transform.position;
		Game.Run (60);
		Assert.Equal (position, wolf.transform.position);
		// Even standing on the player, a dead wolf must not bite.
		wolf.transform.position = scene.player.transform.position;
		Game.Run (1);
		Assert.Equal (100f, scene.player.health, 3);
		Assert.False (wolf.GetComponent<Animation> ().IsPlaying ("attack"));
	}
}
