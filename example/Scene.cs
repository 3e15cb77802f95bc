// The host's scene: creates in code the objects that the scripts look up, with their components and
// inspector values, as the engine would load them from the game's scene. The art and the sounds are
// blank placeholders: a sprite or a clip is only a name.
using UnityEngine;

public static class Scene
{
	public static void Build()
	{
		// Program checks taps against this size, so valid pixels run 0 to 540 across and 0 to 960
		// up.
		Screen.SetResolution(540, 960, true);
		GameObject camera = Make("Main Camera", null, 0, 0, -10);
		// Camera.main finds the camera by this tag; Pixels, Shows and the tests all go through it.
		camera.tag = "MainCamera";
		// Size 5 shows world y from -5 to 5 and, at 540×960, x from about -2.81 to 2.81.
		camera.AddComponent<Camera>().orthographicSize = 5;

		// Player comes first because Parallax keeps a reference to it, and the layers it returns
		// carry the scenery built next.
		GameObject player = Player();
		Transform[] layers = Parallax(player);
		Backdrop(layers);
		Level(layers);
		Menu();

		// At z -3 and 6×10 the intro covers the whole view in front of the game.
		GameObject intro = Image("Intro", null, 0, 0, -3, 6, 10).gameObject;
		intro.GetComponent<SpriteRenderer>().sprite.name = "intro";
		Animator clip = intro.AddComponent<Animator>();
		// The clip lasts 3 s; Game.Frame sets Intro.trigger once it has played through.
		clip.stateLengths["intro"] = 3;
		clip.Play("intro", 0);
		intro.AddComponent<Intro>();
		Text("Pause", null, 0, 0, -4, "Pause");

		SpacePlatform platform = Image("SpacePlatform", null, 40, 40, 1, 2, 0.3f).gameObject.AddComponent<SpacePlatform>();
		platform.player = player.transform;
		platform.offset = -5;
		platform.spawnHeight = 500;
	}

	static GameObject Player()
	{
		GameObject player = Make("Player", null, 0, -2, 0);
		PlayerScript script = player.AddComponent<PlayerScript>();
		script.comboResetTime = 3;
		script.minDistance = 1;
		script.dash = Clip("dash", 0.3f);
		script.death = Clip("death", 1);
		player.AddComponent<Rigidbody2D>().mass = 0.25f;
		player.AddComponent<CircleCollider2D>().radius = 0.4f;
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerScreenCostriction>();
		player.AddComponent<MobileDebug>();
		Image("player", player.transform, 0, 0, 0, 0.8f, 0.8f).gameObject.AddComponent<Animator>();
		Make("TrailEffect", player.transform, 0, 0, 0).AddComponent<ParticleSystem>();
		// Built at the origin with only their size fixed: 8×0.4 for top and bottom, 0.4×12 for the
		// sides, longer than the 5.6×10 view. The tests expect them on the screen edges once play
		// starts.
		foreach (string wall in new[] { "Top", "Bottom", "Left", "Right" })
			Make(wall, null, 0, 0, 1).AddComponent<BoxCollider2D>().size = wall == "Top" || wall == "Bottom" ? new Vector2(8, 0.4f) : new Vector2(0.4f, 12);
		return player;
	}

	static Transform[] Parallax(GameObject player)
	{
		GameObject root = Make("1 - Parallax Background", null, 0, 0, 0);
		var layers = new Transform[5];
		var levels = new GameObject[5];
		for (int i = 0; i < 5; i++)
			layers[i] = (levels[i] = Make("layer_" + (i + 1), root.transform, 0, 0, 10 * (i + 1))).transform;
		Parallax parallax = root.AddComponent<Parallax>();
		parallax.levels = levels;
		parallax.player = player;
		return layers;
	}

	static void Backdrop(Transform[] layers)
	{
		foreach (string name in new[] { "bg00", "bg1_1", "bg1_2", "bg2_1", "bg2_2", "bg3_1", "bg3_2", "color_correction", "spaceglow_1", "spaceglow_2" })
			Image(name, null, 0, 0, 60, 6, 10);
		for (int i = 1; i <= 4; i++)
			Image("painting_" + i, null, -1.8f + 1.2f * (i - 1), 4.2f, 55, 0.8f, 0.8f).enabled = false;
		Image("Clouds_big", layers[1], 0, -3, 0, 6, 3);
		Image("Clouds_small", layers[2], 0, 1, 0, 6, 2);
		for (int i = 0; i < 4; i++)
		{
			// Cloud i rides layer i, starting at x -2 + 1.3i and y -3 + 2.2i.
			SpriteRenderer cloud = Image("cloud_" + (i + 1), layers[i], -2 + 1.3f * i, -3 + 2.2f * i, 0, 2, 1);
			cloud.gameObject.tag = "cloud";
			CloudSpawn drift = cloud.gameObject.AddComponent<CloudSpawn>();
			// Directions alternate 1, -1, 1, -1 and speeds rise 0.3, 0.4, 0.5, 0.6.
			drift.direction = i % 2 == 0 ? 1 : -1;
			drift.velocity = 0.3f + 0.1f * i;
		}
		ScrollingBackground ground = Image("ground", layers[4], 0, -4.5f, 0, 6, 1).gameObject.AddComponent<ScrollingBackground>();
		ground.limit = -10;
		ground.respawnDistance = 20;
	}

