/*
 * Builds the single-player scene in one Build call whose order matters: shared managers first,
 * then pools, road pieces and their spawners, the rider, pickups, cameras, the UI windows, and
 * GameManager last. The helpers at the top make objects, set local positions, tag them, give them
 * a timer or fill a PoolManager. Fields are wired by name through Kit.Set or Wire.Set, and several
 * objects go to more than one component. For example, the road pools reach RoadManager, the
 * ObjectSpots and GameManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the SinglePlayer scene in code, as its scene file would: the managers, the road with its
/// pieces and pools, the rider "Player", the pickups, the cameras and every window (main menu open,
/// game UI and windows closed). A button press is typed as a `call` on the object holding its method
/// (`call MainMenu MainMenu.Play`, `call GameManager GameManager.Revive`, `call ReviveWindow ReviveWindow.Quit`).
/// </summary>
public static class SinglePlayerScene
{
	static GameObject Go(string name, GameObject parent = null, bool active = true) { return Kit.Make(name, parent, active); }
	static Text T(string name, GameObject parent, string text = "") { return Kit.Text(name, parent, text); }

	/// <summary>
	/// Sets the position relative to the parent and returns the same object, so the call can nest
	/// inside a Kit.Set argument list.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An object the rider can run into, told apart by its tag (or, for CroachableBoard, its name).</summary>
	static GameObject Thing(string name, string tag, GameObject parent, bool moves = false)
	{
		// The pooled road objects pass true for moves. The lane objects of ObjectManager and
		// RandomVehicle leave it false and sit under a road piece that has its own Move.
		GameObject go = Go(name, parent);
		go.tag = tag;
		if (moves)
			go.AddComponent<Move>();
		return go;
	}

	/// <summary>Hides itself after seconds (popups, effects).</summary>
	static GameObject Timed(GameObject go, float seconds)
	{
		Wire.Set(go.AddComponent<ObjectTimer>(), "_duration", seconds);
		return go;
	}

	/// <summary>A PoolManager named name holding count objects made under it, inactive until pooled.</summary>
	static PoolManager Pool(string name, int count, Func<GameObject, GameObject> make)
	{
		// make gets the pool's own GameObject as parent, and each result is then deactivated
		// whatever state make left it in. For example, BreakPool ends up with four inactive Break
		// children, each with a 1 s timer.
		PoolManager pool = Kit.Add<PoolManager>(name);
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++) {
			objects[i] = make(pool.gameObject);
			objects[i].SetActive(false);
		}
		Wire.Set(pool, "_objects", objects);
		return pool;
	}

	/// <summary>One of each, per lane (x = -1, 0, 1).</summary>
	static GameObject[] Lanes(Func<GameObject> make)
	{
		GameObject[] lanes = new GameObject[3];
		for (int i = 0; i < 3; i++)
			lanes[i] = At(make(), i - 1, 0, 0);
		return lanes;
	}

	/// <summary>Objects prefix+first .. prefix+(first+count-1) under parent, inactive (store levels).</summary>
	static GameObject[] Marks(string prefix, int first, int count, GameObject parent)
	{
		GameObject[] marks = new GameObject[count];
		for (int i = 0; i < count; i++)
			marks[i] = Go(prefix + (first + i), parent, false);
		return marks;
	}

	static Transform Pickup<T>(string name, string tag) where T : RandomPickup
	{
		// The pickup is built inactive, given Move and a Body child wired as _body. Can and Magnet
		// stay Untagged, so only Chest, Screw and PocketStar carry a tag of their own.
		T pickup = Kit.Add<T>(name, null, false);
		pickup.tag = tag;
		pickup.gameObject.AddComponent<Move>();
		Wire.Set(pickup, "_body", Go(name + "Body", pickup.gameObject).transform);
		return pickup.transform;
	}

	public static void Build()
	{
		// Managers (Awake/OnEnable run in this order).
		Kit.Common();
		PushNotificationManager push = Kit.Add<PushNotificationManager>("PushNotificationManager");
		// Kit.Common has just made CachedData at the root, so it can be found by name here and
		// given the push manager.
		Wire.Set(GameObject.Find("CachedData").GetComponent<CachedData>(), "_pushNotificationManager", push);
		Kit.Add<AdsManager>("AdsManager");
		ChartboostManager chartboost = Kit.Add<ChartboostManager>("ChartboostManager");
		Kit.Add<WarpStone>("WarpStone");
		FBScripts fb = Kit.Add<FBScripts>("FBScripts");
		Kit.Add<WindowManager>("WindowManager");
		Kit.Add<CharacterManager>("CharacterManager");
		MissionManager missions = Kit.Add<MissionManager>("MissionManager");

		// Pools: effects and score popups, and the road objects (each moves toward the rider).
		PoolManager breaks = Pool("BreakPool", 4, p => Timed(Go("Break", p), 1f));
		PoolManager score200 = Pool("Score200Pool", 3, p => Timed(Kit.TextMesh("Score200", p, "+200").gameObject, 1f));
		PoolManager score300 = Pool("Score300Pool", 3, p => Timed(Kit.TextMesh("Score300", p, "+300").gameObject, 1f));
		PoolManager harmful = Pool("HarmfulPool", 4, p => {
			GameObject go = Thing("Harmful", "Harmful", p, true);
			Wire.Set(go.AddComponent<ObjectEnabler>(), "_object", new[] { Go("Barrel", go), Go("Cone", go), Go("Rock", go) });
			return go;
		});
		PoolManager coins = Pool("CoinPool", 6, p => Thing("Coin", "Coin", p, true));
		PoolManager boards = Pool("BoardPool", 3, p => Thing("CroachableBoard", "Untagged", p, true));
		// The order is used below: the two ObjectSpots on Road4 take indexes 0 and 1, harmful and
		// coins. Boards reach only RoadManager and GameManager, which get the whole array.
		PoolManager[] roadPools = { harmful, coins, boards };

		// The road: four pieces of 30 m, each ending at its Extender.
		RoadManager roadManager = Kit.Add<RoadManager>("RoadManager");
		Road[] roads = new Road[4];
		for (int r = 0; r < roads.Length; r++) {
			Road road = roads[r] = Kit.Add<Road>("Road" + (r + 1));
			GameObject g = road.gameObject;
			g.AddComponent<Move>();
			// Pieces start at z = -10, 20, 50 and 80. Each Extender at local z 30 lands at 20, 50,
			// 80 and 110, so every piece ends where the next one begins.
			At(g, 0, 0, -10 + 30 * r);
			road._extender = At(Go("Extender", g), 0, 0, 30).transform;
			// Only Road1 is marked _initialRoad. The pieces get empty obstacle and ramp arrays,
			// plus one building on each side at x = ±4, halfway along.
			Kit.Set(road, "_obstacle", new GameObject[0], "_ramp", new GameObject[0], "_initialRoad", r == 0,
				"_buildingLeft", new[] { At(Go("BuildingLeft", g), -4, 0, 15) }, "_buildingRight", new[] { At(Go("BuildingRight", g), 4, 0, 15) });
		}
		// ObjectManager rides on Road2 at its midpoint, world z 35. It gets a harmful object, a
		// ramp and a CroachableBoard in each lane, and six three-character _orders strings.
		ObjectManager objects = Kit.Add<ObjectManager>("ObjectManager", roads[1].gameObject);
		At(objects.gameObject, 0, 0, 15);
		Kit.Set(objects, "_obstacle", Lanes(() => Thing("Harmful", "Harmful", objects.gameObject)),
			"_ramp", Lanes(() => Thing("Ramp", "Ramp", objects.gameObject)),
			"_hiObstacle", Lanes(() => Thing("CroachableBoard", "Untagged", objects.gameObject)),
			"_orders", new[] { "a c", "ab ", "cba", " bc", "c a", "aca" }, "ID", "");
		// RandomVehicle rides on Road3 at world z 65, with a truck, a car and a coin row in each
		// lane.
		RandomVehicle vehicles = Kit.Add<RandomVehicle>("RandomVehicle", roads[2].gameObject);
		At(vehicles.gameObject, 0, 0, 15);
		Kit.Set(vehicles, "_truck", Lanes(() => Thing("Truck", "Truck", vehicles.gameObject)),
			"_car", Lanes(() => Thing("Car", "Car", vehicles.gameObject)),
			"_coinStraight", Lanes(() => {
				// Each coin sits on its own spot, which pools it back into its place whenever the row comes round.
				GameObject row = Go("CoinStraight", vehicles.gameObject);
				// The three spots of a row sit at z -3, 0 and 3. Each is a one-coin PoolManager
				// that its own ObjectSpot points back at. Unlike coins made by Pool, these coins
				// are left active when built.
				for (int i = 0; i < 3; i++) {
					PoolManager spot = Kit.Add<PoolManager>("CoinSpot", row);
					Wire.Set(spot, "_objects", new[] { Thing("Coin", "Coin", At(spot.gameObject, 0, 0, 3 * i - 3)) });
					Wire.Set(spot.gameObject.AddComponent<ObjectSpot>(), "_pool", spot);
				}
				return row;
			}));
		// Two more spots on Road4, at local z 10 and 20 (world 90 and 100), draw from the harmful
		// pool and the coin pool.
		for (int i = 0; i < 2; i++) {
			ObjectSpot spot = Kit.Add<ObjectSpot>("ObjectSpot", roads[3].gameObject);
			At(spot.gameObject, 0, 0, 10 + 10 * i);
			Wire.Set(spot, "_pool", roadPools[i]);
		}
		// The spawn point is a root object at z 100 with no Move, not a child of any road piece.
		Kit.Set(roadManager, "_roads", roads, "_pools", roadPools, "_spawnPoint", At(Go("SpawnPoint"), 0, 0, 100).transform);

		// The rider.
		GameObject player = Go("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		Animator riderAnim = player.AddComponent<Animator>();
		riderAnim.enabled = false; // MainMenu.Play starts it
		PlayerControl control = player.AddComponent<PlayerControl>();
		InputManager input = player.AddComponent<InputManager>();
		PlayerAnimation animation = player.AddComponent<PlayerAnimation>();
		// Helmet1 to Helmet5 start inactive under the rider. The first is the current helmet, and
		// all five form the list.
		GameObject[] helmets = Marks("Helmet", 1, 5, player);
		// PlayerAnimation gets both score pools, the InputManager on the same object and a point 2
		// m up and 1 m ahead of the rider.
		Kit.Set(animation, "_anim", riderAnim, "_helmet", helmets[0], "_helmets", helmets, "_input", input,
			"_score200", score200, "_score300", score300, "_score3DPos", At(Go("Score3DPos", player), 0, 2, 1).transform);

		// Pickups placed ahead on each run; the metre trigger that steps ahead each time the rider passes it.
		Transform[] pickups = { Pickup<Can>("Can", "Untagged"), Pickup<Magnet>("Magnet", "Untagged"),
			Pickup<RandomPickup>("Chest", "Chest"), Pickup<RandomPickup>("Screw", "Screw"), Pickup<RandomPickup>("PocketStar", "PocketStar") };
		// MeterScorer starts 1 m ahead and has Move. Its MeterPoint is a root object 2 m ahead
		// with no Move.
		MeterScorer meter = Kit.Add<MeterScorer>("MeterScorer");
		meter.gameObject.AddComponent<Move>();
		At(meter.gameObject, 0, 0, 1);
		Wire.Set(meter, "_point", At(Go("MeterPoint"), 0, 0, 2).transform);

		CameraControl camera = Kit.Add<CameraControl>("MainCamera");
		// The camera starts 3 m up and 6 m behind the origin, with the rider as _target.
		At(camera.gameObject, 0, 3, -6);
		Kit.Set(camera, "_target", player.transform, "_pointY", 3f, "_moveSpeed", 10f);
		GameObject chestCamera = Go("ChestCamera", null, false);

		// UI: the main canvas with the menu, the game UI and the windows.
		GameObject canvas = Go("Canvas");
		MainMenu menu = Kit.Add<MainMenu>("MainMenu", canvas);
		GameObject m = menu.gameObject;
		// The two helmet Texts are kept in locals because they are wired twice: singly here, and
		// again inside _helmetText below.
		Text menuHelmet = T("HelmetText", m), miniHelmet = T("MiniHelmetText", m);
		Kit.Set(menu, "_level", T("LevelText", m), "_plaster", T("PlasterText", m), "_miniPlaster", T("MiniPlasterText", m),
			"_helmet", menuHelmet, "_miniHelmet", miniHelmet, "_warpStone", T("WarpStoneText", m), "_miniWarpStone", T("MiniWarpStoneText", m), "_anim", riderAnim);

		GameObject gameUI = Go("GameUI", canvas); // GameManager.Start closes it
		Text scoreText = T("ScoreText", gameUI, "0"), hiScoreText = T("HiScoreText", gameUI), coinsText = T("CoinsText", gameUI, "0"), meterText = T("MeterText", gameUI);
		Slider hiScoreSlider = Kit.Add<Slider>("HiScoreSlider", gameUI);
		Image doubleScoreSlider = Kit.Image("DoubleScoreSlider", gameUI);
		// The double-score slider and text start hidden. GameManager gets the slider's object and
		// its Image as separate fields.
		doubleScoreSlider.gameObject.SetActive(false);
		GameObject doubleScoreText = Go("DoubleScoreText", gameUI, false);
		doubleScoreText.AddComponent<Text>().text = "Double Score!";
		GameObject starBoostButton = Kit.Button("StarBoostButton", gameUI).gameObject;
		GameObject pauseButton = Kit.Button("PauseButton", gameUI).gameObject;
		ScoreCompare compare = Kit.Add<ScoreCompare>("ScoreCompare", gameUI);
		GameObject friend = Go("FriendToBeat", compare.gameObject, false);
		Kit.Set(compare, "_text", T("CompareText", compare.gameObject, "0"), "_image", Kit.Image("FriendPicture", Go("FriendFrame", friend)));

		GameObject debugPanel = Go("DebugPanel", canvas, false);
		GameObject startTips = Go("StartTips", canvas, false);
		// StartTips is timed to 3 s and shows the shared tip list. MainMenu gets it as the only
		// _playToOpen window.
		Kit.Set(Timed(startTips, 3f).AddComponent<TipsOnStartGame>(), "_tips", Kit.Tips, "_tipsText", T("StartTipText", startTips));

		GameObject gameOver = Go("GameOverWindow", canvas, false);
		T("GameOverText", gameOver, "Game Over");
		GameObject giftButton = Kit.Button("GiftButton", gameOver).gameObject;
		ReviveWindow revive = Kit.Add<ReviveWindow>("ReviveWindow", canvas, false);
		Kit.Set(revive, "_countdownText", T("ReviveCountdownText", revive.gameObject), "_seconds", 5f);
		T("ReviveText", revive.gameObject, "Use a plaster to ride on?");
		GameObject countdownResume = Go("CountdownResume", canvas, false), countdownRevive = Go("CountdownRevive", canvas, false);
		GameObject pause = Go("PauseWindow", canvas, false);
		pause.AddComponent<OnEnableOrDisableTick>();
		T("PausedText", pause, "Paused");
		GameObject tutorial = Timed(Go("TutorialWindow", canvas, false), 5f);
		T("TutorialText", tutorial, "Swipe up to jump, down to lean back, left or right for tricks; tilt to change lanes; double tap for a helmet.");
		GameObject reachLevel = Go("ReachLevelWindow", canvas, false);
		T("ReachLevelText", reachLevel, "Reach mission level 3 to race online");
		GameObject levelUp = Go("LevelUpWindow", canvas, false);
		levelUp.AddComponent<LevelUpSound>();
		T("LevelUpText", levelUp, "Level Up!");

		// Missions: the list (shown on pause) and the message when a goal is met.
		GameObject missionsWindow = Go("MissionsWindow", canvas, false);
		GameObject message = Timed(Go("MissionMessage", canvas, false), 3f);
		Kit.Set(missions, "_missionMessagePanel", message, "_levelUp", levelUp, "_missionMessage", T("MissionMessageText", message),
			"_missionLevel", T("MissionLevelText", missionsWindow));
		// Field names are built from n, so n = 2 wires _list2, _list2Text, _logo2 and _check2.
		// Each check starts inactive.
		for (int n = 1; n <= 3; n++) {
			GameObject list = Go("Mission" + n, missionsWindow);
			Kit.Set(missions, "_list" + n, list, "_list" + n + "Text", T("Mission" + n + "Text", list),
				"_logo" + n, Go("Mission" + n + "Logo", list), "_check" + n, Go("Mission" + n + "Check", list, false));
		}

		// Store and shops.
		StoreManager store = Kit.Add<StoreManager>("StoreWindow", canvas, false);
		GameObject s = store.gameObject;
		s.AddComponent<OnEnableOrDisableTick>();
		GameObject coinShop = Go("CoinShopWindow", canvas, false), plasterShop = Go("PlasterShopWindow", canvas, false), helmetShop = Go("HelmetShopWindow", canvas, false);
		// The store level marks are CanLevel5 to CanLevel11 and MagnetLevel5 to MagnetLevel11
		// (seven each), plus PocketStarLevel1 to PocketStarLevel4, all inactive under the store.
		Kit.Set(store, "_sodaCan", Marks("CanLevel", 5, 7, s), "_magnet", Marks("MagnetLevel", 5, 7, s), "_pocketStar", Marks("PocketStarLevel", 1, 4, s),
			"_mainMenu", menu, "_coins", T("StoreCoinsText", s), "_helmetCount", T("StoreHelmetText", s), "_cap", T("StoreScrewText", s),
			"_storeMenu", s, "_coinAndScrewShop", coinShop, "_plasterScrewShop", plasterShop, "_helmetCoinShop", helmetShop);
		for (int n = 1; n <= 3; n++) {
			Button skip = Kit.Button("Skip" + n + "Button", s);
			// These names have no leading underscore: n = 1 sets skipButton1 and skip1, the Text
			// on that button.
			Kit.Set(store, "skipButton" + n, skip, "skip" + n, T("Skip" + n + "Text", skip.gameObject));
		}
		GameObject doubleScoreButton = Kit.Button("DoubleScoreButton", coinShop).gameObject;
		IAPManager iap = Kit.Add<IAPManager>("IAPManager");
		Kit.Set(iap, "_button", Kit.Button("TestItemButton", coinShop).gameObject, "_button2", Kit.Button("BuyOnceButton", coinShop).gameObject,
			"_doubleScoreButton", doubleScoreButton, "_main", menu);
		// Each count is shown in three windows. Coins appear in the menu and the coin and helmet
		// shops, screws in the menu and the coin and plaster shops, and helmets in both menu texts
		// and the helmet shop. _playToClose lists four windows.
		Kit.Set(menu, "_store", store,
			"_coinText", new[] { T("MenuCoinsText", m), T("CoinShopCoinsText", coinShop), T("HelmetShopCoinsText", helmetShop) },
			"_screwText", new[] { T("MenuScrewText", m), T("CoinShopScrewText", coinShop), T("PlasterShopScrewText", plasterShop) },
			"_helmetText", new[] { menuHelmet, miniHelmet, T("HelmetShopCountText", helmetShop) },
			"_playToClose", new[] { m, gameOver, pause, missionsWindow }, "_playToOpen", new[] { startTips });

		// Character selection: five riders on a strip (Content) scrolled so the focused one sits at x = 0.
		CharacterSelection characters = Kit.Add<CharacterSelection>("CharacterWindow", canvas, false);
		GameObject c = characters.gameObject;
		RectTransform content = Go("Content", c).AddComponent<RectTransform>();
		string[] riders = { "GreenBoy", "RedBoy", "BlueBoy", "PinkGirl", "YellowGirl" };
		Transform[] slots = new Transform[5];
		Text[] selectTexts = new Text[5];
		Image[] selectImages = new Image[5];
		SelectionAnimation[] poses = new SelectionAnimation[5];
		for (int i = 0; i < 5; i++) {
			// Slot i sits at x = -4i, while rider i sits at x = 4i on Content. Moving Content to a
			// slot's x puts that rider at 0: for BlueBoy (i = 2), Content goes to -8 and the model
			// at 8 lands on 0.
			slots[i] = At(Go("Slot" + (i + 1), c), -4 * i, 0, 0).transform;
			At(Go("Focuser" + (i + 1), content.gameObject), 4 * i, 0, 0);
			GameObject model = At(Go(riders[i], content.gameObject), 4 * i, 0, 0);
			poses[i] = model.AddComponent<SelectionAnimation>();
			Wire.Set(poses[i], "_anim", model.AddComponent<Animator>());
			selectImages[i] = Kit.Image("Select" + riders[i] + "Button", c);
			// Each select button is an Image with a SELECT Text. Both go in as arrays indexed like
			// riders.
			selectTexts[i] = T(riders[i] + "SelectText", selectImages[i].gameObject, "SELECT");
		}
		// Only the RedBoy and YellowGirl locks get a Text. The BlueBoy and PinkGirl locks are bare
		// objects.
		GameObject redLock = Go("RedBoyLock", c), yellowLock = Go("YellowGirlLock", c);
		Kit.Set(characters, "_content", content, "_pos", slots, "_next", Kit.Button("NextButton", c), "_previous", Kit.Button("PreviousButton", c),
			"_buttonText", selectTexts, "_buttonImage", selectImages, "_anim", poses, "_coin", T("CharCoinsText", c), "_screw", T("CharScrewText", c),
			"_color", new Color(1f, 0.8f, 0f), "_selectColor", new Color(0.2f, 0.8f, 0.2f), "_unSelectColor", new Color(0.5f, 0.5f, 0.5f),
			"_store", s, "_storeEnable", new[] { s }, "_storeDisable", new[] { c },
			"_redBoyLock", redLock, "_yellowGirlLock", yellowLock, "_blueBoyLock", Go("BlueBoyLock", c), "_pinkGirlLock", Go("PinkGirlLock", c),
			"_redLockText", T("RedLockText", redLock), "_yellowLockText", T("YellowLockText", yellowLock));
		Wire.Set(Kit.Add<CharacterSelector>("CharacterSelector", c), "_char", characters);

		// Leaderboard: the Facebook tab (friends' rows) and the world tab (rows from the score server).
		LeaderboardOrganizer board = Kit.Add<LeaderboardOrganizer>("LeaderboardWindow", canvas, false);
		GameObject b = board.gameObject;
		b.AddComponent<LeaderboardData>();
		// Both tabs start inactive. The Facebook tab gets a name Text and a score Text per row,
		// and the world tab gets five PVPLeaderboardElement rows with empty IDs.
		LB_Element facebookTab = Kit.Add<LB_Element>("FacebookTab", b, false);
		WorldScores worldTab = Kit.Add<WorldScores>("WorldTab", b, false);
		Text[] friendNames = new Text[5], friendScores = new Text[5];
		PVPLeaderboardElement[] worldRows = new PVPLeaderboardElement[5];
		for (int i = 0; i < 5; i++) {
			string n = string.Empty + (i + 1);
			GameObject row = Go("FriendRow" + n, facebookTab.gameObject);
			friendNames[i] = T("FriendName" + n, row);
			friendScores[i] = T("FriendScore" + n, row);
			worldRows[i] = Kit.Add<PVPLeaderboardElement>("WorldRow" + n, worldTab.gameObject);
			GameObject w = worldRows[i].gameObject;
			Kit.Set(worldRows[i], "_pic", Kit.Image("WorldPicture" + n, w), "_name", T("WorldName" + n, w), "_score", T("WorldScore" + n, w), "_ID", "");
		}
		Kit.Set(facebookTab, "_names", friendNames, "_scores", friendScores);
		Kit.Set(worldTab, "_url", Scenes.WorldScoresUrl, "_rows", worldRows);
		// The tab objects and their button texts line up by index, Facebook first.
		Kit.Set(board, "_leaderboard", new[] { facebookTab.gameObject, worldTab.gameObject }, "fb", facebookTab,
			"_lightBlue", new Color(0.4f, 0.7f, 1f), "_white", Color.white,
			"_buttonText", new[] { T("FacebookTabText", b, "Facebook"), T("WorldTabText", b, "World") });

		// The treasure chest has its own canvas: opening it hides the main one.
		GameObject chestCanvas = Go("ChestCanvas");
		RandomGift gift = Kit.Add<RandomGift>("ChestWindow", chestCanvas, false);
		GameObject cw = gift.gameObject;
		GameObject doubled = Go("Doubled", cw);
		doubled.AddComponent<Text>().text = "Doubled!";
		// The chest window gets the main canvas and each of its own child objects: the screw,
		// plaster and coin gifts, both flags, the chest model and the popper.
		Kit.Set(gift, "_text", T("ChestText", cw), "_openButton", Kit.Button("OpenChestButton", cw).gameObject,
			"_closeButton", Kit.Button("CloseChestButton", cw).gameObject, "_watchButton", Kit.Button("WatchAdButton", cw).gameObject,
			"_doubled", doubled, "_mainCanvas", canvas, "_screw", Go("ScrewGift", cw), "_plaster", Go("PlasterGift", cw), "_coin", Go("CoinGift", cw),
			"_britishFlag", Go("BritishFlag", cw), "_germanistFlag", Go("GermanistFlag", cw), "_chest", Go("ChestModel", cw), "_popper", Go("Popper", cw));

		// The game manager last: its Start runs after every other object's.
		GameManager game = Kit.Add<GameManager>("GameManager");
		// These public fields are assigned directly, and the private ones below go through Kit.Set
		// by name.
		game._switchSpeed = 0.1f;
		game._baseAngle = 0.3f;
		game._speed = 20f;
		game._gameSpeedUp = 0.01f;
		game._objectSpawnTime = 3f;
		// GameManager receives most objects made above: the debug panel's six Texts, each window,
		// both cameras, the rider, its PlayerControl, the road pools as _roadObjects, BreakPool,
		// the pickups and the world tab. _closeOnPause holds the pause button, and _openOnPause
		// holds the pause and missions windows.
		Kit.Set(game, "debug", meterText, "_scoreText", scoreText, "_highScoreText", hiScoreText, "_coinsText", coinsText,
			"_sensitivityText", T("SensitivityText", debugPanel), "_switchSpeedText", T("SwitchSpeedText", debugPanel),
			"_speedText", T("SpeedText", debugPanel), "_speedUpText", T("SpeedUpText", debugPanel),
			"_gameSpeedText", T("GameSpeedText", debugPanel), "_spawnTimeText", T("SpawnTimeText", debugPanel),
			"_reachLevel5", reachLevel, "_gameOverWindow", gameOver, "_reviveWindow", revive.gameObject, "_chestWindow", cw,
			"_gameUI", gameUI, "_chestCamera", chestCamera, "_mainCamera", camera.gameObject,
			"_doubleScoreSliderObj", doubleScoreSlider.gameObject, "_doubleScoreSlider", doubleScoreSlider, "_doubleScoreText", doubleScoreText,
			"_playerObj", player, "_giftButton", giftButton, "_starBoostButton", starBoostButton, "_tutorial", tutorial,
			"_countdownResume", countdownResume, "_countdownRevive", countdownRevive, "_levelUp", levelUp,
			"_closeOnPause", new[] { pauseButton }, "_openOnPause", new[] { pause, missionsWindow },
			"_roadObjects", roadPools, "_break", breaks, "_player", control, "_randomPickup", pickups,
			"_hiScoreSlider", hiScoreSlider, "_missions", missions, "_fb", fb, "_chartboost", chartboost, "_worldScore", worldTab);
	}
}
