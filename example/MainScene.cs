// Stands in for the Unity scene "Main": builds in code the objects, components and inspector values that the
// scene file holds. Art is blank placeholder (sprites, materials and sound clips made here).
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Object = UnityEngine.Object;

public static class MainScene
{
	// Root objects stay inactive while Build sets their fields, then wake in this order (as the scene loads).
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Register()
	{
		Host.RegisterScene("Main", Build);
	}

	public static void Build()
	{
		roots.Clear();
		// Prefabs: active templates under an inactive holder, so that they never run but their clones do.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);

		// the ball
		GameObject ball = Spr("Player", null, typeof(TrailRenderer), typeof(CircleCollider2D), typeof(Player));
		ball.tag = "Player";
		Player player = ball.GetComponent<Player>();
		player.playerCollider = ball.GetComponent<CircleCollider2D>();
		player.playerCollider.isTrigger = true;
		player.playerOutline = Spr("PlayerOutline", ball);
		player.HandsAndFeet = Off(Spr("HandsAndFeet", ball));
		player.spikes = Off(Spr("Spikes", ball));
		player.spikesOutline = Spr("SpikesOutline", player.spikes);
		player.outlineSpinner = Off(Spr("OutlineSpinner", ball, typeof(outlineRotate)));

		Spr("CirclePath", null, typeof(CirclePath));
		GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(CameraLogic), typeof(CameraMotionBlur));
		cam.tag = "MainCamera";
		cam.GetComponent<CameraMotionBlur>().enabled = false;
		Area("GravityBoundingCircle", typeof(GravityEffect), 12f);
		Area("BlackHoleBoundingCircle", typeof(BlackHoleEffect), 25f);
		foreach (string name in new[] { "BlackHoleParticles", "MagnetParticles", "MegaJumpParticles" })
			Obj(name, null, typeof(ParticleSystem));
		SetAll(Obj("AudioGameObject", null, typeof(AudioSource), typeof(AudioManager)).GetComponent<AudioManager>(),
			name => AudioClip.Create(name, 44100, 1, 44100, false));

		// world-space effects
		GameObject multiplier = Obj("MultiplierLine", null, typeof(LineRenderer), typeof(MultiplierLine));
		MultiplierLine line = multiplier.GetComponent<MultiplierLine>();
		line.line = multiplier.GetComponent<LineRenderer>();
		line.player = player;
		line.solidLine = Mat("SolidLine");
		line.dottedLine = Mat("DottedLine");
		PatternLogic pattern = Obj("Pattern", null, typeof(MeshRenderer), typeof(PatternLogic)).GetComponent<PatternLogic>();
		pattern.patterns = new[] { Mat("Pattern1"), Mat("Pattern2"), Mat("Pattern3") };
		pattern.MainMenuPattern = Mat("MainMenuPattern");
		pattern.player = player;
		Spr("MenuBall", null, typeof(Rigidbody2D), typeof(TrailRenderer), typeof(BackgroundPlayerBall));
		Obj("BlackLine", null, typeof(LineRenderer), typeof(BlackLineLogic));
		Spr("Coin", null, typeof(CircleCollider2D), typeof(Coin)).GetComponent<CircleCollider2D>().isTrigger = true;
		Spr("ComboSquare", null, typeof(BoxCollider2D), typeof(ComboSquare)).GetComponent<BoxCollider2D>().isTrigger = true;

		// the game's managers
		GameObject main = Obj("Main", null, typeof(PoolManager), typeof(SpriteManager), typeof(GameManager), typeof(ObstacleManager),
			typeof(PickupManager), typeof(TutorialManager), typeof(DailyChallengeLevel), typeof(BackgroundColorManager),
			typeof(AdManager), typeof(AnalyticsManager), typeof(AchievementManager));
		SetAll(main.GetComponent<SpriteManager>(), Art);
		main.GetComponent<AdManager>().player = player;

