using UnityEngine;
using Xunit;
using static DeathTests;

public class SavesTests : GameScene
{
	[Fact]
	public void EditedSavesAreRefused()
	{
		EncryptedPlayerPrefs.SetInt("score", 40);
		PlayerPrefs.SetString("score", "999");
		PlayerPrefs.SetString("RemoveAD", "1");
		Load();
		StartClassic();
		Click("PauseButton");
		Assert.True(Called("Android_PopAD"));
		Click("ContinueButton");
		player.increaseScore(1);
		player.setPlayerDead(true);
		Host.Frames(3);
		Assert.Equal(player.getScore(), EncryptedPlayerPrefs.GetInt("score", 0));
	}
}
