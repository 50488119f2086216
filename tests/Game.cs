using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game afresh and plays the example's level scene through the frame loop.</summary>
public static class Game {
	public static StringWriter output;

	public static LevelScene Build (int level, params (string key, int value)[] prefs) {
		Engine.Reset ();
		LManage.totalscore = LManage.totalgold = 0;
		LManage.lvlcom = false;
		WeaponBehavior.HeadShot = WeaponBehavior.BodyShot = false;
		CharacterDamage.killed = CharacterDamage.LC = false;
		FPSPlayer.PD = false;
		foreach (var pref in prefs) PlayerPrefs.SetInt (pref.key, pref.value);
		GuiManager.levelnum = level;
		Console.SetOut (output = new StringWriter ());
		return new LevelScene ();
	}

	/// <summary>Builds the level and runs its first frame, in which every script starts.</summary>
	public static LevelScene Play (int level, params (string key, int value)[] prefs) {
		LevelScene scene = Build (level, prefs);
		Run (1);
		return scene;
	}

	/// <summary>Runs frames of 1/60 s.</summary>
	public static void Run (int frames) {
		for (int i = 0; i < frames; i++) Engine.Frame (1f / 60f);
	}

	public static bool[] Shown (LManage manage) {
		return Array.ConvertAll (manage.panels, p => p.activeSelf);
	}
}
