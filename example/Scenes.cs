/*
 * Builds the Title, Launcher, Multiplayer and Reset scenes and the six race prefabs in code.
 * RegisterAll hands each builder to Host or PhotonNetwork under its name. Every scene builder
 * starts with Kit.Common, so the shared managers exist before the scene's own objects. Fields are
 * wired through Kit.Set by name, and no button here gets a click listener, so presses are typed as
 * call commands.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Builds each scene in code as its scene file would, and the prefabs the race instantiates.</summary>
public static class Scenes
{
	/// <summary>
	/// RegisterAll starts the world score server on this value, and the SinglePlayer scene gives
	/// the same constant to its world tab as _url, so both always use one address.
	/// </summary>
	public const string WorldScoresUrl = "http://worldscores.local";

	// The race prefabs, registered with PhotonNetwork under the names PhotonGameManager's fields carry.
	public const string Map = "Map", Result = "Result", Rider = "Player", ReadySetGo = "ReadySetGo", Projectile = "Projectile", NetworkGame = "NetworkGame";

	/// <summary>Obstacle choices 1 to 8 of a lane; 7 and 8 block it.</summary>
	static readonly string[] Obstacles = { "SmallBoard", "Cone", "CroachableBoard", "Slowdowner", "Forwarder", "Fronte", "TallBoard", "Truck" };

	/// <summary>
	/// Program.Main calls this before it loads "Title", so every scene name and prefab name is
	/// registered before any builder runs. The score server is started here once for the whole run,
	/// not once per scene.
	/// </summary>
	public static void RegisterAll()
	{
		Host.RegisterScene("Title", Title);
		Host.RegisterScene("SinglePlayer", SinglePlayerScene.Build);
		Host.RegisterScene("Launcher", Launcher);
		Host.RegisterScene("Multiplayer", Multiplayer);
		Host.RegisterScene("Reset", Reset);
		PhotonNetwork.RegisterPrefab(Map, BuildMap);
		PhotonNetwork.RegisterPrefab(Result, BuildResult);
		PhotonNetwork.RegisterPrefab(Rider, BuildRider);
		PhotonNetwork.RegisterPrefab(ReadySetGo, BuildReadySetGo);
		PhotonNetwork.RegisterPrefab(Projectile, BuildProjectile);
		PhotonNetwork.RegisterPrefab(NetworkGame, BuildNetworkGame);
		Leaderboard.WorldScoreServer.Start(WorldScoresUrl);
	}

	/// <summary>The opening screen: a tip and the Play button ("PlayButton": GotoMain.MainGo).</summary>
	static void Title()
	{
		Kit.Common();
		GameObject canvas = Kit.Make("Canvas");
		TipsOnStartGame tips = Kit.Add<TipsOnStartGame>("TitleTips", canvas);
		// TitleTips gets the same tip list as the loading screen, and its Text is made as
		// TitleTips' own child.
		Kit.Set(tips, "_tips", Kit.Tips, "_tipsText", Kit.Text("TitleTipText", tips.gameObject));
		Kit.Button("PlayButton", canvas).gameObject.AddComponent<GotoMain>();
	}

	/// <summary>Before a race: the item window "ItemWindow" (PhotonUseableItem, kept into the race) and "PlayButton" (Launcher.Connect).</summary>
	static void Launcher()
	{
		Kit.Common();
		PhotonUseableItem items = Kit.Add<PhotonUseableItem>("ItemWindow");
		GameObject window = items.gameObject;
		Kit.Set(items, "_gettingReadyWindow", Kit.Make("GettingReadyWindow", window, false),
			"_coin", Kit.Text("CoinText", window), "_screw", Kit.Text("ScrewText", window), "_stoneCount", Kit.Text("StoneText", window));
		// Nothing is attached to these five buttons, so a press can only be typed as a call on
		// some other object.
		foreach (string button in new[] { "HelmetButton", "SodaButton", "ProjectileButton", "ClearButton", "CloseButton" })
			Kit.Button(button, window);
		GameObject canvas = Kit.Make("Canvas");
		// Launcher here is the component type, not this method. It sits on the Play button, so a
		// call on PlayButton finds it there.
		Kit.Button("PlayButton", canvas).gameObject.AddComponent<Launcher>();
	}

	/// <summary>The race: PhotonGameManager, the standings, the pre-race UI "GameUI" and computer riders "AI" and "AI2".</summary>
	static void Multiplayer()
	{
		Kit.Common();
		// Prefabs is inactive, so every placeholder under it is inactive in the hierarchy.
		// Commands.Rider skips this "Player", and Commands.Find prefers any active object with the
		// same name.
		GameObject prefabs = Kit.Make("Prefabs", null, false);
		GameObject canvas = Kit.Make("Canvas");

		GameObject gameUI = Kit.Make("GameUI", canvas);
		GameObject waiting = Kit.Make("WaitingWindow", gameUI);
		Kit.Text("WaitingText", waiting, "Waiting for riders...");
		Image[] pictures = { Kit.Image("PlayerPic1", waiting), Kit.Image("PlayerPic2", waiting), Kit.Image("PlayerPic3", waiting) };
		PhotonRandomAvatar avatar = Kit.Add<PhotonRandomAvatar>("RandomAvatar", waiting);
		Kit.Set(avatar, "_avatar", Kit.Sprites("Avatar", 4), "_pic", avatar.gameObject.AddComponent<Image>());

		GameObject standings = Kit.Make("Standings", canvas);
		Transform[] places = new Transform[3];
		// Place1 to Place3 start inactive and get _target 1 to 3, while the PlaceMarkers below get
		// 0 to 2. Their Transforms reach the detector as _pics in the same order.
		for (int i = 0; i < 3; i++) {
			PhotonSidePics side = Kit.Add<PhotonSidePics>("Place" + (i + 1), standings, false);
			Kit.Set(side, "_pic", side.gameObject.AddComponent<Image>(), "_botPic", Kit.Sprites("Bot", 4), "_target", i + 1);
			places[i] = side.transform;
		}

		PhotonGameManager manager = Kit.Add<PhotonGameManager>("PhotonGameManager");
		manager.playerPrefab = Kit.Make(Rider, prefabs);
		manager._map = Kit.Make(Map, prefabs);
		manager._readySetGo = Kit.Make(ReadySetGo, prefabs);
		manager._gameResult = Kit.Make(Result, prefabs);
		manager._networkGame = Kit.Make(NetworkGame, prefabs);
		GameObject projectile = Kit.Make(Projectile, prefabs);
		// AI rides at x = 1 and AI2 at x = 0. Both get the same Projectile placeholder as their
		// fireball.
		manager._AI = BuildAI("AI", 1, projectile);
		manager._AI2 = BuildAI("AI2", 0, projectile);
		Kit.Set(manager, "_waitingWindow", waiting, "_images", pictures);

		// The detector starts with three empty rider slots and an empty position list. Each
		// PlaceMarker is a trigger that points back at it.
		PhotonPlaceDetect detect = Kit.Add<PhotonPlaceDetect>("PlaceDetect");
		detect._player = new Transform[3];
		detect._sortedPos = new System.Collections.Generic.List<float>();
		Kit.Set(detect, "_pics", places);
		for (int i = 0; i < 3; i++) {
			PhotonPlaceAssigner marker = Kit.Add<PhotonPlaceAssigner>("PlaceMarker" + i);
			marker.gameObject.AddComponent<Collider>().isTrigger = true;
			Kit.Set(marker, "_detector", detect, "_target", i);
		}
	}

	/// <summary>Wipes every saved value ("ResetAll").</summary>
	static void Reset()
	{
		Kit.Common();
		Kit.Add<ResetAll>("ResetAll");
	}

	/// <summary>A computer rider, inactive until PhotonGameManager.EnableAI; its parts are named after it (AIBody, AIModel, AISensor...).</summary>
	static GameObject BuildAI(string name, float lane, GameObject projectile)
	{
		// Built inactive, tagged AI, standing at x = lane and y = 5. PhotonGameManager holds it
		// through _AI or _AI2.
		GameObject ai = Kit.Make(name, null, false);
		ai.tag = "AI";
		ai.transform.position = new Vector3(lane, 5, 0);
		PhotonAIManager manager = ai.AddComponent<PhotonAIManager>();
		ai.AddComponent<PhotonView>();
		ai.AddComponent<Collider>();
		GameObject body = Kit.Make(name + "Body", ai);
		// Five character variants sit under the body, each with an inactive helmet and a 128 x 128
		// skin, so index i of _character, _helmets and _bikeSkin belongs to the same variant.
		GameObject[] characters = new GameObject[5], helmets = new GameObject[5];
		Texture2D[] skins = new Texture2D[5];
		for (int i = 0; i < 5; i++) {
			characters[i] = Kit.Make(name + "Character" + i, body);
			helmets[i] = Kit.Make(name + "Helmet" + i, characters[i], false);
			skins[i] = new Texture2D(128, 128);
		}
		// Each literal keeps its own type: 11 goes in as an int, while 10f and 20f go in as
		// floats. The speed effect starts inactive.
		Kit.Set(manager, "_fireball", projectile, "_speedEffect", Kit.Make(name + "SpeedEffect", ai, false), "_body", body.transform,
			"_rBody", ai.AddComponent<Rigidbody>(), "_canDuration", 11, "_backSpawn", BackSpawn(name, ai),
			"_character", characters, "_bikeSkin", skins, "_bikeMaterial", new Material(), "_fallSpeed", 10f, "_jumpDecrease", 20f);

		PhotonAIAnimation animation = Kit.Add<PhotonAIAnimation>(name + "Model", body);
		Kit.Set(animation, "_player", manager, "_anim", animation.gameObject.AddComponent<Animator>(), "_helmet", helmets[0], "_helmets", helmets);

		// The side sensors sit 1 m left and right of the rider, and the front sensor sits 5 m
		// ahead. All three get trigger colliders, and the front one is given both side sensors and
		// the AI manager.
		PhotonAISideSensor left = Kit.Add<PhotonAISideSensor>(name + "LeftSensor", ai), right = Kit.Add<PhotonAISideSensor>(name + "RightSensor", ai);
		left.transform.localPosition = new Vector3(-1, 0, 0);
		right.transform.localPosition = new Vector3(1, 0, 0);
		PhotonAISensor sensor = Kit.Add<PhotonAISensor>(name + "Sensor", ai);
		sensor.transform.localPosition = new Vector3(0, 0, 5);
		foreach (Component c in new Component[] { left, right, sensor })
			c.gameObject.AddComponent<Collider>().isTrigger = true;
		Kit.Set(sensor, "_ai", manager, "_left", left, "_right", right);
		return ai;
	}

	/// <summary>
	/// A child point 2 m behind the rider (local z -2), named after it, for example AIBackSpawn or
	/// RiderBackSpawn.
	/// </summary>
	static Transform BackSpawn(string name, GameObject rider)
	{
		Transform back = Kit.Make(name + "BackSpawn", rider).transform;
		back.localPosition = new Vector3(0, 0, -2);
		return back;
	}

	/// <summary>The road ("Map"): PhotonRoad with five rows ("Group0".."Group4") of three lanes of eight obstacle choices each, and the ground "Road".</summary>
	static GameObject BuildMap()
	{
		GameObject map = Kit.Make(Map);
		PhotonRoad road = map.AddComponent<PhotonRoad>();
		map.AddComponent<PhotonView>();
		GameObject ground = Kit.Make("Road", map);
		ground.tag = "Road";
		ground.AddComponent<Collider>();
		// Three lanes of eight choices per row over five rows gives 5 x 3 x 8 = 120 inactive
		// obstacle objects in one map.
		const int rows = 5;
		PhotonObjectGroup[] groups = new PhotonObjectGroup[rows];
		GameObject[] objects = new GameObject[rows];
		for (int i = 0; i < rows; i++) {
			groups[i] = Kit.Add<PhotonObjectGroup>("Group" + i, map);
			objects[i] = groups[i].gameObject;
			Kit.Set(groups[i], "_left", Lane(objects[i], -1), "_middle", Lane(objects[i], 0), "_right", Lane(objects[i], 1));
		}
		// _left, _middle and _right each start as five zeros, one per row. _goup gets the same
		// groups whose GameObjects fill _roadObjects, in the same order.
		Kit.Set(road, "_roadObjects", objects, "_left", new int[rows], "_middle", new int[rows], "_right", new int[rows], "_goup", groups);
		return map;
	}

	static GameObject[] Lane(GameObject group, float x)
	{
		GameObject[] lane = new GameObject[Obstacles.Length];
		for (int i = 0; i < lane.Length; i++) {
			GameObject o = lane[i] = Kit.Make(Obstacles[i], group, false);
			o.transform.localPosition = new Vector3(x, 0, 0);
			Collider collider = o.AddComponent<Collider>();
			Component script;
			// Cone and CroachableBoard get their own scripts. Slowdowner, Forwarder and Fronte
			// become triggers and continue past the Breakpoint step. SmallBoard, TallBoard and
			// Truck fall to PhotonRegularObstacles, so only those five non-trigger kinds get a
			// Breakpoint child.
			switch (Obstacles[i]) {
			case "Cone": script = o.AddComponent<PhotonCones>(); break;
			case "CroachableBoard": script = o.AddComponent<PhotonCrouchObstacles>(); break;
			case "Slowdowner": collider.isTrigger = true; o.AddComponent<PhotonSlowdowner>(); continue;
			case "Forwarder": collider.isTrigger = true; o.AddComponent<PhotonForwarder>(); continue;
			case "Fronte": collider.isTrigger = true; o.AddComponent<PhotonDIsableFronte>(); continue;
			default: script = o.AddComponent<PhotonRegularObstacles>(); break;
			}
			Kit.Set(script, "_breakpoint", Kit.Make("Breakpoint", o).transform);
		}
		return lane;
	}

	/// <summary>The finish ("Result"): PhotonGameResult, its child "FinishLine" and its window "ResultWindow" with "PlaceText"; the window's button is PhotonGameResult.Quit.</summary>
	static GameObject BuildResult()
	{
		GameObject result = Kit.Make(Result);
		PhotonGameResult game = result.AddComponent<PhotonGameResult>();
		result.AddComponent<PhotonView>();
		GameObject line = Kit.Make("FinishLine", result);
		// The finish trigger sits 1000 m ahead of the Result object along z.
		line.transform.localPosition = new Vector3(0, 0, 1000);
		line.AddComponent<Collider>().isTrigger = true;
		GameObject window = Kit.Make("ResultWindow", result, false);
		Kit.Button("ResultQuitButton", window);
		Kit.Set(game, "_window", window, "_place", Kit.Text("PlaceText", window));
		return result;
	}

	/// <summary>The local race rider ("Player", tag Player): PhotonPlayerManager with its Animator (animation events EndJump, EndTricks, EndCrouch).</summary>
	static GameObject BuildRider()
	{
		GameObject rider = Kit.Make(Rider);
		rider.tag = "Player";
		PhotonPlayerManager player = rider.AddComponent<PhotonPlayerManager>();
		rider.AddComponent<PhotonView>();
		rider.AddComponent<Collider>();
		GameObject body = Kit.Make("RiderBody", rider);
		Kit.Make("RiderModel", body);
		// The rider's own fireball is a Projectile placeholder under the inactive RiderPrefabs,
		// separate from the registered Projectile prefab. The Animator sits on the rider root.
		Kit.Set(player, "_fireball", Kit.Make(Projectile, Kit.Make("RiderPrefabs", rider, false)), "_speedEffect", Kit.Make("RiderSpeedEffect", rider, false),
			"_body", body.transform, "_rBody", rider.AddComponent<Rigidbody>(), "_backSpawn", BackSpawn("Rider", rider),
			"_anim", rider.AddComponent<Animator>(), "_fallSpeed", 10f, "_jumpDecrease", 20f);
		return rider;
	}

	/// <summary>The countdown ("ReadySetGo") with its Text "CountdownText".</summary>
	static GameObject BuildReadySetGo()
	{
		GameObject go = Kit.Make(ReadySetGo);
		PhotonReadySetGo count = go.AddComponent<PhotonReadySetGo>();
		go.AddComponent<PhotonView>();
		Kit.Set(count, "_text", Kit.Text("CountdownText", go, "3"));
		return go;
	}

	/// <summary>The item thrown behind a rider ("Projectile", tag Harmful), drifting back.</summary>
	static GameObject BuildProjectile()
	{
		GameObject go = Kit.Make(Projectile);
		go.tag = "Harmful";
		go.AddComponent<Collider>().isTrigger = true;
		go.AddComponent<PhotonView>();
		go.AddComponent<PhotonExplosion>();
		go.AddComponent<PhotonUnchildMe>();
		return go;
	}

	/// <summary>The master's shared numbers ("NetworkGame", MasterClientManager) shown in the TextMesh "NetworkGameText".</summary>
	static GameObject BuildNetworkGame()
	{
		GameObject go = Kit.Make(NetworkGame);
		MasterClientManager master = go.AddComponent<MasterClientManager>();
		go.AddComponent<PhotonView>();
		Kit.Set(master, "_text", Kit.TextMesh("NetworkGameText", go), "nums", new int[5]);
		return go;
	}
}
