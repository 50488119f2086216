// Stand-in for the game's ad service, which is not rebuilt here: each call LManage makes writes one
// line naming itself to standard output, shows no ad and grants nothing.
using System;

public class AdsManager {
	public static AdsManager Instance = new AdsManager ();

	public void HideBanner () { Console.WriteLine ("AdsManager.HideBanner"); }
	public void ShowBannerAtTop () { Console.WriteLine ("AdsManager.ShowBannerAtTop"); }
	public void nativeaddLarge () { Console.WriteLine ("AdsManager.nativeaddLarge"); }
	public void Nativealargedestroy () { Console.WriteLine ("AdsManager.Nativealargedestroy"); }
	public void LevelPauseddd () { Console.WriteLine ("AdsManager.LevelPauseddd"); }
	public void LevelFailleddd () { Console.WriteLine ("AdsManager.LevelFailleddd"); }
	public void LevelCompleteee () { Console.WriteLine ("AdsManager.LevelCompleteee"); }
	public void Rewardedvideo1122 () { Console.WriteLine ("AdsManager.Rewardedvideo1122"); }
}
