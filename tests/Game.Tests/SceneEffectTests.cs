using System.Linq;
using UnityEngine;
using Xunit;

public class SceneEffectTests : GameScene
{
	[Fact]
	public void MenuAndRunDriveBackgroundCameraButtonsLineAndParticles()
	{
		Load();
		Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		BackgroundColorManager colors = Main.GetComponent<BackgroundColorManager>();
		Transform daily = GameObject.Find("DailyButton").transform, tap = GameObject.Find("TapToPlay").transform;
		Vector3 tapScale = tap.localScale;
		Quaternion dailyRot = daily.localRotation;
		Host.Frames(10);
		Assert.Equal(colors.MainMenuColor, cam.backgroundColor);
		Assert.Equal(16f, cam.orthographicSize);
		Assert.NotEqual(dailyRot, daily.localRotation);
		Assert.NotEqual(tapScale, tap.localScale);

		StartClassic();
		Host.Frame();
		cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		Assert.Equal(colors.BackgroundColors[0], cam.backgroundColor);
		Assert.False(GameObject.Find("MenuBall"));
		LineRenderer line = GameObject.Find("MultiplierLine").GetComponent<LineRenderer>();
		Assert.False(line.enabled);
		ClassicRunTests.Isolate();
		// the dotted line shows once the ball is past the bottom of the ring
		ClassicRunTests.OrbitTo(190);
		Assert.True(line.enabled);
		// the camera has zoomed in on the ring; it zooms out with the height of the leaps
		float ringZoom = cam.orthographicSize;
		Assert.True(ringZoom < 15);
		ClassicRunTests.Smash(25);
		Assert.Equal(2, player.phase);
		Host.Frames(10);
		Assert.True(cam.orthographicSize > ringZoom + 0.5f);
		GameObject burst = PoolManager.obstacleExplosionPool.ObjectList.First(o => o.activeSelf);
		for (int i = 0; i < 130 && burst.activeSelf; i++) Host.Frame();
		Assert.False(burst.activeSelf);
		Assert.Equal(colors.BackgroundColors[1], cam.backgroundColor);
	}

	[Fact]
	public void BallTouchingComboSquareOrCoinPicksItUp()
	{
		Load();
		Transform square = GameObject.Find("ComboSquare").transform;
		// away from the ball, which it sits on at the top of the ring
		square.position = Vector3.one * 50;
		Host.Frames(60);
		Assert.True(square.localScale.x < 0.9f);
		square.position = player.transform.position;
		Host.Frame();
		Assert.True(square.localScale.x > 0.95f);

		int coins = 0;
		EventManager.Instance.AddListener<GameEventType.CollectedCoin>(e => coins++);
		GameObject.Find("Coin").transform.position = player.transform.position;
		Host.Frame();
		Assert.Equal(1, coins);
	}
}
