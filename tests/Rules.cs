/*
 * Pins down, one rule at a time, the details behind the features that Jobs plays through. Most
 * tests write a game field directly, such as the combo, a score, the high score or a setting, then
 * step frames, so a rule is reached without playing up to it. Each theory row is one case.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, grouped by the job.</summary>
public class Rules : Play
{
	[Fact]
	public void Dash_is_refused_on_the_player_too_close_to_it_or_on_a_rock()
	{
		GodMode();
		Tap(StartPickup);
		AudioSource sound = Player.GetComponent<AudioSource>();
		GameObject rock = null;
		// Steps up to 500 frames, with Game.Frame in the loop's increment, until a big rock has
		// fallen below y 3. None of the three taps that follow, on the player, 0.8 above it and on
		// the rock, may start the dash sound.
		for (int i = 0; i < 500 && !rock; i++, Game.Frame())
			rock = GameObject.FindGameObjectsWithTag("Asteroid").FirstOrDefault(a => a.name == "asteroid" && a.transform.position.y < 3);
		Game.Wait(0.5f);
		Tap(Player.transform.position);
		Assert.False(sound.isPlaying);
		Tap(Player.transform.position + new Vector3(0, 0.8f, 0));
		Assert.False(sound.isPlaying);
		Tap(rock.transform.position);
		Assert.False(sound.isPlaying);
	}

	[Theory]
	[InlineData(1, 1, 1, 1)]
	[InlineData(16, 1, 0.4f, 0)]
	[InlineData(32, 0, 1, 0)]
	[InlineData(64, 0.4f, 0, 0.8f)]
	[InlineData(128, 0, 0, 0.8f)]
	[InlineData(256, 0.4f, 1, 1)]
	[InlineData(512, 1, 0, 1)]
	[InlineData(1024, 1, 1, 0)]
	public void Popup_colour_steps_up_at_each_power_of_two_of_the_combo(int combo, float r, float g, float b)
	{
		SkipIntro();
		// One below the row's value, so that the pickup makes the combo exactly that power of two;
		// at 64, for example, the popup is expected as r 0.4, g 0, b 0.8.
		Player.combo = combo - 1;
		Tap(StartPickup);
		Game.Wait(0.3f);
		TextMesh popup = Get<TextMesh>("score_popup(Clone)");
		Assert.Equal("+" + combo, popup.text);
		Assert.Equal(new[] { r, g, b }, new[] { popup.color.r, popup.color.g, popup.color.b });
	}

	[Fact]
	public void Score_label_steps_by_111_then_11_then_1()
	{
		SkipIntro();
		Score.newScore = 123;
		var steps = new List<float>();
		// Records the change on each frame where the score moves: from 0 toward 123 it steps by
		// 111, leaving 12, then by 11, leaving 1, then by 1.
		for (float last = Score.score, i = 0; i < 100; i++, last = Score.score)
		{
			Game.Frame();
			if (Score.score != last) steps.Add(Score.score - last);
		}
		Assert.Equal(new[] { 111f, 11, 1 }, steps);
	}

	[Theory]
	[InlineData(-5, 3.5f, 4, 3, 1, false, false, false, 0)]
	[InlineData(50, 3.25f, 4.1f, 3, 1, false, false, false, 0)]
	[InlineData(150, 2.6f, 4.3f, 3, 1, false, false, false, 1)]
	[InlineData(275, 2.1f, 4.45f, 3, 1, true, false, false, 2)]
	[InlineData(425, 2, 5.25f, 4, 0.5f, true, true, false, 2)]
	[InlineData(1000, 1.75f, 7, 3, 1, true, true, true, 4)]
	[InlineData(2000, 1.5f, 8, 5, 0, true, true, true, 4)]
	public void Difficulty_bands_set_spawning_gravity_and_pickups_and_unlock_rocks_and_paintings(
		float graphicScore, float rate, float speed, int pickups, float gravity, bool big, bool fast, bool comet, int paintings)
	{
		SkipIntro();
		// Both the shown and the target graphic scores are set, so one frame applies the band.
		// Pickups and gravity do not climb with the rows, as the 425 row shows with its 4 pickups
		// and half gravity.
		Score.graphicScore = Score.newGraphicScore = graphicScore;
		Game.Frame();
		AsteroidSpawn spawner = Get<AsteroidSpawn>("Level");
		Assert.Equal(rate, spawner.spawnRate, 3);
		Assert.Equal(speed, spawner.spawnVelocity, 3);
		Assert.Equal(pickups, Get<CollectibleSpawn>("Level").maxOnScreen);
		Assert.Equal(gravity, Player.originalGravityScale, 3);
		Assert.Equal(new[] { big, fast, comet }, new[] { spawner.allowBig, spawner.allowFast, spawner.allowComet });
		Assert.Equal(paintings, Score.pictures);
	}

	[Fact]
	public void Rock_kinds_have_their_arrow_colour_and_width_fast_ones_come_three_and_comets_twice_as_fast()
	{
		GodMode();
		Score.graphicScore = Score.newGraphicScore = 2000;
		var arrows = new Dictionary<string, (Color, float)>();
		for (int i = 0; i < 10000 && arrows.Count < 3; i++)
		{
			Game.Frame();
			foreach (string kind in new[] { "big", "fast", "comet" })
			{
				GameObject rock = GameObject.Find("asteroid_" + kind + "(Clone)");
				if (arrows.ContainsKey(kind) || !rock) continue;
				Game.Wait(0.04f);
				Transform arrow = rock.transform.Find("arrow/arrow");
				Color color = arrow.GetComponent<SpriteRenderer>().color;
				// Rebuilt from r, g and b, so the arrow's fading alpha stays out of the
				// comparison.
				arrows[kind] = (new Color(color.r, color.g, color.b), arrow.localScale.x);
				if (kind == "fast")
					Assert.Equal(3, GameObject.FindGameObjectsWithTag("Asteroid").Count(a => a.transform.parent == rock.transform));
				// At the 2000 band the spawn speed is 8, so a comet's rock must move at 16.
				if (kind == "comet")
					Assert.Equal(2 * Get<AsteroidSpawn>("Level").spawnVelocity, rock.transform.Find("asteroid").GetComponent<Rigidbody2D>().velocity.magnitude, 3);
			}
		}
		Assert.Equal((Color.green, 0.6f), arrows["big"]);
		Assert.Equal((Color.magenta, 0.4f), arrows["fast"]);
		Assert.Equal((Color.white, 0.4f), arrows["comet"]);
	}

	[Fact]
	public void Record_shows_only_when_the_high_score_is_beaten_not_on_a_tie()
	{
		TakeStartPickup();
		// A tie: the high score equals the score that game over will record.
		Score.highScore = Score.newScore;
		Assert.True(GameOver());
		Assert.False(Get<Renderer>("record_text").enabled);
	}

	[Fact]
	public void Phone_vibrates_at_game_over_only_when_vibration_is_on()
	{
		TakeStartPickup();
		Score.enableVibration = 0;
		Assert.True(GameOver());
		Assert.Equal(0, Handheld.vibrations);
	}

	[Fact]
	public void God_mode_comes_and_protects_only_in_a_debug_build()
	{
		GodMode();
		Tap(StartPickup);
		// In a debug build no game over may come within 1500 frames. Outside a debug build the
		// corner tap leaves god mode off, and even setting it by hand does not stop the game from
		// ending.
		Assert.False(GameOver(1500));
		Game.Start(prefs, 1, false);
		SkipIntro();
		Game.Tap(535, 5);
		Assert.False(Player.godMode);
		Player.godMode = true;
		Tap(StartPickup);
		Assert.True(GameOver());
	}

	[Fact]
	public void Menu_back_closes_it_credits_thank_until_the_next_tap_and_quit_ends_the_game()
	{
		TakeStartPickup();
		Assert.True(GameOver());
		Tap(GameObject.Find("Button_credits").transform.position);
		Assert.NotNull(GameObject.Find("Thanks"));
		Game.Tap(10, 900);
		Assert.Null(GameObject.Find("Thanks"));
		bool quit = false;
		// Application.Quit invokes this delegate, so the flag shows that the quit button reached
		// it.
		Application.quitting += () => quit = true;
		Tap(GameObject.Find("Button_quit").transform.position);
		Assert.True(quit);
		Tap(GameObject.Find("Button_back").transform.position);
		Assert.False(PanelShown);
	}
}