	static void Level(Transform[] layers)
	{
		GameObject level = Make("Level", null, 0, 0, 0);
		ScoreManager score = level.AddComponent<ScoreManager>();
		// Below 0 the score label stays hidden and the start pickup waits alone, so play starts at
		// -10.
		score.startGrScore = -10;
		// The first pickup evaluates at 1 and adds 15, taking the graphic score from -10 to 5;
		// past 50 the curve stays at 60.
		score.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 15), new Keyframe(10, 30), new Keyframe(50, 60));
		score.font = new Font { name = "font" };
		Sound(level, "combo_breaker", 0.5f);

		AsteroidSpawn spawner = level.AddComponent<AsteroidSpawn>();
		spawner.extraLimitX = 0.5f;
		spawner.asteroid_small = Asteroid("asteroid_small", 0.6f, "Untagged", new Color(0.6f, 0.5f, 0.4f));
		spawner.asteroid_big = Asteroid("asteroid_big", 1.2f, "big", new Color(0.4f, 0.6f, 0.4f));
		spawner.asteroid_fast = Asteroid("asteroid_fast", 0.5f, "fast", new Color(0.7f, 0.3f, 0.7f));
		// Found by name, so the child made in Asteroid must stay called "asteroid".
		spawner.asteroid_fast.transform.Find("asteroid").gameObject.AddComponent<FastAsteroid>();
		spawner.asteroid_comet = Asteroid("asteroid_comet", 0.6f, "comet", new Color(0.9f, 0.9f, 1));
		spawner.asteroid_comet.transform.Find("asteroid").gameObject.AddComponent<CometAsteroid>();

		GameObject popup = Text("score_popup", null, 0, 0, 0, "");
		popup.AddComponent<ScoreText>();
		// The popup is made a prefab first, and both pickups share it as scoreText.
		Engine.MakePrefab(popup);
		CollectibleSpawn pickups = level.AddComponent<CollectibleSpawn>();
		pickups.collectible = Pickup("pickup", popup);
		pickups.startCollectible = Pickup("start_pickup", popup);
		pickups.startPosition = new Vector3(0, 1, 0);

		BackgroundGraphics graphics = Make("Background", level.transform, 0, 0, 0).AddComponent<BackgroundGraphics>();
		// Thresholds on the graphic score in rising order: day, sunset, night, space.
		graphics.dayLimit = 100;
		graphics.sunsetLimit = 200;
		graphics.nightLimit = 350;
		graphics.spaceLimit = 500;
		graphics.rainbowDistance = 60;
		graphics.atmosphereDistance = 100;
		graphics.day = new Color(0.5f, 0.8f, 1);
		graphics.sunset = new Color(1, 0.5f, 0.3f);
		graphics.night = new Color(0.05f, 0.05f, 0.2f);
		graphics.space = new Color(0, 0, 0.05f);
		// Landmarks wait at y 100, far above the view, as do the drifters.
		graphics.rainbow = Image("rainbow", layers[1], 0, 100, 0, 5, 3).transform;
		graphics.moon = Image("moon", layers[3], 0, 100, 0, 1, 1).transform;
		graphics.atmosphere = Image("atmosphere", layers[4], 0, 100, 0, 6, 4).transform;
		graphics.dayObjects = new[] { Drifter("balloon", true), Drifter("bird", false) };
		graphics.spaceObjects = new[] { Drifter("satellite", false), Drifter("ufo", true) };
	}

	// The game over panel with its buttons on layer 11, waiting out of view until UIManager shows it.
	static void Menu()
	{
		GameObject ui = Make("UI", null, 0, 0, -5);
		UIManager manager = ui.AddComponent<UIManager>();
		Sound(ui, "click", 0.1f);
		GameObject panel = Make("Gameover", ui.transform, 0, 0, 0);
		// Read after AddComponent so the manager's own hiddenPosition applies; z -5 keeps the
		// panel in front of the scene.
		panel.transform.position = new Vector3(manager.hiddenPosition.x, manager.hiddenPosition.y, -5);
		manager.panels = new[] { panel };
		Text("score_text", panel.transform, 0, 3, 0, "");
		Text("record_text", panel.transform, 0, 4, 0, "record");
		Text("Thanks", panel.transform, 0, 1.5f, -0.1f, "Thanks for playing!");
		Button<Button_back>("Button_back", panel, -1.3f, -3.5f);
		Button<Button_saveoptions>("Button_saveoptions", panel, 1.3f, -3.5f);
		Button<Button_credits>("Button_credits", panel, -1.3f, -1.8f);
		Button<Button_quit>("Button_quit", panel, 1.3f, -1.8f);
		Triggers triggers = Make("Options_t", panel.transform, 0, 0, 0).AddComponent<Triggers>();
		triggers.enabledS = new Sprite { name = "enabled" };
		triggers.disabledS = new Sprite { name = "disabled" };
		// Type 1 is vibration and type 2 mute; their first icons, enabled and disabled, match
		// vibration on and sound on.
		Button_toggle vibration = Button<Button_toggle>("Button_vibration", panel, -1.3f, 0);
		vibration.type = 1;
		(triggers.vibration = vibration.GetComponent<SpriteRenderer>()).sprite = triggers.enabledS;
		Button_toggle mute = Button<Button_toggle>("Button_mute", panel, 1.3f, 0);
		mute.type = 2;
		(triggers.mute = mute.GetComponent<SpriteRenderer>()).sprite = triggers.disabledS;
	}

	static GameObject Asteroid(string name, float size, string arrowTag, Color color)
	{
		GameObject root = Make(name, null, 0, 0, 0);
		root.tag = "Asteroid";
		root.AddComponent<Asteroid>();
		Sound(root, "asteroid", 1.5f);
		SpriteRenderer rock = Image("asteroid", root.transform, 0, 0, 0, size, size);
		rock.color = color;
		// Both the root and the rock carry the Asteroid tag, so a search by tag finds two objects
		// per asteroid.
		rock.gameObject.tag = "Asteroid";
		rock.gameObject.layer = 9;
		rock.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		rock.gameObject.AddComponent<CircleCollider2D>();
		Make("particle_sys", rock.transform, 0, 0, 0).SetActive(false);
		// The image sits in a holder also named arrow, reached as "arrow/arrow"; its tag tells the
		// kinds apart.
		Image("arrow", Make("arrow", root.transform, 0, 0, 0).transform, 0, 0, 0, 0.4f, 1).gameObject.tag = arrowTag;
		// Made a prefab only once every child is in place.
		Engine.MakePrefab(root);
		return root;
	}

	static Transform Pickup(string name, GameObject popup)
	{
		GameObject root = Make(name, null, 0, 0, 0);
		root.tag = "Collectible";
		root.AddComponent<Collectible>().scoreText = popup;
		CircleCollider2D area = root.AddComponent<CircleCollider2D>();
		area.radius = 0.35f;
		area.isTrigger = true;
		Sound(root, "pickup", 0.3f);
		SpriteRenderer image = Image("sprites & animation", root.transform, 0, 0, 0, 0.7f, 0.7f);
		// Image named the sprite after the holder object; it is renamed so the sprite carries the
		// pickup's name.
		image.sprite.name = name;
		image.gameObject.AddComponent<Animator>();
		Make("Particle System", root.transform, 0, 0, 0).AddComponent<ParticleSystem>().duration = 0.5f;
		Engine.MakePrefab(root);
		return root.transform;
	}

	static BackgroundObject Drifter(string name, bool colored)
	{
		SpriteRenderer image = Image(name, null, 0, 100, 0, 1, 1);
		image.gameObject.AddComponent<SimpleMovement>();
		if (colored)
			Image("colored", Make("obj", image.transform, 0, 0, 0).transform, 0, 0, 0, 1, 1);
		return new BackgroundObject { obj = image.gameObject, hasColor = colored, maxsize = 2, movementSpeed = 1 };
	}

	static T Button<T>(string name, GameObject panel, float x, float y) where T : Component, new()
	{
		SpriteRenderer image = Image(name, panel.transform, x, y, 0, 2, 1);
		image.gameObject.layer = 11;
		image.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		return image.gameObject.AddComponent<T>();
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		var go = new GameObject(name);
		// The parent is set before the local position, so x, y and z are relative to it; with no
		// parent they are world coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static SpriteRenderer Image(string name, Transform parent, float x, float y, float z, float width, float height)
	{
		GameObject go = Make(name, parent, x, y, z);
		go.transform.localScale = new Vector3(width, height, 1);
		SpriteRenderer image = go.AddComponent<SpriteRenderer>();
		image.sprite = new Sprite { name = name };
		return image;
	}

	static GameObject Text(string name, Transform parent, float x, float y, float z, string text)
	{
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<TextMesh>().text = text;
		// Look lists only renderers, so a text needs one to be seen, and record_text is shown or
		// hidden through its enabled flag.
		go.AddComponent<Renderer>();
		return go;
	}

	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	/// <summary>
	/// Level gets only the combo_breaker source, which the tests reach through GetComponent.
	/// </summary>
	static void Sound(GameObject go, string clip, float length) => go.AddComponent<AudioSource>().clip = Clip(clip, length);
}
