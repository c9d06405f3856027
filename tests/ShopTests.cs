// One test for each job of level 1, the shop.
using Reign;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void Open_RowsCentreOnTheSavedSelectionTheFlashFadesAndMusicPlays()
	{
		// The saved character and trousers are written before the level loads, so the shop has to
		// open with both rows already showing them.
		PlayerPrefs.SetString("CurrentCharacter", "Kermy");
		PlayerPrefs.SetString("CurrentTrousers", "Toy Trousers");
		Host.LoadLevel(1);
		Host.Frame();
		// One frame in, the screen transition is still nearly opaque (alpha 0.9 to 1). After one
		// second it must be fully faded out.
		Assert.InRange(Get<Renderer>("ScreenTransition").material.color.a, 0.9f, 1f);
		Play("wait 1");
		Assert.True(Get<Renderer>("ScreenTransition").material.color.a <= 0f);
		Assert.Equal(-21f, Find("CharacterRow").transform.position.x);
		Assert.Equal(-9f, Find("TrousersRow").transform.position.x);
		Assert.Equal("Kermy", Text("CharacterName"));
		Assert.Equal("Toy Trousers", Text("TrousersName"));
		Assert.Equal(SpinMasterDJ.Song.NotReallyLost, Song);
	}

	[Fact]
	public void Browse_TheItemDraggedToTheCentreIsSelectedPricedAndFlipsTheButton()
	{
		Owned("Spermy", "iTrousers");
		Load(1);
		// With Spermy and iTrousers owned, dragging Spermy 327 left centres Germy. Germy is not
		// owned, so its price "002" shows and the button turns to -180, its buy side.
		Play("drag Spermy -327 0", "wait 1");
		Assert.Equal("Germy", Text("CharacterName"));
		Transform germy = Find("Germy Model").transform;
		// The centred model moves under CharacterSelect, spins and is fully opaque. The model that
		// left the centre goes back under its own slot, unrotated, at half alpha.
		Assert.Same(Find("CharacterSelect").transform, germy.parent);
		Assert.Equal(0f, germy.localPosition.x, 2);
		Assert.True(germy.localEulerAngles.y > 0f);
		Assert.Equal(1f, germy.GetComponent<Renderer>().material.color.a);
		Transform spermy = Find("Spermy Model").transform;
		Assert.Same(Find("Spermy").transform, spermy.parent);
		Assert.Equal(0f, spermy.localEulerAngles.y);
		Assert.Equal(0.5f, spermy.GetComponent<Renderer>().material.color.a);
		Assert.Equal("002", Text("Price"));
		Assert.Equal(-180f, Find("PlayBuyButton").transform.eulerAngles.y);
		// Dragging back right centres the owned Spermy, so the button returns to 0, its play side.
		Play("drag Germy 327 0", "wait 1");
		Assert.Equal("Spermy", Text("CharacterName"));
		Assert.Equal(0f, Find("PlayBuyButton").transform.eulerAngles.y);
	}

	[Fact]
	public void Buy_TakesTheCoinsSavesBothAndFlipsToPlay()
	{
		Owned("Spermy", "iTrousers");
		PlayerPrefs.SetInt("Coins", 5);
		Load(1);
		// Starting with 5 coins and Germy priced at 2, buying leaves 3 on screen and in
		// PlayerPrefs. It also stores 1 under "Germy", hides the model's first child and plays
		// "Buy" last.
		Play("drag Spermy -327 0", "tap PlayBuyButton", "wait 1");
		Assert.Equal("3", Text("Coins"));
		Assert.Equal(3, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Germy"));
		Assert.False(Child("Germy Model", 0).gameObject.activeInHierarchy);
		Assert.Equal("Buy", Host.Played[Host.Played.Count - 1]);
		Assert.Equal(0f, Find("PlayBuyButton").transform.eulerAngles.y);
	}

	[Fact]
	public void Play_SavesTheSelectionShowsTheShopAdAndTheRunSpawnsIt()
	{
		Owned("Spermy", "iTrousers", "Germy");
		Load(1);
		// Germy is owned, so the tap plays: the selection is saved and the ad opens while level 1
		// is still loaded.
		Play("drag Spermy -327 0", "tap PlayBuyButton");
		Assert.Equal("Germy", PlayerPrefs.GetString("CurrentCharacter", ""));
		Assert.Equal("iTrousers", PlayerPrefs.GetString("CurrentTrousers", ""));
		// No 25 s gap in the shop.
		Assert.NotNull(InterstitialAdManager.OnScreen);
		Assert.Equal(1, Application.loadedLevel);
		// Closing the ad loads level 0, where the spawned Whale is a clone of Germy.
		Play("ad close");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("Germy(Clone)", Find("Whale").name);
	}

	[Fact]
	public void InAppPurchase_HidesTheCharactersAsksTheStoreAndLeavingBringsThemBack()
	{
		Owned("Spermy", "iTrousers");
		Load(1);
		// Centring the in-app item hides the character models and shows a dollar price.
		Play("drag iTrousers 327 0");
		Assert.Equal("$0.99", Text("Price"));
		Assert.Equal("In-App Purchase:\n200 Coins", Text("Center"));
		Assert.False(Get<Renderer>("Rermy Model").enabled);
		Assert.False(Get<Renderer>("Spermy Model").enabled);
		Assert.Equal(-180f, Find("PlayBuyButton").transform.eulerAngles.y);
		// The first tap adds nothing while the store has given no paid answer. After the paid
		// answer is set to true, the next tap adds 200 coins.
		Play("tap PlayBuyButton");
		Assert.Equal("0", Text("Coins"));
		InAppPurchaseManager.AnswerPaidForTests(true);
		Play("tap PlayBuyButton");
		Assert.Equal("200", Text("Coins"));
		// Dragging away from the coin pack re-enables the models and returns the button to play.
		Play("drag 200 Coins -327 0", "wait 1");
		Assert.True(Get<Renderer>("Rermy Model").enabled);
		Assert.True(Get<Renderer>("Spermy Model").enabled);
		Assert.Equal("000", Text("Price"));
		Assert.Equal(0f, Find("PlayBuyButton").transform.eulerAngles.y);
	}

	[Fact]
	public void Return_LoadsTheRun()
	{
		Load(1);
		Play("tap ReturnToGameplay");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(Find("Whale"));
	}
}