		PoolManager pools = main.GetComponent<PoolManager>();
		pools.obstacleTemplate = Spr("Obstacle", prefabs, typeof(Rigidbody2D), typeof(Obstacle),
			typeof(CircleObstacle), typeof(RectObstacle), typeof(TriangleObstacle), typeof(TubeObstacle));
		pools.obstacleTemplate.GetComponent<Rigidbody2D>().gravityScale = 0;
		pools.pickupTemplate = Obj("Pickup", prefabs, typeof(CircleCollider2D), typeof(Pickup));
		pools.pickupTemplate.GetComponent<CircleCollider2D>().isTrigger = true;
		pools.pickupTemplate.GetComponent<CircleCollider2D>().radius = 0.75f;
		Spr("PickupSprite", pools.pickupTemplate);
		pools.spriteExplosionTemplate = Spr("SpriteExplosion", prefabs, typeof(ExplosionSprite));
		pools.obstacleExplosionTemplate = Obj("ObstacleExplosion", prefabs, typeof(ParticleSystem), typeof(AutoDisableParticleSystem));
		pools.extraPointCircleTemplate = Spr("ExtraPointCircle", prefabs);
		pools.lightTemplate = Spr("LightExplosion", prefabs, typeof(LightExplosion));
		pools.spikeTemplate = Spr("Spike", prefabs, typeof(CircleCollider2D), typeof(Spike));
		pools.spikeTemplate.GetComponent<CircleCollider2D>().isTrigger = true;
		pools.lineTemplate = Obj("Line", prefabs, typeof(LineRenderer), typeof(LineObject));

		BackgroundColorManager colors = main.GetComponent<BackgroundColorManager>();
		colors.BackgroundColors = new[] {
			new Color(0.16f, 0.5f, 0.73f), new Color(0.56f, 0.27f, 0.68f), new Color(0.9f, 0.3f, 0.24f), new Color(0.1f, 0.6f, 0.45f) };
		colors.TournamentBackgroundColors = new[] {
			new Color(0.2f, 0.24f, 0.4f), new Color(0.4f, 0.2f, 0.36f), new Color(0.2f, 0.36f, 0.3f), new Color(0.44f, 0.3f, 0.2f) };
		colors.LightGradientColors = colors.TournamentLightGradientColors = new[] {
			new Color(0.36f, 0.7f, 0.93f), new Color(0.76f, 0.47f, 0.88f), new Color(1f, 0.5f, 0.44f), new Color(0.3f, 0.8f, 0.65f) };
		colors.MainMenuColor = new Color(0.12f, 0.12f, 0.2f);
		colors.backgroundLightGradientObject = Spr("BackgroundLight", null);
		colors.light = colors.backgroundLightGradientObject.GetComponent<SpriteRenderer>();
		colors.light.sharedMaterial = Mat("LightGradient");
		colors.BokehPrefab = Spr("Bokeh", prefabs, typeof(Bokeh));
		for (int i = 0; i < 8; i++) Object.Instantiate(colors.BokehPrefab);

		DailyChallengeLevel daily = main.GetComponent<DailyChallengeLevel>();
		daily.triangleSpawnerPrefab = Obj("TriangleSpawner", prefabs, typeof(TriangleShooter));
		daily.ScoreboardEntryPrefab = Obj("ScoreboardEntry", prefabs, typeof(RectTransform), typeof(TextMeshProUGUI));
		Add<TextMeshProUGUI>("Score", daily.ScoreboardEntryPrefab);
		Spr("Background", daily.ScoreboardEntryPrefab);
		daily.lineToPlayer = Obj("LineToPlayer", null, typeof(LineRenderer));
		daily.worldSpaceLeaderboard = Off(Obj("WorldSpaceLeaderboard", null));
		daily.EntryList = Obj("EntryList", daily.worldSpaceLeaderboard);
		daily.worldSpaceTouramentNumber = Off(Obj("WorldSpaceTournamentNumber", null));
		daily.TournamentID = Add<TextMeshProUGUI>("TournamentID", daily.worldSpaceTouramentNumber);
		daily.worldSpaceStar1 = Spr("Star1", daily.worldSpaceTouramentNumber).GetComponent<SpriteRenderer>();
		daily.worldSpaceStar2 = Spr("Star2", daily.worldSpaceTouramentNumber).GetComponent<SpriteRenderer>();
		daily.worldSpaceStar3 = Spr("Star3", daily.worldSpaceTouramentNumber).GetComponent<SpriteRenderer>();

