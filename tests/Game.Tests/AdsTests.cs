using UnityEngine;
using Xunit;
using static DeathTests;

public class AdsTests : GameScene
{
	static int Calls(string method) { return AndroidJavaObject.calls.FindAll(c => c.EndsWith("Android_" + method + "()")).Count; }

	[Fact]
	public void BannerOnEverySecondContinue()
	{
		Load();
		StartClassic();
		for (int i = 1; i <= 4; i++) {
			Click("PauseButton");
			Click("ContinueButton");
			Assert.Equal(i / 2, Calls("BannerAD"));
			Host.Frames(30);
		}
	}

	[Fact]
	public void UnityHelperAsksForVideoEveryFiveSecondsUntilReady()
	{
		AdManager.isMediaPrepared = false;
		Load();
		AndroidJavaObject.calls.Clear();
		Host.Frames(293);
		Assert.Equal(0, Calls("GetVideoAD"));
		Host.Frames(10);
		Assert.Equal(1, Calls("GetVideoAD"));
		GameObject.Find("UnityHelper").SendMessage("Unity_GetVideoADCallBack", "2");
		Host.Frames(260);
		Assert.Equal(1, Calls("GetVideoAD"));
		AdManager.isMediaPrepared = false;
	}
}
