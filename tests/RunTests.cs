// One test for each job of level 0, the run.
using Reign;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test writes any saved values it needs, loads level 0 and drives it with Play commands,
/// direct touches or moves of bodies; moving the whale to height 0.2 counts as hitting the ground,
/// while 4.05 keeps it clear.
/// </summary>
public class RunTests : GameTest
{
	[Fact]
	public void Spawn_SavedCharacterAndTrousersAppearAndTheDefaultsAreOwned()
	{
		// The spawned copies carry (Clone) after the saved names, which shows which ones were
		// chosen; the defaults Spermy and iTrousers must still be marked owned.
		PlayerPrefs.SetString("CurrentCharacter", "Sir Sermy");
		PlayerPrefs.SetString("CurrentTrousers", "Golden Trousers");
		Load(0);
		Assert.Equal("Sir Sermy(Clone)", Find("Whale").name);
		Assert.Equal("Golden Trousers(Clone)", Find("Player").name);
		Assert.Equal(1, PlayerPrefs.GetInt("Spermy"));
		Assert.Equal(1, PlayerPrefs.GetInt("iTrousers"));
	}

	[Fact]
	public void Walk_EachTapSwapsTheLegsAndTheFirstStepStartsTheRun()
	{
		// With the flag saved, the first step is expected to report Achievement0 at 100.
		PlayerPrefs.SetInt("HasScoreDescInitializedEver", 1);
		Load(0);
		Play("tap");
		// Preset 0, alternating: the left leg takes the front pose, the right leg the rear one.
		Assert.Equal(45f, Child("Player", 3).hingeJoint.spring.targetPosition, 3);
		Assert.Equal(-30f, Child("Player", 0).hingeJoint.spring.targetPosition, 3);
		Assert.Equal(60f, Child("Player", 1).hingeJoint.spring.spring, 3);
		Assert.Equal(20f, Child("Whale", 0).hingeJoint.spring.targetPosition);
		Assert.Equal(SpinMasterDJ.Song.FirmWalking, Song);
		Assert.Equal(100f, ScoreManager.Achievements["Achievement0"]);
		// After a second the title is gone; the second tap swaps the legs, so child 0 moves from
		// -30 to the front pose 45 and the whale's joint from 20 to -50.
		Play("wait 1", "tap");
		Assert.Null(Find("Title"));
		Assert.Equal(45f, Child("Player", 0).hingeJoint.spring.targetPosition, 3);
		Assert.Equal(-50f, Child("Whale", 0).hingeJoint.spring.targetPosition);
	}

	[Fact]
	public void Distance_TextsFollowTheWhaleTheMarkerStandsAtTheBestAndTheCameraFollows()
	{
		// The saved best places the marker at x 7.5 and writes 7.50m.
		PlayerPrefs.SetFloat("BestDistance", 7.5f);
		Load(0);
		Assert.Equal(7.5f, Find("BestDistanceMarker").transform.position.x);
		Assert.Equal("7.50m", Text("BestDistanceText"));
		// 12.35 beats the saved 7.5, so the best text shows it with a star; height 4.05 keeps the
		// whale off the ground.
		Play("move Whale 12.35 4.05", "wait 0.2");
		Assert.Equal("12.35m", Text("DistanceTravelled"));
		Assert.Equal("*12.35m", Text("BestDistanceTravelled"));
		Play("wait 2");
		// The trousers stand 0.2 ahead of the whale; the camera keeps its start offset from x 8.
		Assert.Equal(12.55f - 8f, Find("Main Camera").transform.position.x, 0.01f);
	}

