/*
 * Each test builds a fresh game scene with a chosen SoundOn setting, drives frames through the
 * example's Play, and checks the lines that the engine writes to the console. The constructor
 * redirects the console into a buffer, and the local Play helper returns and empties that buffer,
 * so each check sees only the lines of the frames it just played. Static state in the engine and
 * in GameManager outlives a single scene, so the constructor resets the parts that one test can
 * change for the next, and engine time keeps running from test to test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Plays the game through the example's scene and frames, and reads what the engine stand-in shows.
public class GameTests
{
	/// <summary>
	/// Screen points with the origin at the bottom left: the GUI button test flips y against the
	/// 480-pixel screen, so Fire is tested at (740, 380), Scope at (760, 230) and Pause at (760,
	/// 30) in GUI coordinates.
	/// </summary>
	const string Fire = "click 740 100", Scope = "click 760 250", Pause = "click 760 450";
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Everything the engine shows and Program prints goes through Console, so this captures
		// all of it.
		Console.SetOut(output);
		// These statics are not rebuilt by Engine.Load, so a test that sets the scope flag or the
		// Android platform would otherwise leak into the next one.
		GameManager.isSnipper = false;
		Application.platform = RuntimePlatform.WindowsEditor;
	}

	GameManager Load(string sound)
	{
		PlayerPrefs.SetString("SoundOn", sound);
		// This calls Build directly in place of Main, so no standard input is read; Program.Game
		// is set by Build to the new scene's GameManager.
		Engine.Load(Program.Build);
		return Program.Game;
	}

	// Plays each line as a frame and returns what was shown since the last call.
	string Play(params string[] lines)
	{
		foreach (string line in lines)
			Program.Play(line);
		string shown = output.ToString();
		// Emptying the buffer makes the next call return only new lines.
		output.GetStringBuilder().Clear();
		return shown;
	}

	// Holds the fire button, after long enough for the gun's Fire animation to end, for each shot.
	string Shoot(int shots) => Play(Enumerable.Range(0, shots).SelectMany(shot => new[] { "wait 0.2", Fire }).ToArray());

	static GameObject Find(string name) => Engine.scene.Single(gameObject => gameObject.name == name);

	/// <summary>
	/// Trim drops the carriage return that a Windows line ending leaves after a split on the
	/// newline character.
	/// </summary>
	static string[] Sounds(string shown) => shown.Split('\n').Where(line => line.StartsWith("sound ")).Select(line => line.Trim()).ToArray();

	[Fact]
	public void StartWithSoundOnSizesTheHudAndPlaysTheVoiceLines()
	{
		GameManager game = Load("True");
		Assert.Contains("HeliAudio on", Play());
		Assert.Equal(102, GameManager.currentHealth);
		Assert.False(GameManager.isPause);
		Assert.Equal(new[] { 15, 24, 16 }, game.guiSkin.customStyles.Select(style => style.fontSize));
		Assert.Equal("texPause1", game.texPause.active.background.name);
		string first = Play("wait 1.01");
		foreach (string shown in new[] { "button texPause", "draw texFire", "button texSnipper", "draw texTargetPointer", "label Score : 0", "label Best :", "draw clockFG", "draw clockBG" })
			Assert.Contains(shown, first);
		Assert.Equal(new[] { "sound circleBackSound" }, Sounds(first));
		Assert.Equal(new[] { "sound ctAffirmSound", "sound allQuietSound", "sound anyoneSeeAnythingSound", "sound nothingHappeningOverHereSound", "sound ctEnemysSound", "sound theresTooManyOfThemSound" }, Sounds(Play("wait 19")));
	}

	[Fact]
	public void StartWithSoundOffSilencesThePlayer()
	{
		Load("False");
		string start = Play();
		Assert.Contains("HeliAudio off", start);
		Assert.Contains("Player muted", start);
		Assert.Empty(Sounds(Play("wait 20.1")));
	}

	[Fact]
	public void FireShootsWhileTheGunIsIdleWithOneFrameOfMuzzleFlash()
	{
		Load("True");
		string shot = Shoot(1);
		Assert.Equal(new[] { "sound FireSound", "sound shellSound" }, Sounds(shot).Take(2));
		Assert.Contains("Gun animation Fire", shot);
		Assert.Contains("MuzzleFlash shown", Play(""));
		Assert.Contains("MuzzleFlash hidden", Play(""));
		// With no wait, a frame advances 0.02 s, so the 0.1 s Fire clip is still playing and the
		// press gives no second shot.
		Assert.DoesNotContain("Gun animation Fire", Play(Fire));
		Load("False");
		Application.platform = RuntimePlatform.Android;
		shot = Shoot(1);
		Assert.Contains("Gun animation Fire", shot);
		Assert.DoesNotContain("sound FireSound", shot);
	}

	[Fact]
	public void ThirtiethShotReloadsForFourSecondsThenThirtyMore()
	{
		Load("True");
		Assert.DoesNotContain("Reload", Shoot(29));
		string reload = Shoot(1);
		Assert.Contains("sound ReloadSound", reload);
		Assert.Contains("Gun animation Reload", reload);
		// Reload is a 2 s clip, so at 2.5 s the animation has ended, yet neither shooting nor the
		// scope works, which shows the block lasts longer than the clip.
		string reloading = Play("wait 2.5", Fire, Scope, "");
		Assert.DoesNotContain("shellSound", reloading);
		Assert.DoesNotContain("field of view", reloading);
		// This brings the time since the reload began past 4.1 s, so the next 30 shots count from
		// a full magazine.
		Play("wait 1.6");
		Assert.DoesNotContain("Reload", Shoot(29));
		Assert.Contains("Gun animation Reload", Shoot(1));
	}

	[Fact]
	public void ShotZombiesScoreOnceAndFallLettingTheNextShotPass()
	{
		Load("True");
		string hit = Shoot(1) + Play("");
		// Enemy1 stands at z = 10 with a unit box collider, so the straight-ahead ray from z = 0
		// enters it at 10 - 0.5 = 9.5.
		Assert.Equal(9.5f, Find("FireEffect(Clone)").transform.position.z);
		Assert.Contains("Enemy1 animation StandingGetHit", hit);
		Assert.Contains("Enemy1 animation daying", hit);
		Assert.Single(Sounds(hit), sound => sound.StartsWith("sound hit"));
		Assert.Contains("label Score : 10", hit);
		// Enemy1 is still in the scene, so the second shot hits it again, but it gives neither a
		// hit sound nor more score.
		string dying = Play("wait 0.3", Fire, "");
		Assert.Contains("destroy FireEffect(Clone)", dying);
		Assert.Contains("Enemy1 animation daying", dying);
		Assert.DoesNotContain(Sounds(dying), sound => sound.StartsWith("sound hit"));
		Assert.DoesNotContain("destroy Enemy1", dying);
		Assert.Contains("label Score : 10", dying);
		// Once Enemy1's delayed Destroy has removed it, the ray reaches Enemy2 at z = 20, which
		// gives another 10 points.
		string next = Play("wait 1", Fire, "");
		Assert.Contains("destroy Enemy1", next);
		Assert.Contains("Enemy2 animation Daying_on_back", next);
		Assert.Contains("label Score : 20", next);
	}

	[Fact]
	public void ShotsOnTheTankTheRoofAndAnythingElse()
	{
		Load("True");
		// Raycast only sees colliders on active objects, so turning the enemies off leaves the
		// tank at z = 30 as the nearest target.
		Find("Enemy1").activeSelf = Find("Enemy2").activeSelf = false;
		Assert.Contains("sound metalSound", Shoot(1));
		Find("CoolingTank").activeSelf = false;
		string roof = Shoot(1) + Play("wait 1");
		Assert.Contains("create ConcreteDust(Clone)", roof);
		Assert.Contains("sound concreteSound", roof);
		Assert.Contains("destroy ConcreteDust(Clone)", roof);
		GameObject wall = new GameObject("Wall");
		// An untagged collider at z = 5 sits in front of everything else and is matched by none of
		// the tagged cases.
		wall.AddComponent<Collider>().transform.position = new Vector3(0, 0, 5);
		Engine.scene.Add(wall);
		Assert.Contains("Nothing", Shoot(1));
	}

	[Fact]
	public void ScopeButtonTogglesTheZoomAndTheOverlay()
	{
		Load("True");
		string on = Play(Scope, "");
		Assert.Contains("Player field of view 10", on);
		Assert.Contains("draw snipper", on);
		Assert.DoesNotContain("draw texTargetPointer", on);
		string off = Play(Scope, "");
		Assert.Contains("Player field of view 40", off);
		Assert.Contains("draw texTargetPointer", off);
	}

	[Fact]
	public void HudDrawsScoreBestAndHealthEveryFrame()
	{
		PlayerPrefs.SetInt("bestScore", 40);
		Load("True");
		string frames = Play("", "");
		foreach (string shown in new[] { "label Score : 0", "label Best : 40", "draw clockFG", "draw clockBG" })
			Assert.Equal(3, frames.Split(shown).Length);
	}

	[Fact]
	public void PauseStopsTheSoundsAndItsDialogResumesRestartsOrLeaves()
	{
		Load("True");
		Assert.Contains("Unity ad", Play(Pause));
		string paused = Play("");
		foreach (string shown in new[] { "HeliAudio off", "Player sounds stopped", "draw game-paused" })
			Assert.Contains(shown, paused);
		Assert.DoesNotContain("draw texFire", paused);
		Assert.Contains("HeliAudio on", Play("click 400 250"));
		Assert.False(GameManager.isPause);
		GameManager game = Load("False");
		Assert.DoesNotContain("HeliAudio on", Play(Pause, "", "click 400 250"));
		Assert.Contains("loading indicator\nload level 1", Play(Pause, "click 500 170"));
		Assert.NotSame(game, Program.Game);
		Play(Pause);
		// Program.Play returns false when the game asks for level 0, the menu.
		Assert.False(Program.Play("click 290 170"));
		Assert.Contains("load level 0\nAdMob ad", Play());
	}

	[Fact]
	public void DeathShowsOneAdAndTheGameOverScreenAndKeepsTheBestScore()
	{
		PlayerPrefs.SetInt("bestScore", 0);
		Load("True");
		Shoot(1);
		Play("wait 1.1");
		Shoot(1);
		// Forcing health to zero stands in for enemy damage, which this scene never deals.
		GameManager.currentHealth = 0;
		string dead = Play("", "", "");
		Assert.Single(dead.Split('\n'), line => line == "Unity ad");
		Assert.Contains("Player muted", dead);
		Assert.Contains("draw game-over-bg", dead);
		// Two kills at 10 points each give 20, which is stored as the best score.
		Assert.Equal(20, PlayerPrefs.GetInt("bestScore"));
		Assert.Contains("load level 1", Play("click 500 210"));
		Shoot(1);
		GameManager.currentHealth = 0;
		Play("");
		// After the restart, one kill gives only 10, which is below 20, so the stored best is left
		// alone.
		Assert.Equal(20, PlayerPrefs.GetInt("bestScore"));
		Assert.False(Program.Play("click 290 210"));
	}

	[Fact]
	public void RocketFireShowsTheExplosionInTheNextFrame()
	{
		Load("True");
		ZombiesAI.isRocketFire = true;
		string shown = Play("");
		Assert.Contains("Explosion on", shown);
		Assert.Contains("Explosion particles", shown);
		Assert.False(ZombiesAI.isRocketFire);
	}

	[Fact]
	public void ShakeEnablesTheHeadbobberOneTimeInThree()
	{
		GameManager game = Load("True");
		int enabled = 0;
		for (int i = 0; i < 300; i++)
		{
			// Clearing the flag before each call makes every call count on its own, whatever
			// earlier calls did.
			game.script.enabled = false;
			game.shake();
			enabled += game.script.enabled ? 1 : 0;
		}
		// With 300 calls the expected count at one in three is 100; the range allows 40 either way
		// for chance.
		Assert.InRange(enabled, 60, 140);
	}
}
