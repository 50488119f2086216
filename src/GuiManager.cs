using UnityEngine;

/// <summary>
/// The main menu's state that a level scene reads: the level picked and the count LManage keeps as
/// t_wolf.
/// </summary>
public class GuiManager : MonoBehaviour {
	public static int levelnum;
	public static int count;
}
