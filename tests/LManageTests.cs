/*
 * Checks the level manager against the example's scene. The tests cover which level it shows and
 * where it puts the player, the scores paid for the shot flags, the fail and complete panels that
 * open 2 seconds late, pause and resume, scene changes, and the ad calls read back from the
 * console output Game captures. Each test builds a level through Game, sets static flags, prefs or
 * manager fields, runs frames or calls a manager method, then reads panels, Time, PlayerPrefs and
 * LManage's statics.
 */
using System;
using UnityEngine;
using Xunit;

public class LManageTests {
	[Fact]
	public void LevelStartActivatesTheLevelAndPutsThePlayerOnItsSpawn () {
		LevelScene scene = Game.Build (3);
		// Set after Build and before the first frame, which is expected to copy it into
		// LManage.t_wolf.
		GuiManager.count = 7;
		scene.manage.isreward = true;
		Game.Run (1);
		// Level 0 is expected to be shown alongside the chosen level 3, and every other level to
		// stay hidden.
		for (int n = 0; n < 16; n++) Assert.Equal (n == 0 || n == 3, scene.manage.Levels [n].activeSelf);
		// The player should take level 3's origin (300, 0, 0) and its 30-degree yaw.
		Assert.Equal (scene.manage.Levels [3].transform.position, scene.player.transform.position);
		Assert.Equal (scene.manage.Levels [3].transform.rotation, scene.player.transform.rotation);
		Assert.Equal (scene.manage.enemynum [2], CharacterDamage.deathcount);
		Assert.Same (scene.manage, LManage.ins);
		Assert.Equal (7, LManage.t_wolf);
		Assert.False (scene.manage.isreward);
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal ("AdsManager.HideBanner\nAdsManager.Nativealargedestroy\n", Game.output.ToString ());
	}

	[Fact]
	public void LevelOutOfRangeActivatesNothingAndMovesNoOne () {
		// Build does not reset deathcount, so the 42 survives only if starting a nonexistent level
		// leaves it alone.
		CharacterDamage.deathcount = 42;
		// 16 is one past the last level index.
		LevelScene scene = Game.Play (16);
		Assert.DoesNotContain (scene.manage.Levels, level => level.activeSelf);
		Assert.Equal (new Vector3 (), scene.player.transform.position);
		Assert.Equal (42, CharacterDamage.deathcount);
	}

	[Fact]
	public void RemoveadsMakesNoAdCall () {
		// With Removeads at 1, none of the seven calls below may write an ad line.
		LevelScene scene = Game.Play (3, ("Removeads", 1));
		scene.manage.Pause ();
		scene.manage.Resume ();
		scene.manage.levelfail ();
		scene.manage.levelcom ();
		scene.manage.Restart ();
		scene.manage.NextLevel ();
		scene.manage.Home ();
		Assert.Equal ("", Game.output.ToString ());
	}

	[Theory]
	[InlineData (2, false, true)]
	[InlineData (3, true, false)]
	[InlineData (4, true, true)]
	public void SoundPrefPausesOrUnpausesTheListener (int sound, bool before, bool after) {
		Game.Build (3, ("sound", sound));
		AudioListener.pause = before;
		Game.Run (1);
		Assert.Equal (after, AudioListener.pause);
	}

	[Fact]
	public void BoughtWeaponsLeaveOnlyTheHighestOwned () {
		// From the scene's owned slots 0, 2, 4, 6 and 8, these prefs are expected to leave only 0,
		// 3 and 8 owned.
		LevelScene scene = Game.Play (3, ("SMG", 4), ("Sniper", 5));
		bool[] owned = Array.ConvertAll (scene.weapons, w => w.haveWeapon);
		Assert.Equal (new[] { true, false, false, true, false, false, false, false, true }, owned);
	}

	[Fact]
	public void WeaponPrefsBelowTwoKeepTheScenesFlags () {
		LevelScene scene = Game.Play (3, ("SMG", 1), ("Sniper", 1));
		Assert.All (scene.weapons, w => Assert.Equal (Array.IndexOf (scene.weapons, w) % 2 == 0, w.haveWeapon));
	}

