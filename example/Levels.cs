// The host's part: level 0 (the run) and level 1 (the shop) built in code, every script on its
// object and wired as the game's scenes would. Meshes, materials and clips are blank placeholders.
using UnityEngine;

/// <summary>
/// Builds the two levels in code. Each builder creates objects with Make, adds their scripts and
/// sets the fields that link them. Helpers shared by both levels follow the builders.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Each name is used three ways: as a GameObject name, as a CharacterModel.Name, and, with its
	/// spaces removed, as a field on the loader scripts. For example, "Sir Sermy" sets the field
	/// SirSermy. The loops in both builders run to a fixed 12, so this array and the three below
	/// need at least 12 entries each.
	/// </summary>
	public static readonly string[] CharacterNames = { "Spermy", "Germy", "Rermy", "Bermy", "Fermy", "Dermy", "Clermy", "Kermy", "Policermy", "Crazermy", "Sir Sermy", "Lucifermy" };
	/// <summary>
	/// Paired with CharacterNames by index, so "Spermy" costs 0 and "Lucifermy" costs 99.
	/// </summary>
	public static readonly int[] CharacterPrices = { 0, 2, 5, 10, 15, 20, 25, 30, 40, 50, 75, 99 };
	public static readonly string[] TrouserNames = { "iTrousers", "Wooden Trousers", "Metal Trousers", "Toy Trousers", "Yoga Trousers", "Dealwithit Trousers", "Rainbow Trousers", "Leather Trousers", "Cop Trousers", "Golden Trousers", "Tux Trousers", "Skeleton Trousers" };
	public static readonly int[] TrouserPrices = { 0, 1, 5, 10, 15, 20, 25, 30, 40, 60, 75, 99 };

	/// <summary>
	/// The first three are the right leg and the last three the left, which is how Legs picks each
	/// leg's x offset. The names are also the fields of ControlPanelPlayer that Wire sets.
	/// </summary>
	private static readonly string[] legNames = { "RightHip", "RightKnee", "RightFoot", "LeftHip", "LeftKnee", "LeftFoot" };
	/// <summary>
	/// Every fourth name (indices 3 and 7) is a force handle, which gets the 0 to 99 range below.
	/// Each name is also the handle's tag and a ControlPanelPlayer field.
	/// </summary>
	private static readonly string[] handleNames = { "FrontHipHandle", "FrontKneeHandle", "FrontFootHandle", "FrontForceHandle", "RearHipHandle", "RearKneeHandle", "RearFootHandle", "RearForceHandle" };

	/// <summary>
	/// Program calls this before Host.LoadLevel(0), so each index is linked to its builder before
	/// any level loads.
	/// </summary>
	public static void Register()
	{
		Host.AddLevel(0, BuildRun);
		Host.AddLevel(1, BuildShop);
	}

	private static void BuildRun()
	{
		Singletons();
		GameObject mainCamera = Make("Main Camera", null, 0f, 3f, -10f);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<AspectRatioMainCamera>();
		// Kept so the control panel tab, built further down, can be handed to the camera.
		CameraFollow follow = mainCamera.AddComponent<CameraFollow>();
		// The UI camera sits at y -1000, far from the world near y 0. The interface parented under
		// it sits down there with it.
		GameObject ui = UICamera(-1000f);
		Make("BackButton", null, 0f, 0f).AddComponent<BackButton>();

		// The world.
		Box(Make("Ground", null, 50f, -0.5f), 200f, 1f, 4f, false);
		// A trigger 6 wide and 2 tall, centred at x 40 on the ground.
		Box(Make("CatWalkDeathPlatform", null, 40f, 1f), 6f, 2f, 4f, true).gameObject.AddComponent<CatWalkDeathPlatform>();
		// A trigger 20 tall at x 100, so the trousers cannot pass over it without touching it.
		Box(Make("WinTrigger", null, 100f, 5f), 1f, 20f, 4f, true).gameObject.AddComponent<WinTrigger>();
		GameObject marker = Make("BestDistanceMarker", null, 0f, 0.5f, 1f);
		marker.AddComponent<BestDistanceMarker>().textMesh = Text("BestDistanceText", marker, 0f, 0.5f, "");

		// The fire and its glow child are built first and then handed to Host.Prefab. FlameManager
		// keeps the reference.
		GameObject fire = Make("Fire", null, 0f, 0f);
		fire.AddComponent<ParticleSystem>();
		Light glow = Make("FlameGlow", fire, 0f, 0f).AddComponent<Light>();
		fire.AddComponent<Fire>().FlameGlow = glow;
		Host.Prefab(fire);
		Make("FlameManager", null, 0f, 0f).AddComponent<FlameManager>().Fire = fire;

		GameObject spawner = Make("Spawner", null, 0f, 0f);
		LoadCharacterGameplay characters = spawner.AddComponent<LoadCharacterGameplay>();
		LoadTrousersGameplay trousers = spawner.AddComponent<LoadTrousersGameplay>();
		// Gives each loader a whale or trousers object for every item, under a field named after
		// the item. If no public field has that name, GetField returns null and SetValue throws,
		// stopping the build.
		for (int i = 0; i < 12; i++)
		{
			Wire(characters, CharacterNames[i], Whale(CharacterNames[i]));
			Wire(trousers, TrouserNames[i], Trousers(TrouserNames[i]));
		}

		// The interface.
		GameObject userInterface = Make("UserInterface", ui, 0f, 0f, 10f);
		userInterface.AddComponent<AspectRatioUserInterface>();
		Text("DistanceTravelled", userInterface, -4.5f, 2.9f, "").gameObject.AddComponent<DistanceTravelled>();
		Text("BestDistanceTravelled", userInterface, -4.5f, 2.5f, "").gameObject.AddComponent<BestDistanceTravelled>();

		GameObject title = Make("Title", userInterface, 0f, 2f);
		// Slides in from 6 above. Slide gives only the y axis an overshoot, of 0.3.
		Slide(title, 0f, 6f);
		title.AddComponent<Title>();
		Text("TitleText", title, 0f, 0f, "Tap to step");
		// The digits below are local to this object at x -3. HundredsDigit at 4.1 therefore lands
		// at 1.1 under Title, and each digit is 0.6 further right.
		GameObject subTitleObject = Make("SubTitle", title, -3f, -0.8f);
		Slide(subTitleObject, 0f, 6f);
		SubTitle subTitle = subTitleObject.AddComponent<SubTitle>();
		subTitle.HundredsDigit = Digits("HundredsDigit", subTitleObject, 4.1f);
		subTitle.TensDigit = Digits("TensDigit", subTitleObject, 4.7f);
		subTitle.OnesDigit = Digits("OnesDigit", subTitleObject, 5.3f);
		// Four faces instead of the ten digits. Only "st" starts active.
		subTitle.Suffix = Digits("Suffix", subTitleObject, 5.9f, "st", "nd", "rd", "th");
		subTitle.Attempt = Text("Attempt", subTitleObject, 7.2f, 0f, "attempt").gameObject;
		// Higher digits wait out of sight until the count reaches them.
		subTitle.ThousandDigit = Digits("ThousandDigit", subTitleObject, -100f);
		subTitle.TenThousandDigit = Digits("TenThousandDigit", subTitleObject, -100f);
		subTitle.HundredThousandDigit = Digits("HundredThousandDigit", subTitleObject, -100f);

		GameObject winSubtitleObject = Make("WinSubtitle", userInterface, 0f, 0.3f);
		WinSubtitle winSubtitle = winSubtitleObject.AddComponent<WinSubtitle>();
		// Centred on the object: -0.6, 0 and 0.6 for the digits, with the suffix at 1.2.
		winSubtitle.HundredsDigit = Digits("HundredsDigit", winSubtitleObject, -0.6f);
		winSubtitle.TensDigit = Digits("TensDigit", winSubtitleObject, 0f);
		winSubtitle.OnesDigit = Digits("OnesDigit", winSubtitleObject, 0.6f);
		winSubtitle.Suffix = Digits("Suffix", winSubtitleObject, 1.2f, "st", "nd", "rd", "th");
		Text("Wins", winSubtitleObject, 2.4f, 0f, "win");

		GameObject gameOver = Make("GameOver", userInterface, 0f, 0f);
		gameOver.AddComponent<Transitions>();
		// The game-over buttons are 1.2 apart from x -5 to 1. Button puts each at y -2.5 and
		// slides it in from y -5.
		GameObject restart = Button("Restart", gameOver, -5f);
		restart.AddComponent<Restart>();
		Button("ShoppingButton", gameOver, -3.8f).AddComponent<ShoppingButton>();
		Button("LeaderboardButton", gameOver, -2.6f).AddComponent<LeaderboardButton>();
		Button("AchievementsButton", gameOver, -1.4f).AddComponent<AchievementsButton>();
		GameObject audioButton = Button("AudioButton", gameOver, -0.2f);
		// AudioButton's two states are meshes named SoundOn and SoundOff, not materials. The
		// MeshFilter holds the current one, and show prints its name.
		audioButton.AddComponent<MeshFilter>();
		AudioButton sound = audioButton.AddComponent<AudioButton>();
		sound.ActiveMaterial = new Mesh { name = "SoundOn" };
		sound.InActiveMaterial = new Mesh { name = "SoundOff" };
		// The coin is handed to Host.Prefab and then given to the video ad button.
		GameObject coin = Make("Coin", null, 0f, 0f);
		coin.AddComponent<MeshRenderer>();
		coin.AddComponent<Coin>();
		Host.Prefab(coin);
		Button("ViewVideoAdButton", gameOver, 1f).AddComponent<ViewVideoAdButton>().Coin = coin;
		// The coin count sits at the top right and slides in from 4 above.
		GameObject coins = Text("Coins", gameOver, 5f, 2.9f, "").gameObject;
		Slide(coins, 0f, 4f);
		coins.AddComponent<Coins>();

		// The control panel: a tab that opens it, and the panel that slides in.
		GameObject panelRoot = Make("ControlPanelRoot", ui, 0f, 0f, 10f);
		panelRoot.AddComponent<AspectRatioControlPanel>();
		GameObject tab = Make("ControlPanelTab", panelRoot, 4f, -1.4f);
		// At half scale, the tab's 6 by 2 box covers 3 by 1 in the parent's space.
		tab.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		Box(tab, 6f, 2f, 0.1f, false);
		ActivateControlPanel activate = tab.AddComponent<ActivateControlPanel>();
		activate.Restart = restart;
		// The camera and the restart button both get the tab's script.
		follow.ActivateControlPanel = activate;

		GameObject panelObject = Make("ControlPanel", panelRoot, 0.25f, 2.85f, -3f);
		// Slides in from 12 to the left, with an x overshoot of 0.3.
		Slide(panelObject, -12f, 0f);
		ControlPanel panel = panelObject.AddComponent<ControlPanel>();
		panel.UICamera = ui;
		// Panel buttons are 1 apart from x -4.5 to 0.5. Each one's name doubles as its tag.
		panel.Presets = new GameObject[] { PanelButton("Preset0", panelObject, -4.5f), PanelButton("Preset1", panelObject, -3.5f), PanelButton("Preset2", panelObject, -2.5f) };
		PanelButton("Reset", panelObject, -1.5f);
		PanelButton("Simulate", panelObject, -0.5f);
		panel.AlternateButton = PanelButton("Alternate", panelObject, 0.5f);
		// Tagged TrouserDisplay, and its legs get the same tag from Legs.
		GameObject display = Make("TrouserDisplay", panelObject, 4f, 0f, 0f, "TrouserDisplay");
		display.AddComponent<Rigidbody>();
		ControlPanelPlayer displayLegs = Legs(display, "TrouserDisplay");
		// The field holds the GameObject. Player.Awake reads its ControlPanelPlayer to copy the
		// handles for each run's trousers.
		panel.ControlPanelPlayer = display;
		for (int i = 0; i < handleNames.Length; i++)
		{
			// Handle i sits at x -4.2 + 1.2i, so from -4.2 for i 0 to 4.2 for i 7.
			GameObject handle = Make(handleNames[i], panelObject, -4.2f + 1.2f * i, -0.6f, 0.44f, handleNames[i]);
			Box(handle, 0.5f, 0.5f, 0.2f, false);
			handle.AddComponent<MeshRenderer>();
			LoveHandle loveHandle = handle.AddComponent<LoveHandle>();
			// Angles in degrees; the forces, the fourth and eighth, from 0 to 99.
			loveHandle.MinLimit = i % 4 == 3 ? 0f : -90f;
			loveHandle.MaxLimit = i % 4 == 3 ? 99f : 90f;
			Text("Value", handle, 0f, -0.4f, "").gameObject.AddComponent<LoveHandleValue>().LoveHandleScript = loveHandle;
			// Only the display's legs are wired here. Player.Awake copies these same handle
			// references into the trousers.
			Wire(displayLegs, handleNames[i], loveHandle);
		}
	}

	private static void BuildShop()
	{
		Singletons();
		// At y 0, so the shop's world objects fall inside this camera's view.
		GameObject shopCamera = UICamera(0f);
		Make("BackButton", null, 0f, 0f).AddComponent<BackButton>();
		GameObject flash = Make("ScreenTransition", null, 0f, 0f, -5f);
		flash.AddComponent<MeshRenderer>();
		flash.AddComponent<ScreenTransition>();

		GameObject playBuyObject = Make("PlayBuyButton", null, 4f, -2.5f);
		Box(playBuyObject, 2f, 1f, 0.5f, false);
		PlayBuyButton playBuy = playBuyObject.AddComponent<PlayBuyButton>();
		playBuy.Price = Text("Price", playBuyObject, 0.3f, 0f, "");
		playBuy.Coin = Make("CoinIcon", playBuyObject, -0.6f, 0f, -0.1f);
		playBuy.CurrencyText = Text("CurrencyText", playBuyObject, -0.6f, 0f, "$").gameObject;
		// Text takes no z, so the position is set again to put the symbol at z 0.2. The coin icon
		// is at -0.1.
		playBuy.CurrencyText.transform.localPosition = new Vector3(-0.6f, 0f, 0.2f);
		playBuy.BuyAudioClip = new AudioClip { name = "Buy" };
		playBuy.NotEnoughFundsAudioClip = new AudioClip { name = "NotEnoughFunds" };

		// Row adds the Characters script and slots 0 to 11 in name order. The loop below relies on
		// that order through GetChild(i).
		GameObject characterRow = Row("CharacterRow", 1f, shopCamera, CharacterNames, CharacterPrices);
		playBuy.AllCharacters = characterRow.GetComponent<Characters>();
		LoadCharacterShopping centreCharacters = characterRow.AddComponent<LoadCharacterShopping>();
		GameObject trousersRow = Row("TrousersRow", -1f, shopCamera, TrouserNames, TrouserPrices);
		LoadTrousersShopping centreTrousers = trousersRow.AddComponent<LoadTrousersShopping>();
		for (int i = 0; i < 12; i++)
		{
			// The slot Transform is wired, not its model.
			Wire(centreCharacters, CharacterNames[i], characterRow.transform.GetChild(i));
			Wire(centreTrousers, TrouserNames[i], trousersRow.transform.GetChild(i));
		}
		// Added after the loop, so it becomes child 12 and the indices above are unchanged. It
		// sits at x -3, left of slot 0. Its tag is InAppPurchase, not Character, so
		// CharacterSelect's trigger ignores it.
		GameObject iapSlot = Box(Make("200 Coins", trousersRow, -3f, 0f, 0f, "InAppPurchase"), 2f, 2f, 2f, false).gameObject;
		GameObject iapModel = Make("200 Coins Model", iapSlot, 0f, 0f);
		iapModel.AddComponent<MeshRenderer>();
		// The item ID matches the one InAppPurchasing buys and credits. There is no Lock and the
		// Price stays 0, so CharacterModel.Start skips the lock.
		InAppPurchaseInfo iapInfo = iapModel.AddComponent<InAppPurchaseInfo>();
		iapInfo.Name = "200 Coins";
		iapInfo.ItemID = "200_coins";
		iapInfo.Cost = 0.99f;
		iapModel.AddComponent<CharacterModel>().Name = iapInfo.Name;

		// Selectors are sphere triggers at y 1 and -1, matching the two rows, at z 0.8. A slot's
		// 2-deep box reaches them when dragged to x 0.
		CharacterSelect characterSelect = Selector("CharacterSelect", 1f).AddComponent<CharacterSelect>();
		characterSelect.Name = Text("CharacterName", null, -3f, 2.3f, "");
		characterSelect.PlayBuy = playBuy;
		// Play button and character selector refer to each other.
		playBuy.CurrentCharacter = characterSelect;
		TrouserSelect trouserSelect = Selector("TrouserSelect", -1f).AddComponent<TrouserSelect>();
		trouserSelect.Name = Text("TrousersName", null, -3f, -2.3f, "");
		trouserSelect.Center = Text("Center", null, 0f, 0f, "+");
		trouserSelect.PlayBuy = playBuy;

		Make("LoadGameplayScene", null, 0f, 0f).AddComponent<LoadGameplayScene>();
		GameObject back = Make("ReturnToGameplay", null, -5f, 2.8f);
		Box(back, 1f, 1f, 0.5f, false);
		back.AddComponent<GameOverButton>();
		back.AddComponent<ReturnToGameplay>();
		// Coins reads the TextMesh on its own object, so Text must create it first.
		Text("Coins", null, 5f, 2.8f, "").gameObject.AddComponent<Coins>();
		GameObject audioManager = Make("AudioManager", null, 0f, 0f);
		audioManager.AddComponent<AudioSource>();
		audioManager.AddComponent<AudioManager>();
		Make("InAppPurchasing", null, 0f, 0f).AddComponent<InAppPurchasing>();
	}

	// Each level has its own copies; a later copy destroys itself.
	private static void Singletons()
	{
		Make("ScreenResolution", null, 0f, 0f).AddComponent<ScreenResolution>();
		Make("AdvertisementInterstitial", null, 0f, 0f).AddComponent<AdvertisementInterstitial>();
		Make("LeaderboardsAndAchievements", null, 0f, 0f).AddComponent<LeaderboardsAndAchievements>();
		GameObject music = Make("SpinMasterDJ", null, 0f, 0f);
		music.AddComponent<AudioSource>();
		SpinMasterDJ dj = music.AddComponent<SpinMasterDJ>();
		// Five clips, each named after a SpinMasterDJ.Song value. An int with no matching member
		// prints as its number.
		dj.Songs = new AudioClip[5];
		for (int i = 0; i < 5; i++)
			dj.Songs[i] = new AudioClip { name = ((SpinMasterDJ.Song)i).ToString() };
	}

	/// <summary>
	/// Each level's InputManager raycasts from the UI camera made with it.
	/// </summary>
	private static GameObject UICamera(float y)
	{
		GameObject ui = Make("UI Camera", null, 0f, y, -10f);
		ui.AddComponent<Camera>();
		ui.AddComponent<AspectRatioUICamera>();
		Make("InputManager", null, 0f, 0f).AddComponent<InputManager>().UICamera = ui;
		return ui;
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, or world
	/// coordinates when there is none. The tag defaults to "Untagged".
	/// </summary>
	private static GameObject Make(string name, GameObject parent, float x, float y, float z = 0f, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the Collider so callers can reach its gameObject or cast it back.
	/// </summary>
	private static Collider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	private static TextMesh Text(string name, GameObject parent, float x, float y, string text)
	{
		TextMesh textMesh = Make(name, parent, x, y).AddComponent<TextMesh>();
		textMesh.text = text;
		return textMesh;
	}

	// Sets a script's field the way a scene file does, by the name shown in the editor.
	private static void Wire(Component script, string field, object value)
	{
		// Spaces are removed first, so "Sir Sermy" matches SirSermy. GetField with no flags finds
		// only public instance or static fields.
		script.GetType().GetField(field.Replace(" ", "")).SetValue(script, value);
	}

	private static void Slide(GameObject go, float offScreenX, float offScreenY)
	{
		Transition transition = go.AddComponent<Transition>();
		transition.offScreenX = offScreenX;
		transition.offScreenY = offScreenY;
		// The overshoot is 0.3 only on an axis with an off-screen offset. For example, Slide(go,
		// 0, -5) gives x 0 and y 0.3.
		transition.overShootX = offScreenX == 0f ? 0f : 0.3f;
		transition.overShootY = offScreenY == 0f ? 0f : 0.3f;
	}

	// A Digit with one child for each face; only the first face starts active.
	private static Digit Digits(string name, GameObject parent, float x, params string[] faces)
	{
		// With no faces given, ten faces "0" to "9" are used, so face i shows digit i.
		if (faces.Length == 0)
			faces = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
		GameObject go = Make(name, parent, x, 0f);
		Digit digit = go.AddComponent<Digit>();
		digit.Digits = new GameObject[faces.Length];
		for (int i = 0; i < faces.Length; i++)
		{
			digit.Digits[i] = Text(faces[i], go, 0f, 0f, faces[i]).gameObject;
			digit.Digits[i].SetActive(i == 0);
		}
		return digit;
	}

	// A game-over button slides in from below and shrinks when pressed.
	private static GameObject Button(string name, GameObject parent, float x)
	{
		// All game-over buttons share y -2.5 and differ only in x.
		GameObject button = Make(name, parent, x, -2.5f);
		Box(button, 1f, 1f, 0.5f, false);
		button.AddComponent<MeshRenderer>();
		Slide(button, 0f, -5f);
		button.AddComponent<GameOverButton>();
		return button;
	}

	private static GameObject PanelButton(string tag, GameObject panel, float x)
	{
		// The name is also the tag, which is how the panel's buttons can be told apart. They sit
		// at y 0.36.
		GameObject button = Make(tag, panel, x, 0.36f, 0f, tag);
		Box(button, 0.8f, 0.3f, 0.5f, false);
		button.AddComponent<MeshRenderer>();
		return button;
	}

	private static GameObject Whale(string name)
	{
		// Tagged Whale. The first box collider is active, and the second, larger one starts off.
		GameObject whale = Make(name, null, 0f, 0f, 0f, "Whale");
		whale.AddComponent<Rigidbody>();
		whale.AddComponent<FixedJoint>();
		Box(whale, 1.5f, 1f, 1f, false);
		// Enabled when the head comes off.
		((BoxCollider)Box(whale, 2f, 1.2f, 1f, false)).enabled = false;
		whale.AddComponent<SpermWhale>();
		GameObject tail = Make("Tail", whale, -1f, 0f);
		tail.AddComponent<HingeJoint>();
		tail.AddComponent<SpermWhaleTail>();
		// The whale is handed to Host.Prefab only after its tail child exists.
		Host.Prefab(whale);
		return whale;
	}

	private static GameObject Trousers(string name)
	{
		// Tagged Player, which InputManager searches for to make a step. Its legs are left
		// Untagged so that search cannot return a leg.
		GameObject trousers = Make(name, null, 0f, 0f, 0f, "Player");
		trousers.AddComponent<Rigidbody>();
		Box(trousers, 1f, 1f, 1f, false);
		Legs(trousers, "Untagged");
		trousers.AddComponent<Player>();
		Host.Prefab(trousers);
		return trousers;
	}

	// Six hinged legs and the ControlPanelPlayer that springs them.
	private static ControlPanelPlayer Legs(GameObject trousers, string tag)
	{
		ControlPanelPlayer legs = trousers.AddComponent<ControlPanelPlayer>();
		for (int i = 0; i < legNames.Length; i++)
		{
			// Worked positions: i 0 (right hip) is at (0.2, -0.6), i 2 (right foot) at (0.2,
			// -1.4), and i 3 (left hip) at (-0.2, -0.6).
			GameObject leg = Make(legNames[i], trousers, i < 3 ? 0.2f : -0.2f, -0.6f - 0.4f * (i % 3), 0f, tag);
			leg.AddComponent<Rigidbody>();
			leg.AddComponent<HingeJoint>();
			Wire(legs, legNames[i], leg);
		}
		return legs;
	}

	// A row of shop slots 3 apart, each with its model and lock.
	private static GameObject Row(string name, float y, GameObject shopCamera, string[] names, int[] prices)
	{
		GameObject row = Make(name, null, 0f, y);
		row.AddComponent<Characters>().UICamera = shopCamera;
		for (int i = 0; i < names.Length; i++)
		{
			// Slot i is at x 3i, so 12 slots span 0 to 33. The model is the slot's first child, as
			// CharacterSelect's GetChild(0) expects.
			GameObject slot = Make(names[i], row, 3f * i, 0f, 0f, "Character");
			Box(slot, 2f, 2f, 2f, false);
			GameObject model = Make(names[i] + " Model", slot, 0f, 0f);
			model.AddComponent<MeshRenderer>();
			CharacterModel character = model.AddComponent<CharacterModel>();
			character.Name = names[i];
			character.Price = prices[i];
			// The lock sits below and in front of the model.
			character.Lock = Make("Lock", model, 0f, -0.5f, -0.5f);
			character.Lock.AddComponent<MeshRenderer>();
		}
		return row;
	}

	private static GameObject Selector(string name, float y)
	{
		GameObject selector = Make(name, null, 0f, y, 0.8f);
		selector.AddComponent<SphereCollider>().isTrigger = true;
		return selector;
	}
}