		// the UI
		GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(MyCanvasLogic));
		Obj("EventSystem", null, typeof(EventSystem));
		colors.GameOverPanelBG = Add<Image>("GameOverPanel", canvas);
		daily.tapToStart = Add<TextMeshProUGUI>("TapToStart", canvas);
		daily.TestRandomButton = Off(Btn("TestRandomButton", canvas, null));
		daily.StopTest = Off(Btn("StopTest", canvas, null));
		daily.seedTest = Off(Btn("SeedTest", canvas, null));
		foreach (string name in new[] { "DoubleJumpText", "FurthestDistance" }) Add<TextMeshProUGUI>(name, canvas);
		Obj("PhaseText", canvas, typeof(TextMeshProUGUI), typeof(PhaseTextLogic));
		Obj("NewHighScore", canvas, typeof(TextMeshProUGUI), typeof(NewHighScore));
		Obj("FarthestLeap", canvas, typeof(TextMeshProUGUI), typeof(NewHighScore)).GetComponent<NewHighScore>().usedForLeap = true;
		Obj("BlackHolePoints", canvas, typeof(TextMeshProUGUI), typeof(BlackHolePointsLogic));
		Obj("ComboScore", canvas, typeof(TextMeshProUGUI), typeof(ComboScore));
		GameObject vignette = Obj("Vignette", canvas, typeof(Image), typeof(vignetteAlphaLogic));
		vignette.GetComponent<vignetteAlphaLogic>().image = vignette.GetComponent<Image>();

		GameObject settingsMenu = Obj("SettingsMenu", canvas, typeof(SettingsMenuLogic));
		SettingsMenuLogic settings = settingsMenu.GetComponent<SettingsMenuLogic>();
		GameObject panel = settings.panelDialog = Obj("Panel", settingsMenu);
		settings.VersionText = Add<TextMeshProUGUI>("VersionText", panel);
		settings.NotAuthDialog = Off(Obj("NotAuthDialog", panel));
		settings.leaderboardButton = Btn("LeaderboardButton", panel, null).GetComponent<Button>();
		settings.leaderboardImage = settings.leaderboardButton.GetComponent<Image>();
		settings.achievementButton = Btn("AchievementButton", panel, null).GetComponent<Button>();
		settings.achievementImage = settings.achievementButton.GetComponent<Image>();
		settings.loadingIcons = Off(Obj("LoadingIcons", panel, typeof(roateAnimation)));
		settings.Login = Btn("Login", panel, settings.OnLogin);
		settings.LoginOut = Btn("LoginOut", panel, settings.OnLoginOut);
		foreach ((string name, UnityAction click) in new (string, UnityAction)[] {
			("SoundIcon", settings.OnSoundPressed), ("MusicIcon", settings.OnMusicPressed), ("RestoreButton", settings.OnRestorePurchasesPressed),
			("NoAdsButton", settings.OnNoAdsPressed), ("CDKeyButton", settings.OnCDKey), ("RateButton", settings.OnRatePressed),
			("FacebookButton", settings.OnFacebookPressed), ("TwitterButton", settings.OnTwitterPressed),
			("WebsiteButton", settings.OnWebsitePressed), ("MoreGamesButton", settings.OnZalmevelPressed), ("ExitButton", settings.OnExitPressed) })
			Btn(name, panel, click);

		GameObject mainMenu = Obj("MainMenu", canvas);
		Btn("DailyButton", mainMenu, main.GetComponent<GameManager>().OnDailyButtonPressed, typeof(AnimatedRotationButton));
		Btn("SettingsButton", mainMenu, settings.OnSettingsButtonPressed, typeof(AnimatedRotationButton));
		Obj("TapToPlay", mainMenu, typeof(TextMeshProUGUI), typeof(AnimatedScaleButton));

		GameObject pauseMenu = Obj("PauseMenu", canvas, typeof(PauseMenuLogic));
		PauseMenuLogic pause = pauseMenu.GetComponent<PauseMenuLogic>();
		pause.player = player;
		pause.settingsButton = Btn("PauseSettingsButton", pauseMenu, settings.OnSettingsButtonPressed);
		Btn("ContinueButton", pauseMenu, pause.OnContinue);
		Btn("QuitButton", pauseMenu, pause.OnQuit);
		daily.pauseIcon = Btn("PauseButton", canvas, pause.OnPausedButtonPressed, typeof(PauseButtonLogic));

		GameObject optInMenu = Obj("OptInMenu", canvas, typeof(CanvasGroup), typeof(OptInMenu));
		OptInMenu optIn = optInMenu.GetComponent<OptInMenu>();
		optIn.player = player;
		optIn.adManager = main.GetComponent<AdManager>();
		optIn.optInText = Add<TextMeshProUGUI>("OptInText", optInMenu);
		optIn.playVideoButton = Btn("PlayVideoButton", optInMenu, optIn.VideoPlayButtonPressed, typeof(AnimatedScaleButton));
		optIn.playVideoIcon = Add<Image>("PlayVideoIcon", optIn.playVideoButton);
		optIn.noThanksButton = Btn("NoThanksButton", optInMenu, optIn.KillMeButtonPressed, typeof(AnimatedScaleButton));
		optIn.ReviveOneObj = Btn("ReviveOneButton", optInMenu, optIn.ContinueReviveOne);
		optIn.ContinueRevive = Add<Text>("ContinueRevive", optIn.ReviveOneObj);
		optIn.ReviveAllObj = Btn("ReviveAllButton", optInMenu, optIn.ContinueReviveAll);
		optIn.ContinueAllRevive = Add<Text>("ContinueAllRevive", optIn.ReviveAllObj);

		GameObject convertMenu = Obj("ConvertMenu", canvas, typeof(ConvertMenu));
		ConvertMenu convert = convertMenu.GetComponent<ConvertMenu>();
		convert.mInputField = Add<InputField>("InputField", convertMenu);
		Btn("ConvertContinueButton", convertMenu, convert.ContinuePressed);
		Btn("ConvertCloseButton", convertMenu, convert.CloseContinue);

		// the phone plugin's receiver, kept over scene loads (DontDestroyOnLoad): made with the first scene only
		if (!UnityHelper.Instance) Obj("UnityHelper", null, typeof(UnityHelper), typeof(Preloader));

		foreach (GameObject go in roots) go.SetActive(true);
	}

	// A new object with the given components: a child of parent, or a root that stays asleep until Build ends.
	// Children of UI objects get a RectTransform, as in Unity.
	static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent) {
			go.transform.SetParent(parent.transform, false);
			if (parent.transform is RectTransform) go.AddComponent<RectTransform>();
		}
		else {
			go.SetActive(false);
			roots.Add(go);
		}
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}

	// An object showing a placeholder sprite.
	static GameObject Spr(string name, GameObject parent, params Type[] components)
	{
		GameObject go = Obj(name, parent, typeof(SpriteRenderer));
		go.GetComponent<SpriteRenderer>().sprite = Art(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A button wired to its handler (none for the buttons that no code answers).
	static GameObject Btn(string name, GameObject parent, UnityAction click, params Type[] components)
	{
		GameObject go = Obj(name, parent, typeof(Image), typeof(Button));
		if (click != null) go.GetComponent<Button>().onClick.AddListener(click);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// A trigger area that a powerup switches on, with its effect.
	static void Area(string name, Type effect, float radius)
	{
		GameObject go = Obj(name, null, typeof(CircleCollider2D), effect);
		CircleCollider2D area = go.GetComponent<CircleCollider2D>();
		area.isTrigger = true;
		area.radius = radius;
		area.enabled = false;
		((Behaviour)go.GetComponent(effect)).enabled = false;
	}

	// Sets every public field of type T, each with an asset named after the field.
	static void SetAll<T>(Component target, Func<string, T> asset)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(T)) f.SetValue(target, asset(f.Name));
	}

	// A blank 100 x 100 pixel sprite: one unit across, centred.
	static Sprite Art(string name)
	{
		Sprite sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	static Material Mat(string name)
	{
		return new Material(Shader.Find("Sprites/Default")) { name = name };
	}
}