	[Fact]
	public void HeadshotPaysAndItsPopupHides2point3SecondsLater () {
		LevelScene scene = Game.Play (3);
		// The flag is raised after the first frame, so the next frame's Update pays for it.
		WeaponBehavior.HeadShot = true;
		Game.Run (1);
		Assert.True (scene.manage.Headshot.activeSelf);
		Assert.Equal ((500, 1), (LManage.totalscore, LManage.totalgold));
		Assert.Equal ((500, 1), (PlayerPrefs.GetInt ("TotalScore"), PlayerPrefs.GetInt ("TotalGold")));
		// The hit is seen at 2/60 s and hidden at 2.3 s later, about 2.33 s; 137/60 = 2.28 s is
		// still too early, while 147/60 = 2.45 s is past it.
		Game.Run (135);
		Assert.True (scene.manage.Headshot.activeSelf);
		Game.Run (10);
		Assert.False (scene.manage.Headshot.activeSelf);
	}

	[Fact]
	public void HeadshotPopupStaysWhenANewHeadshotIsFlaggedBeforeItsHide () {
		LevelScene scene = Game.Play (3);
		WeaponBehavior.HeadShot = true;
		Game.Run (1);
		WeaponBehavior.HeadShot = true;
		// Called directly while a new headshot is still flagged, the hide should leave the popup
		// up.
		scene.manage.HeadshotClose ();
		Assert.True (scene.manage.Headshot.activeSelf);
	}

	[Fact]
	public void BodyShotKillPaysAndItsPopupHidesASecondLater () {
		LevelScene scene = Game.Play (3);
		// A body shot pays only together with killed, which the payment clears.
		WeaponBehavior.BodyShot = CharacterDamage.killed = true;
		Game.Run (1);
		Assert.True (scene.manage.BodyShot.activeSelf);
		Assert.False (CharacterDamage.killed);
		Assert.Equal ((250, 0), (LManage.totalscore, LManage.totalgold));
		Assert.Equal ((250, 0), (PlayerPrefs.GetInt ("TotalScore"), PlayerPrefs.GetInt ("TotalGold")));
		// Seen at 2/60 s and hidden 1 s later: 57/60 s is too early and 67/60 s is past it.
		Game.Run (55);
		Assert.True (scene.manage.BodyShot.activeSelf);
		Game.Run (10);
		Assert.False (scene.manage.BodyShot.activeSelf);
	}

	[Fact]
	public void BothShotFlagsCountOnceAsAHeadshot () {
		LevelScene scene = Game.Play (3);
		// With both flags set, only the headshot's 500 and 1 are paid and no body popup shows.
		WeaponBehavior.HeadShot = WeaponBehavior.BodyShot = CharacterDamage.killed = true;
		Game.Run (1);
		Assert.Equal ((500, 1), (LManage.totalscore, LManage.totalgold));
		Assert.False (scene.manage.BodyShot.activeSelf);
	}

	[Fact]
	public void BodyShotWithoutKillScoresNothing () {
		LevelScene scene = Game.Play (3);
		WeaponBehavior.BodyShot = true;
		Game.Run (1);
		Assert.Equal (0, LManage.totalscore);
		Assert.False (scene.manage.BodyShot.activeSelf);
	}

	[Fact]
	public void PlayerDeathOpensTheFailPanel2SecondsLater () {
		LevelScene scene = Game.Play (3);
		// ApplyDamage drops health to 0 and raises PD; the next frame, at 2/60 s, sees it, so the
		// panel is due at about 2.03 s, after 118/60 = 1.97 s but before 128/60 = 2.13 s.
		scene.player.ApplyDamage (100f);
		Game.Run (117);
		Assert.False (scene.manage.panels [2].activeSelf);
		Game.Run (10);
		Assert.Equal (new[] { false, false, true, false, false, false }, Game.Shown (scene.manage));
		Assert.Equal (0f, Time.timeScale);
		// The fail panel brings three ad calls, expected in this order.
		Assert.EndsWith ("nativeaddLarge\nAdsManager.ShowBannerAtTop\nAdsManager.LevelFailleddd\n", Game.output.ToString ());
	}

