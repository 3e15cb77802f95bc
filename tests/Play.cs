using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh scene as the example builds it, with its own PlayerPrefs file and a
/// fixed seed, and plays it with taps and waits.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected Play() => Game.Start(prefs, 1, false);
	public void Dispose() => File.Delete(prefs);

	protected static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
	protected static ScoreManager Score => Get<ScoreManager>("Level");
	protected static PlayerScript Player => Get<PlayerScript>("Player");
	protected static Vector3 StartPickup => Get<CollectibleSpawn>("Level").startPosition;
	protected static bool PanelShown => Camera.main.WorldToViewportPoint(GameObject.Find("Gameover").transform.position).y < 1;

	protected static void Tap(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Game.Tap(p.x, p.y);
	}

	protected static void SkipIntro()
	{
		Game.Tap(10, 10);
		Game.Wait(0.8f);
	}

	protected static void TakeStartPickup()
	{
		SkipIntro();
		Tap(StartPickup);
		Game.Wait(1);
	}

	// Steps under the next rock that falls until one ends the game; false when none did.
	protected static bool GameOver(int frames = 5000)
	{
		Transform player = Player.transform;
		for (int i = 0; i < frames && !PanelShown; i++)
		{
			GameObject rock = GameObject.FindGameObjectsWithTag("Asteroid").FirstOrDefault(a => a.name == "asteroid" && a.transform.position.y > 0 && a.transform.position.y < 3);
			Vector2 v = rock ? rock.GetComponent<Rigidbody2D>().velocity : Vector2.zero;
			float x = rock ? rock.transform.position.x + v.x / v.y * (player.position.y - rock.transform.position.y) : player.position.x;
			if (i % 10 == 0 && Math.Abs(x - player.position.x) > 1.1f) Tap(new Vector3(x, player.position.y + 0.3f, 0));
			else Game.Frame();
		}
		return PanelShown;
	}

	// In a debug build a tap in the bottom-right corner turns on god mode.
	protected void GodMode()
	{
		Game.Start(prefs, 1, true);
		SkipIntro();
		Game.Tap(535, 5);
	}

	// Holding the corner then raises the graphic score.
	protected void HoldDebugCorner(float seconds)
	{
		GodMode();
		Game.Hold(535, 5, seconds);
	}
}
