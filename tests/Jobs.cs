using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of shared/jobs.md, in its order.</summary>
public class Jobs : Play
{
	[Fact]
	public void Intro_keeps_label_and_controls_off_until_its_end_and_a_tap_skips_it_to_80_percent()
	{
		Game.Frame();
		Animator clip = Get<Animator>("Intro");
		Assert.False(Score.enableGui);
		Assert.False(Player.enableControls);
		// The tap at pixel (10, 10) is expected to jump the clip to 0.8, with 0.01 of slack.
		// Controls are still off 0.5 s later but on at 0.7 s, which puts the clip's end between
		// those two waits.
		Game.Tap(10, 10);
		Assert.InRange(clip.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.8f, 0.81f);
		Game.Wait(0.5f);
		Assert.False(Player.enableControls);
		Game.Wait(0.2f);
		Assert.True(Score.enableGui);
		Assert.True(Player.enableControls);
		Assert.Null(GameObject.Find("Intro"));
	}

	[Fact]
	public void Dash_moves_the_player_to_a_free_far_tap_with_a_sound_scaled_to_the_distance()
	{
		SkipIntro();
		Vector3 to = new Vector3(1.5f, 3, 0);
		float distance = Vector2.Distance(Player.transform.position, to) - 0.4f * 1.42f;
		Tap(to);
		AudioSource sound = Player.GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		Assert.Equal("dash", sound.clip.name);
		// The volume is expected to be the distance less 0.4 × 1.42, divided by 7, and both sides
		// are rounded to three decimals; the dash need only end within one unit of the tap.
		Assert.Equal(distance / 7, sound.volume, 3);
		Game.Wait(0.5f);
		Assert.InRange(Vector2.Distance(Player.transform.position, to), 0, 1);
	}

	[Fact]
	public void Start_pickup_waits_alone_at_startPosition_while_graphicScore_is_below_0()
	{
		Game.Wait(2);
		// Without a tap the intro is still running, and Assert.Single fails if a second pickup has
		// spawned.
		GameObject pickup = Assert.Single(GameObject.FindGameObjectsWithTag("Collectible"));
		Assert.Equal("start_pickup(Clone)", pickup.name);
		Assert.Equal(StartPickup, pickup.transform.position);
	}

	[Fact]
	public void Collect_scores_the_combo_shows_a_rising_fading_popup_and_refills_the_pickups()
	{
		SkipIntro();
		Tap(StartPickup);
		Game.Wait(0.4f);
		Assert.Equal(1, Player.combo);
		Assert.Equal(1, Score.newScore);
		Assert.Equal(Score.startGrScore + Score.curve.Evaluate(1), Score.newGraphicScore);
		TextMesh popup = Get<TextMesh>("score_popup(Clone)");
		Assert.Equal("+1", popup.text);
		float y = popup.transform.position.y, alpha = popup.color.a;
		Game.Wait(0.3f);
		Assert.True(popup.transform.position.y > y && popup.color.a < alpha);
		Game.Wait(2);
		// Two seconds on, the field must hold exactly maxOnScreen pickups, none back at the start
		// position and each pair more than a unit apart.
		Vector3[] pickups = GameObject.FindGameObjectsWithTag("Collectible").Select(p => p.transform.position).ToArray();
		Assert.Equal(Get<CollectibleSpawn>("Level").maxOnScreen, pickups.Length);
		Assert.DoesNotContain(StartPickup, pickups);
		Assert.All(pickups, p => Assert.All(pickups.Where(q => !q.Equals(p)), q => Assert.True(Vector3.Distance(p, q) > 1)));
	}

	[Fact]
	public void Combo_breaks_after_comboResetTime_without_a_pickup_with_the_breaker_sound()
	{
		TakeStartPickup();
		Game.Wait(1.9f);
		Assert.Equal(1, Player.combo);
		// Counted from the tap, the combo still stands at 2.9 s and is gone by 3.4 s, so
		// comboResetTime must run out in between.
		Game.Wait(0.5f);
		Assert.Equal(0, Player.combo);
		Assert.True(Get<AudioSource>("Level").isPlaying);
	}

	[Fact]
	public void Score_label_is_hidden_below_0_then_white_during_a_combo_and_red_without()
	{
		TakeStartPickup();
		Assert.True(Score.graphicScore < 0);
		Assert.Empty(GUI.labels);
		Game.Wait(1);
		Assert.StartsWith("<b>1<", GUI.labels.Single().text);
		Assert.Equal(Color.white, GUI.labels.Single().color);
		// The label is white while the combo lasts and turns red after the break timed in the
		// previous test, about 3.4 s after the tap.
		Game.Wait(2);
		Assert.Equal(Color.red, GUI.labels.Single().color);
	}