	[Fact]
	public void Death_GroundHitTakesTheHeadOffSavesAndBurnsTrousersThenWhale()
	{
		PlayerPrefs.SetInt("HasScoreDescInitializedEver", 1);
		Load(0);
		// Raising the whale to 4.05 and then dropping it to 0.2 at x 6 is the ground hit: it dies,
		// loses its FixedJoint (the head comes off), and 6 is saved as the best distance and
		// reported to the Best Distance board.
		Play("move Whale 6 4.05", "move Whale 6 0.2");
		SpermWhale whale = Get<SpermWhale>("Whale");
		Assert.True(whale.IsDead);
		Assert.Null(whale.GetComponent<FixedJoint>());
		Assert.Equal(6f, PlayerPrefs.GetFloat("BestDistance", 0f), 3);
		Assert.Equal(SpinMasterDJ.Song.BackHome, Song);
		Assert.Equal(6f, ScoreManager.Scores["Best Distance"], 3);
		// One second on the title is gone; four more and the trousers burn, taps no longer move
		// the legs, and the whale still has a single child.
		Play("wait 1");
		Assert.Null(Find("Title"));
		Play("wait 4");
		float pose = Child("Player", 0).hingeJoint.spring.targetPosition;
		Play("tap");
		Assert.Equal(pose, Child("Player", 0).hingeJoint.spring.targetPosition);
		Assert.Equal("Fire(Clone)", Child("Player", 6).name);
		Assert.Equal(1, Find("Whale").transform.childCount);
		// Five seconds later the whale's flame (child 1) starts below scale 1, then flickers:
		// after another second it lies between 1.6 and 2.4 and changes again within 0.2 s.
		Play("wait 5");
		Transform flame = Child("Whale", 1);
		Fire fire = flame.GetComponent<Fire>();
		Assert.Same(flame.GetChild(0).GetComponent<Light>(), fire.FlameGlow);
		Assert.True(flame.localScale.x < 1f);
		Play("wait 1");
		float grown = flame.localScale.x;
		Play("wait 0.2");
		Assert.InRange(grown, 1.6f, 2.4f);
		Assert.NotEqual(grown, flame.localScale.x);
		// The glow's range follows the flame's scale as 10 + (scale - 2) * 10, so a scale of 2.2
		// gives 12 and 1.8 gives 8.
		Assert.Equal(10f + (flame.localScale.x - 2f) * 10f, fire.FlameGlow.range, 3);
		// Restart stores the run's 6 as PreviousDistance.
		Play("tap Restart");
		Assert.Equal(6f, PlayerPrefs.GetFloat("PreviousDistance", 0f), 3);
	}

	[Fact]
	public void Win_TriggerFixesTheDistanceCountsTheWinAndALaterHitTakesTheHeadOff()
	{
		// Wins starts at 2, so the win must show 3rd and save 3.
		PlayerPrefs.SetInt("HasScoreDescInitializedEver", 1);
		PlayerPrefs.SetInt("Wins", 2);
		Load(0);
		// Passing the trigger at 100 fixes the distance there, although the trousers go on to 110.
		Play("move Player 100 2.7", "move Player 110 2.7", "wait 0.2");
		Assert.Equal("100.00m", Text("DistanceTravelled"));
		Assert.Equal("*100.00m", Text("BestDistanceTravelled"));
		WinSubtitle wins = Get<WinSubtitle>("WinSubtitle");
		Assert.Equal("3", Shown(wins.OnesDigit));
		Assert.Equal("rd", Shown(wins.Suffix));
		Assert.Equal(3, PlayerPrefs.GetInt("Wins"));
		Assert.Equal(SpinMasterDJ.Song.FindingHome, Song);
		// Achievement8 is not reported at the win but only on Restart.
		Assert.False(ScoreManager.Achievements.ContainsKey("Achievement8"));
		// A ground hit after the win still takes the head off but no longer kills the whale.
		Play("move Whale 110 0.2");
		Assert.Null(Find("Whale").GetComponent<FixedJoint>());
		Assert.False(Get<SpermWhale>("Whale").IsDead);
		Play("tap Restart");
		Assert.Equal(100f, ScoreManager.Achievements["Achievement8"]);
	}

	[Fact]
	public void Attempts_EachLoadCountsOneAndShowsItsSuffix()
	{
		// The first load counts attempt 1 and Restart's reload counts 2, shown as the digits 0 and
		// 2 with nd.
		Load(0);
		Play("tap Restart");
		SubTitle subTitle = Get<SubTitle>("SubTitle");
		Assert.Equal(2, PlayerPrefs.GetInt("Attempts"));
		Assert.Equal("2", Shown(subTitle.OnesDigit));
		Assert.Equal("0", Shown(subTitle.TensDigit));
		Assert.Equal("nd", Shown(subTitle.Suffix));
	}

