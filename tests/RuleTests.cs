// The rules and branches the jobs rest on.
using Reign;
using UnityEngine;
using Xunit;

/// <summary>
/// Edge cases behind the run and the shop. Saved values a test depends on are written with
/// PlayerPrefs before Load, since the level reads them while it loads.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void UnknownNames_SpawnAndCentreSpermyAndITrousers()
	{
		// Names with no matching character or trousers must fall back to Spermy and iTrousers,
		// both for what spawns and for which item each shop row centres at x 0.
		PlayerPrefs.SetString("CurrentCharacter", "Nobody");
		PlayerPrefs.SetString("CurrentTrousers", "Shorts");
		Load(0);
		Assert.Equal("Spermy(Clone)", Find("Whale").name);
		Assert.Equal("iTrousers(Clone)", Find("Player").name);
		// The tap only asks for level 1, which loads at the end of a frame, so the second of
		// waiting lets the shop load and its rows settle before they are read.
		Play("tap ShoppingButton", "wait 1");
		Assert.Equal(0f, Find("CharacterRow").transform.position.x);
		Assert.Equal(0f, Find("TrousersRow").transform.position.x);
		Assert.Equal("Spermy", Text("CharacterName"));
	}

	[Theory]
	[InlineData(1, "st")]
	[InlineData(2, "nd")]
	[InlineData(3, "rd")]
	[InlineData(4, "th")]
	[InlineData(11, "th")]
	[InlineData(12, "th")]
	[InlineData(13, "th")]
	[InlineData(21, "st")]
	public void Attempts_OrdinalSuffixes(int attempt, string suffix)
	{
		// Each load of level 0 counts one attempt, so saving attempt - 1 shows attempt: 0 saved
		// becomes 1 and shows st. The teens 11, 12 and 13 take th though they end in 1, 2 and 3,
		// while 21 goes back to st.
		PlayerPrefs.SetInt("Attempts", attempt - 1);
		Load(0);
		Assert.Equal(suffix, Shown(Get<SubTitle>("SubTitle").Suffix));
	}

	[Fact]
	public void Attempts_PastNineHundredNinetyNineTheLayoutWidens()
	{
		// The load turns 999 into 1000, the first count with four digits, so a thousands digit
		// appears and the hundreds digit and the word Attempt stand beside it at 4.7 and 7.8.
		PlayerPrefs.SetInt("Attempts", 999);
		Load(0);
		SubTitle subTitle = Get<SubTitle>("SubTitle");
		Assert.Equal("1", Shown(subTitle.ThousandDigit));
		Assert.Equal("0", Shown(subTitle.OnesDigit));
		Assert.Equal(4.1f, subTitle.ThousandDigit.transform.localPosition.x);
		// Precision 3 compares to three decimals, as positions built from float sums need not land
		// exactly on 4.7.
		Assert.Equal(4.7f, subTitle.HundredsDigit.transform.localPosition.x, 3);
		Assert.Equal(7.8f, subTitle.Attempt.transform.localPosition.x, 3);
		Play("wait 2");
		// The slide-in ends at the shifted place.
		Assert.Equal(-3.6f, subTitle.transform.localPosition.x, 2);
	}

	[Fact]
	public void Handles_ValueFollowsThePositionAndDragsAreClamped()
	{
		Load(0);
		LoveHandle handle = Get<LoveHandle>("FrontForceHandle");
		// Pushing 49.5 places the handle at z 0.44. The drags below go 400 px each way, far past
		// either end, so the value clamps at 99 and at 0; upward drags lower z, so 99 sits at z
		// -0.54.
		handle.PushNewValue(49.5f);
		Assert.Equal(0.44f, handle.transform.localPosition.z, 3);
		Play("tap ControlPanelTab", "wait 2", "drag FrontForceHandle 0 400");
		Assert.Equal(99f, handle.Value, 3);
		Assert.Equal(-0.54f, handle.transform.localPosition.z, 3);
		Play("drag FrontForceHandle 0 -400");
		Assert.Equal(0f, handle.Value, 3);
		// The label pads the value to two digits, so 0 reads 00 (and -8 reads -08 in the next
		// test).
		Assert.Equal("00", Child("FrontForceHandle", 0).GetComponent<TextMesh>().text);
	}

	[Fact]
	public void Handles_ASecondFingerKeepsItsHandleWhenTheFirstLifts()
	{
		Load(0);
		Play("tap ControlPanelTab", "wait 2");
		// ScreenPoint gives null off screen and .Value would then throw, so the panel must be
		// opened and slid in first.
		Vector2 front = Commands.ScreenPoint(Find("FrontHipHandle")).Value;
		Vector2 rear = Commands.ScreenPoint(Find("RearHipHandle")).Value;
		// Finger 0 holds the front handle and finger 1 the rear one. Lifting finger 0 first must
		// leave finger 1 on its handle, so its 20 px move still sets the rear value to -8, and
		// once it lifts too the handle is white again.
		Host.TouchDown(front);
		Host.TouchDown(rear, 1);
		Host.TouchUp();
		Host.TouchMove(new Vector2(rear.x, rear.y + 20f), 1);
		Host.TouchUp(1);
		Assert.Equal("-08", Child("RearHipHandle", 0).GetComponent<TextMesh>().text);
		Assert.Equal(new Color(1f, 1f, 1f), Find("RearHipHandle").renderer.material.color);
	}

	[Fact]
	public void SignIn_ButtonsOpenTheirPagesAfterTheStartupSignInFailed()
	{
		// The saved flag and the two ScoreManager.Reset calls set up the case in the name: each
		// button is tapped while no sign-in is held, and each must still print its page.
		PlayerPrefs.SetInt("HasScoreDescInitializedEver", 1);
		Load(0);
		ScoreManager.Reset();
		Assert.Contains("[Leaderboard Best Distance]", Printed(() => Play("tap LeaderboardButton")));
		ScoreManager.Reset();
		Assert.Contains("[Achievement] Finish: 0%", Printed(() => Play("tap AchievementsButton")));
	}

	[Fact]
	public void PlayBuy_PriceIsTheSumAndTheButtonFlipsOnlyLeavingPlay()
	{
		// With Spermy and iTrousers owned, dragging each row -327 px onto another item gives a
		// price of 3 coins for the pair, shown as 003. The 654 px drag, twice 327, lands on an
		// item shown as $0.99, and the last drag on one costing 2; none of these changes turns the
		// button from -180.
		Owned("Spermy", "iTrousers");
		Load(1);
		Transform button = Find("PlayBuyButton").transform;
		Play("drag Spermy -327 0", "drag iTrousers -327 0", "wait 0.5");
		Assert.Equal("003", Text("Price"));
		Assert.Equal(-180f, button.eulerAngles.y);
		Play("drag Wooden Trousers 654 0", "wait 0.5");
		Assert.Equal("$0.99", Text("Price"));
		Assert.Equal(-180f, button.eulerAngles.y);
		Play("drag 200 Coins -327 0", "wait 0.5");
		Assert.Equal("002", Text("Price"));
		Assert.Equal(-180f, button.eulerAngles.y);
	}

	[Fact]
	public void Buy_TooFewCoinsTakesNothing()
	{
		Owned("Spermy", "iTrousers");
		// One coin is too few for the buy: it must keep the coin, leave Germy unowned, play
		// NotEnoughFunds last and leave the button turned to -180.
		PlayerPrefs.SetInt("Coins", 1);
		Load(1);
		Play("drag Spermy -327 0", "tap PlayBuyButton");
		Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Germy"));
		Assert.Equal("NotEnoughFunds", Host.Played[Host.Played.Count - 1]);
		Assert.Equal(-180f, Find("PlayBuyButton").transform.eulerAngles.y);
	}

	[Fact]
	public void Ads_TextImageAdWaitsTwentyFiveSecondsOfPlay()
	{
		Load(0);
		// Opening and closing the panel, then 20 s, stays under the 25 s of play the ad waits for,
		// so Restart reloads at once: no ad on screen and Attempts at 2.
		Play("tap ControlPanelTab", "tap ControlPanelTab", "wait 20", "tap Restart");
		Assert.Null(InterstitialAdManager.OnScreen);
		Assert.Equal(2, PlayerPrefs.GetInt("Attempts"));
	}

	[Fact]
	public void Ads_ClickingClosesToo_ResumesReloadsAndClearsTheCachedAd()
	{
		Load(0);
		// After 25 s the ad is due. Clicking it must both close it and reload (Attempts 2, time
		// scale 1); a further 25 s then finds no cached ad, so the next Restart reloads directly
		// to 3.
		Play("tap ControlPanelTab", "tap ControlPanelTab", "wait 25", "tap Restart");
		Assert.NotNull(InterstitialAdManager.OnScreen);
		Play("ad click");
		Assert.Equal(2, PlayerPrefs.GetInt("Attempts"));
		Assert.Equal(1f, Time.timeScale);
		Play("wait 25", "tap Restart");
		Assert.Null(InterstitialAdManager.OnScreen);
		Assert.Equal(3, PlayerPrefs.GetInt("Attempts"));
	}

	[Fact]
	public void Ads_ClosingRestoresTheSavedVolume()
	{
		Load(0);
		// Muting saves a volume of 0; after a reload and a second for the video button, closing
		// the ad it opens must bring back that 0 rather than full volume.
		Play("tap AudioButton", "tap Restart", "wait 1", "tap ViewVideoAdButton");
		Assert.NotNull(InterstitialAdManager.OnScreen);
		Play("ad close");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void ControlPanel_RestoresEachBodysVelocityTheParticlesAndThePreviousSong()
	{
		Load(0);
		// Dropping the whale to 0.2 kills it, and the 5.2 s that follow reach the point where the
		// trousers burn (child 6 is the flame). The velocities set by hand must survive pausing
		// and resuming through the panel, along with the flame and the death song.
		Play("move Whale 6 0.2", "wait 5.2");
		Rigidbody trousers = Get<Rigidbody>("Player"), whale = Get<Rigidbody>("Whale");
		trousers.velocity = new Vector3(1f, 0f, 0f);
		whale.velocity = new Vector3(0f, 2f, 0f);
		ParticleSystem flame = Child("Player", 6).GetComponent<ParticleSystem>();
		Play("tap ControlPanelTab");
		Assert.True(flame.isPaused);
		Assert.True(whale.isKinematic);
		Play("tap ControlPanelTab");
		Assert.False(flame.isPaused);
		Assert.Equal(new Vector3(1f, 0f, 0f), trousers.velocity);
		Assert.Equal(new Vector3(0f, 2f, 0f), whale.velocity);
		Assert.Equal(SpinMasterDJ.Song.BackHome, Song);
	}

	[Fact]
	public void CameraFollow_HoldsUntilEightAcrossOrFiveUp()
	{
		Load(0);
		// x 7.9 is just under eight across, so the camera stays at (0, 3); y 9 passes five up and
		// the camera follows to 9 - 2 = 7, still at x 0.
		Play("move Player 7.9 2.7", "wait 2");
		Assert.Equal(0f, Find("Main Camera").transform.position.x, 2);
		Assert.Equal(3f, Find("Main Camera").transform.position.y, 2);
		Play("move Player 7.9 9", "wait 2");
		Assert.Equal(0f, Find("Main Camera").transform.position.x, 2);
		Assert.Equal(9f - 2f, Find("Main Camera").transform.position.y, 1);
	}

	[Fact]
	public void Death_TheCatwalkKillsTheWhale()
	{
		Load(0);
		// x 40 at height 1 is on the catwalk; touching it must kill the whale and switch to the
		// death song BackHome.
		Play("move Whale 40 1");
		Assert.True(Get<SpermWhale>("Whale").IsDead);
		Assert.Equal(SpinMasterDJ.Song.BackHome, Song);
	}
}