	[Fact]
	public void Difficulty_rises_with_the_graphic_score_and_unlocks_big_asteroids()
	{
		HoldDebugCorner(12);
		// At 50 points a second, as the debug-corner test measures, twelve seconds add about 600.
		// The Rules table gives these spawner values from its 150 row and big rocks from its 275
		// row.
		Assert.True(Score.graphicScore > 160);
		AsteroidSpawn spawner = Get<AsteroidSpawn>("Level");
		Assert.True(spawner.allowBig);
		Assert.True(spawner.spawnRate < 3 && spawner.spawnVelocity > 4.2f);
		Assert.True(Score.pictures >= 1);
	}

	[Fact]
	public void Asteroids_fall_every_spawnRate_seconds_behind_a_growing_arrow_that_goes_once_the_rock_is_on_screen()
	{
		GodMode();
		Tap(StartPickup);
		for (int i = 0; i < 300 && !GameObject.Find("asteroid_small(Clone)"); i++) Game.Frame();
		GameObject rock = GameObject.Find("asteroid_small(Clone)");
		Game.Frame();
		SpriteRenderer arrow = rock.transform.Find("arrow/arrow").GetComponent<SpriteRenderer>();
		// y 5 is the view's top, where the wall test finds Top.
		Assert.Equal(5, arrow.transform.position.y, 3);
		Color faint = arrow.color;
		Game.Wait(0.3f);
		Assert.True(arrow.color.a > faint.a && arrow.color.r == 1);
		Game.Wait(1);
		// A destroyed object tests false.
		Assert.False(arrow);
		Assert.True(rock.GetComponent<AudioSource>().isPlaying);
		// About 1.3 s and a frame have passed since the rock appeared, so this wait lands 0.1 s
		// before the next spawn and the following wait lands 0.1 s after it. Only clones are
		// counted.
		Game.Wait(Get<AsteroidSpawn>("Level").spawnRate - 1.4f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Asteroid"), a => a.name.EndsWith("(Clone)"));
		Game.Wait(0.2f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Asteroid").Count(a => a.name.EndsWith("(Clone)")));
		Game.Wait(4);
		Assert.False(rock);
	}

	[Fact]
	public void Game_over_shows_the_score_resets_play_saves_records_and_vibrates_then_play_restarts()
	{
		TakeStartPickup();
		Assert.True(GameOver());
		Assert.Equal("1\n<color=#00ff00>1</color>", Get<TextMesh>("score_text").text);
		Assert.True(Get<Renderer>("record_text").enabled);
		Assert.Equal(1, Handheld.vibrations);
		Assert.Equal(Score.startGrScore, Score.graphicScore);
		Assert.Equal(0, Player.combo);
		// The line follows Save's layout of key, type and value separated by tabs. After 0.1 s the
		// rocks are cleared, and tapping the returned start pickup begins a new run.
		Assert.Contains("HighScore\tfloat\t1", File.ReadAllLines(prefs));
		Game.Wait(0.1f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Asteroid"));
		Assert.Equal(StartPickup, GameObject.Find("start_pickup(Clone)").transform.position);
		Game.Wait(1);
		Tap(StartPickup);
		Game.Wait(2);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Asteroid"));
	}

	[Fact]
	public void Records_are_saved_at_game_over_and_loaded_at_the_next_start()
	{
		TakeStartPickup();
		Assert.True(GameOver());
		float played = Score.totalTime;
		// Restarting with the same file loads what game over saved. The one frame played since
		// then has added FrameTime to the play time.
		Game.Start(prefs, 1, false);
		Game.Frame();
		Assert.Equal(1, Score.highScore);
		Assert.Equal(1, Score.maxCombo);
		Assert.Equal(1, Score.attempts);
		Assert.Equal(played, Score.totalTime - Game.FrameTime, 3);
		Assert.Equal(1, Score.enableVibration);
	}

	[Fact]
	public void Back_key_pauses_until_a_tap_which_costs_10_combo()
	{
		TakeStartPickup();
		Game.Wait(1);
		Player.combo = 15;
		Game.Key();
		Vector3 place = Player.transform.position;
		Game.Wait(4);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("Pause"));
		Assert.Equal(place, Player.transform.position);
		// A tap at (10, 900) resumes play and costs 10 of the combo of 15.
		Game.Tap(10, 900);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("Pause"));
		Assert.Equal(5, Player.combo);
	}

	[Fact]
	public void Menu_toggles_switch_icons_and_settings_and_save_options_stores_them_and_closes()
	{
		TakeStartPickup();
		Assert.True(GameOver());
		Tap(GameObject.Find("Button_vibration").transform.position);
		Tap(GameObject.Find("Button_mute").transform.position);
		Assert.True(Get<AudioSource>("UI").isPlaying);
		// Each sprite shows its option's new state, so mute reads enabled while the volume drops
		// to 0. Saving moves the panel out of view.
		Assert.Equal("disabled", Get<SpriteRenderer>("Button_vibration").sprite.name);
		Assert.Equal("enabled", Get<SpriteRenderer>("Button_mute").sprite.name);
		Assert.Equal(0, AudioListener.volume);
		Tap(GameObject.Find("Button_saveoptions").transform.position);
		Assert.False(PanelShown);
		string[] saved = File.ReadAllLines(prefs);
		Assert.Contains("Vibration\tint\t0", saved);
		Assert.Contains("Mute\tint\t1", saved);
	}

	[Fact]
	public void Backdrop_passes_from_day_to_space_and_brings_in_landmarks_paintings_and_drifters()
	{
		GodMode();
		Assert.False(Get<SpriteRenderer>("Clouds_big").enabled);
		BackgroundGraphics graphics = Score.GetComponentInChildren<BackgroundGraphics>();
		Assert.Equal(graphics.day, Get<SpriteRenderer>("bg00").color);
		// Already in god mode, 25 seconds of holding carry the graphic score past spaceLimit.
		Game.Hold(535, 5, 25);
		Assert.True(Score.graphicScore > graphics.spaceLimit);
		Assert.Equal(graphics.space, Get<SpriteRenderer>("bg00").color);
		Assert.Equal(Color.clear, Get<SpriteRenderer>("Clouds_big").color);
		SpriteRenderer glow = Get<SpriteRenderer>("spaceglow_1");
		Color hue = glow.color;
		Game.Wait(1);
		Assert.True(glow.enabled && !glow.color.Equals(hue));
		Assert.All(new[] { graphics.rainbow, graphics.moon, graphics.atmosphere }, t => Assert.NotEqual(100, t.localPosition.y));
		Assert.All(Enumerable.Range(1, 4), i => Assert.True(Get<SpriteRenderer>("painting_" + i).enabled));
		Assert.Contains(graphics.dayObjects.Concat(graphics.spaceObjects), o =>
			o.obj.transform.parent.name.StartsWith("layer_") && o.obj.GetComponent<SimpleMovement>().speed.magnitude > 0);
	}

	[Fact]
	public void Scenery_shifts_with_the_player_sinks_with_the_score_and_the_platform_follows_in_space()
	{
		Vector3 cloud = GameObject.Find("cloud_1").transform.position;
		HoldDebugCorner(25);
		Transform layer = GameObject.Find("layer_5").transform, player = Player.transform;
		Assert.True(player.position.x > 1 && layer.position.x < 0);
		// With the player at y 0 and a graphic score of 700, sunk is −100, so the layer must lie
		// between −100 and −95.
		float sunk = -player.position.y - Score.graphicScore / 7;
		Assert.InRange(layer.position.y, sunk, sunk + 5);
		Assert.NotEqual(cloud, GameObject.Find("cloud_1").transform.position);
		Transform platform = GameObject.Find("SpacePlatform").transform;
		Assert.True(Score.graphicScore > 500);
		Assert.Equal(player.position.x, platform.position.x);
		Assert.Equal(player.position.y - 5, platform.position.y, 3);
	}

	[Fact]
	public void Screen_walls_stand_on_the_four_edges_and_keep_the_player_on_screen()
	{
		SkipIntro();
		Assert.Equal(new Vector3(0, 5, 1), GameObject.Find("Top").transform.position);
		// Right mirrors the view's left edge: for a camera at x 0, the 540×960 screen and size 5,
		// that edge is at 5 × 540 / 960 = 2.8125.
		Assert.Equal(-Camera.main.ViewportToWorldPoint(new Vector2(0, 0)).x, GameObject.Find("Right").transform.position.x);
		Game.Tap(535, 955);
		Game.Wait(1);
		Vector3 seen = Camera.main.WorldToViewportPoint(Player.transform.position);
		Assert.InRange(seen.x, 0, 1);
		Assert.InRange(seen.y, 0, 1);
	}

	[Fact]
	public void Debug_corner_turns_on_god_mode_and_holding_it_raises_the_graphic_score()
	{
		HoldDebugCorner(2);
		Assert.True(Player.godMode);
		// The score rises 50 points a second over two seconds plus one frame: at 1/60 s a frame,
		// that is about 100.83 above startGrScore.
		Assert.Equal(Score.startGrScore + 50 * (2 + Game.FrameTime), Score.newGraphicScore, 2);
	}

	[Fact]
	public void Play_time_is_formatted_as_hours_minutes_seconds()
	{
		// 7170.9 s is 1 h 59 min 30.9 s; the fraction is dropped, not rounded up.
		Assert.Equal("1:59:30", Score.timeFormat(7170.9f));
	}
}