	[Fact]
	public void ControlPanel_OpeningFreezesAndSwapsMusicClosingRestores()
	{
		Load(0);
		Rigidbody trousers = Get<Rigidbody>("Player");
		// The velocity set here is what the panel must hand back when it closes.
		trousers.velocity = new Vector3(3f, 1f, 0f);
		BoxCollider tab = Get<BoxCollider>("ControlPanelTab");
		// Opening freezes the trousers but leaves the display's body free, plays NotReallyLost,
		// slides the panel to x 0.25 and the camera to 20.2, widens the tab's box from 6 by 2 to
		// 21 by 6 and moves Restart's box centre to x -5.
		Play("tap ControlPanelTab", "wait 2");
		Assert.True(trousers.isKinematic);
		Assert.False(Get<Rigidbody>("TrouserDisplay").isKinematic);
		Assert.Equal(SpinMasterDJ.Song.NotReallyLost, Song);
		Assert.Equal(0.25f, Find("ControlPanel").transform.localPosition.x, 2);
		Assert.Equal(20.2f, Find("Main Camera").transform.position.x, 1);
		Assert.Equal(new Vector3(21f, 6f, 0.1f), tab.size);
		Assert.Equal(-5f, Get<BoxCollider>("Restart").center.x);
		// Closing undoes each of these and plays Intro, as no death came first.
		Play("tap ControlPanelTab");
		Assert.False(trousers.isKinematic);
		Assert.Equal(new Vector3(3f, 1f, 0f), trousers.velocity);
		Assert.Equal(SpinMasterDJ.Song.Intro, Song);
		Assert.Equal(new Vector3(6f, 2f, 0.1f), tab.size);
		Assert.Equal(0f, Get<BoxCollider>("Restart").center.x);
	}

	[Fact]
	public void Sliders_DragSetsAValueAndPresetsResetAlternateAndSimulateWork()
	{
		Load(0);
		Play("tap ControlPanelTab", "wait 2", "drag FrontHipHandle 0 20");
		// 20 px up takes 0.24 off z: from 45 to 67.
		Assert.Equal("67", Child("FrontHipHandle", 0).GetComponent<TextMesh>().text);
		// Preset1 sets 60 and -45, saves its index and sinks its button to y 0.28 while Preset0
		// sits at 0.36.
		Play("tap Preset1");
		Assert.Equal(60f, Get<LoveHandle>("FrontHipHandle").Value, 3);
		Assert.Equal(-45f, Get<LoveHandle>("RearHipHandle").Value, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("ParameterPreset"));
		Assert.Equal(0.28f, Find("Preset1").transform.localPosition.y);
		Assert.Equal(0.36f, Find("Preset0").transform.localPosition.y);
		// Reset after a drag returns the handle to the preset's 60, not to the dragged value.
		Play("drag FrontHipHandle 0 20", "tap Reset");
		Assert.Equal(60f, Get<LoveHandle>("FrontHipHandle").Value, 3);
		// Alternate turns alternating off and saves 0; the display's leg then shows 60, and
		// Simulate moves it to -45, Preset1's other value.
		Play("tap Alternate");
		Assert.Equal(0, PlayerPrefs.GetInt("IsAlternating"));
		Assert.False(Get<Player>("Player").IsAlternating);
		Assert.Equal(60f, Child("TrouserDisplay", 0).hingeJoint.spring.targetPosition, 3);
		Play("tap Simulate");
		Assert.Equal(-45f, Child("TrouserDisplay", 0).hingeJoint.spring.targetPosition, 3);
	}