	[Fact]
	public void PauseHoldsTheDelayedFailPanelUntilResume () {
		LevelScene scene = Game.Play (3);
		scene.player.ApplyDamage (100f);
		Game.Run (1);
		// Pause sets the time scale to 0, so game time and the pending fail panel stand still
		// through 600 frames.
		scene.manage.Pause ();
		Game.Run (600);
		Assert.False (scene.manage.panels [2].activeSelf);
		scene.manage.Resume ();
		// After Resume, 122 frames take game time to 124/60 = 2.07 s, past the panel's 2.03 s.
		Game.Run (122);
		Assert.True (scene.manage.panels [2].activeSelf);
	}

	[Fact]
	public void LevelCompleteOpensTheCompletePanel2SecondsLater () {
		LevelScene scene = Game.Play (3);
		// The complete panel follows the same 2-second timing as the fail panel.
		CharacterDamage.LC = true;
		Game.Run (117);
		Assert.False (scene.manage.panels [3].activeSelf);
		Game.Run (10);
		Assert.Equal (new[] { false, false, false, true, false, false }, Game.Shown (scene.manage));
		Assert.True (LManage.lvlcom);
		Assert.Equal (0f, Time.timeScale);
		// levels records the number of the level just completed, here 3.
		Assert.Equal (3, PlayerPrefs.GetInt ("levels"));
		Assert.EndsWith ("AdsManager.LevelCompleteee\n", Game.output.ToString ());
	}

	[Fact]
	public void ReplayingAnEarlierLevelNeverLowersLevels () {
		// Completing level 3 when levels already holds 5 must leave it at 5.
		LevelScene scene = Game.Play (3, ("levels", 5));
		scene.manage.levelcom ();
		Assert.Equal (5, PlayerPrefs.GetInt ("levels"));
	}

	[Fact]
	public void PauseAndResumeStopAndStartGameTimeAndSwapPanels () {
		LevelScene scene = Game.Play (3);
		scene.manage.Pause ();
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (new[] { false, true, false, false, false, false }, Game.Shown (scene.manage));
		Assert.EndsWith ("AdsManager.LevelPauseddd\n", Game.output.ToString ());
		scene.manage.Resume ();
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (new[] { true, false, false, false, true, false }, Game.Shown (scene.manage));
	}

	[Fact]
	public void SceneChangesLoadTheirSceneAndSetTimeRunning () {
		LevelScene scene = Game.Play (3);
		// Restart is expected to request the loaded scene's index, NextLevel the MainMenu scene by
		// name, and Home scene 0; each must restore time scale 1.
		Application.loadedLevel = 4;
		Time.timeScale = 0f;
		scene.manage.Restart ();
		Assert.Equal (4, Application.requestedLevel);
		Assert.Equal (1f, Time.timeScale);
		Time.timeScale = 0f;
		scene.manage.NextLevel ();
		Assert.Equal ("MainMenu", Application.requestedLevel);
		Assert.Equal (1f, Time.timeScale);
		Time.timeScale = 0f;
		LManage.lvlcom = true;
		scene.manage.Home ();
		Assert.Equal (0, Application.requestedLevel);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (LManage.lvlcom);
	}

	[Fact]
	public void RewardedVideoIsAskedFor () {
		LevelScene scene = Game.Play (3, ("Removeads", 1));
		// The rewarded video is asked for even with Removeads set, and isreward is set at once.
		scene.manage.Reward_ ();
		Assert.True (scene.manage.isreward);
		Assert.Equal ("AdsManager.Rewardedvideo1122\n", Game.output.ToString ());
	}

	[Fact]
	public void CloseHidesPanel5AndIntsCloseSetsTimeRunning () {
		LevelScene scene = Game.Play (3);
		// close_ only hides panel 5, and intsClose only restarts time.
		scene.manage.panels [5].SetActive (true);
		scene.manage.close_ ();
		Assert.False (scene.manage.panels [5].activeSelf);
		Time.timeScale = 0f;
		scene.manage.intsClose ();
		Assert.Equal (1f, Time.timeScale);
	}
}