	[Fact]
	public void Restart_ShowsTheDueAdAndReloadsWhenItCloses()
	{
		Load(0);
		// Opening and closing the panel and then 25 s of play make the ad due; while it shows,
		// time and sound stop and Attempts stays 1 because no reload has run yet.
		Play("tap ControlPanelTab", "tap ControlPanelTab", "wait 25", "tap Restart");
		Assert.NotNull(InterstitialAdManager.OnScreen);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("Attempts"));
		// Closing reloads (Attempts 2) and brings time scale and volume back to 1.
		Play("ad close");
		Assert.Equal(2, PlayerPrefs.GetInt("Attempts"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void ShopAndBack_ShopButtonLoadsTheShopAndEscapeReturnsThenQuits()
	{
		// Escape in the shop goes back to level 0 without quitting; a second escape in level 0
		// quits.
		Load(0);
		Play("tap ShoppingButton");
		Assert.Equal(1, Application.loadedLevel);
		Play("key escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Host.HasQuit);
		Play("key escape");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void Sound_ToggleMutesAndUnmutesSavesAndSwapsTheMesh()
	{
		Load(0);
		// Each tap toggles the volume between 0 and 1, saves it as Volume and swaps the button's
		// mesh.
		Play("tap AudioButton");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0f, PlayerPrefs.GetFloat("Volume", 1f));
		Assert.Equal("SoundOff", Get<MeshFilter>("AudioButton").mesh.name);
		Play("tap AudioButton");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(1f, PlayerPrefs.GetFloat("Volume", 0f));
		Assert.Equal("SoundOn", Get<MeshFilter>("AudioButton").mesh.name);
	}

	[Fact]
	public void Leaderboard_FirstPressSignsInReportsAndOpensLaterPressesOpenAtOnce()
	{
		Load(0);
		// Height 4.05 keeps the whale alive at x 5. The first tap signs in, saves the flag and
		// prints the board with 5.00.
		Play("move Whale 5 4.05");
		Assert.Contains("[Leaderboard Best Distance] 5.00", Printed(() => Play("tap LeaderboardButton")));
		Assert.True(ScoreManager.IsAuthenticated);
		Assert.Equal(1, PlayerPrefs.GetInt("HasScoreDescInitializedEver"));
		// The second tap must not sign in again (no Authenticated line) and still lists 5.00 after
		// the whale has reached 9.
		Play("move Whale 9 4.05");
		string page = Printed(() => Play("tap LeaderboardButton"));
		Assert.Contains("[Leaderboard Best Distance] 5.00", page);
		Assert.DoesNotContain("Authenticated", page);
	}

	[Fact]
	public void Achievements_FirstPressSignsInAndOpensThePage()
	{
		Load(0);
		Assert.Contains("[Achievement] Finish: 0%", Printed(() => Play("tap AchievementsButton")));
		Assert.True(ScoreManager.IsAuthenticated);
	}

	[Fact]
	public void VideoAd_ButtonShowsOnceCachedAndPaysTwoOnCloseThreeOnClick()
	{
		Load(0);
		// The video is not cached at the first load, so the button stays off screen; after a
		// Restart and a second it shows.
		Assert.False(OnScreen("ViewVideoAdButton"));
		Play("tap Restart", "wait 1", "tap ViewVideoAdButton");
		Assert.NotNull(InterstitialAdManager.OnScreen);
		Assert.Equal(0f, Time.timeScale);
		// Closing pays 2 coins and empties the cache, which hides the button again.
		Play("ad close", "wait 1");
		Assert.Equal("2", Text("Coins"));
		Assert.False(AdvertisementInterstitial.Singleton.IsVideoAdCached);
		Assert.False(OnScreen("ViewVideoAdButton"));
		// The video cached again on the last load, after the button looked for it.
		Play("tap Restart", "wait 1", "tap Restart", "wait 1", "tap ViewVideoAdButton", "ad click", "wait 1.5");
		// Clicking pays 3, bringing the coins to 2 + 3 = 5, both shown and saved.
		Assert.Equal("5", Text("Coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
	}

	[Theory]
	[InlineData(1920, 1080, 1280, 7f, 3.3f, 0f, -1.4f)]
	[InlineData(1440, 960, 960, 8.2f, 3.9f, -1.2f, -2f)]
	[InlineData(1024, 768, 1024, 9.4f, 4.4f, -2.5f, -2.5f)]
	public void ScreenFit_WideScreensShrinkAndSizesFollowTheAspect(int width, int height, int runWidth, float mainSize, float uiSize, float uiY, float panelY)
	{
		// The resolution is set before the load reads it. The two wider screens run at two thirds
		// of their width (1920 to 1280, 1440 to 960) while 1024 by 768 keeps its width; camera
		// sizes and the UI and panel heights change as the screen gets squarer, from 16:9 through
		// 3:2 to 4:3.
		Screen.SetResolution(width, height, true);
		Load(0);
		Assert.Equal(runWidth, Screen.width);
		Assert.Equal(mainSize, Get<Camera>("Main Camera").orthographicSize);
		Assert.Equal(uiSize, Get<Camera>("UI Camera").orthographicSize);
		Assert.Equal(uiY, Find("UserInterface").transform.localPosition.y);
		Assert.Equal(panelY, Find("ControlPanelRoot").transform.localPosition.y);
	}

	[Fact]
	public void ButtonPress_ShrinksAndSpringsBack()
	{
		Load(0);
		Transform button = Find("AchievementsButton").transform;
		// Load's second has slid the button in, so ScreenPoint is not null. A press and release
		// shrinks it to between 0.8 and 0.9 after 0.1 s, and 0.2 s later it is back at exactly 1.
		Host.TouchDown(Commands.ScreenPoint(button.gameObject).Value);
		Host.TouchUp();
		Host.RunSeconds(0.1f);
		Assert.InRange(button.localScale.x, 0.8f, 0.9f);
		Host.RunSeconds(0.2f);
		Assert.Equal(1f, button.localScale.x);
	}
}
