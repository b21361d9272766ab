// The host's part, as Unity would play it: builds the game scene and plays one frame for each line of
// standard input ("click X Y" holds the left button, or a touch, at that screen point; "wait S" lets
// S seconds pass). The argument is the SoundOn setting that the game's menu would have stored.
using System;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static GameManager Game;

	public static void Main(string[] args)
	{
		// Stored as the text "True" or "False"; with no argument the sound is on.
		PlayerPrefs.SetString("SoundOn", args.Length > 0 ? args[0] : "True");
		Engine.Load(Build);
		string line;
		// Ends at the end of input, or when a frame sends the game to level 0.
		while ((line = Console.ReadLine()) != null && Play(line))
		{
		}
	}

	// Plays one frame; false when the game leaves for the menu, level 0, which this project does not hold.
	public static bool Play(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Any other line leaves the button up, so a click holds it for one frame.
		Input.mouseButtonDown = words.Length == 3 && words[0] == "click";
		if (Input.mouseButtonDown)
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
		Input.touches = Input.mouseButtonDown ? new[] { new Touch { position = Input.mousePosition } } : new Touch[0];
		// Other lines are 0.02-second frames; "wait 1" moves Time.time on by one second.
		Engine.Frame(words.Length == 2 && words[0] == "wait" ? double.Parse(words[1]) : 0.02);
		int level = Engine.levelToLoad;
		// Reset so that one LoadLevel call acts only once.
		Engine.levelToLoad = -1;
		if (level == 1)
			Engine.Load(Build);
		if (level == 0)
			Console.WriteLine("menu: level 0 is not in this project");
		return level != 0;
	}

	// The game scene, as the Unity scene holds it.
	public static void Build()
	{
		GameObject player = Add("Player", "MainCamera", 0);
		player.AddComponent<Camera>();
		player.AddComponent<AudioSource>();
		Game = player.AddComponent<GameManager>();
		Game.character = player.AddComponent<CharacterController>();
		Game.script = player.AddComponent<Headbobber>();
		Game.script.enabled = false;
		Game.GunMachine = Add("Gun", "Untagged", 0);
		Animation gun = Game.GunMachine.AddComponent<Animation>();
		gun.AddClip("Fire", 0.1f);
		gun.AddClip("Reload", 2);
		Game.muzzleFlash = Add("MuzzleFlash", "Untagged", 0).AddComponent<Renderer>();
		Game.gunFireFlamePos = Add("GunFireFlamePos", "Untagged", 0);
		Game.gunFireFlame = Add("GunFireFlame", "Untagged", 0);
		Game.heliAudio = Add("HeliAudio", "Untagged", 0);
		Game.heliAudio.AddComponent<AudioSource>();
		Game.explosion = Add("Explosion", "Untagged", 0);
		Game.explosion.activeSelf = false;
		Game.explosion.AddComponent<ParticleSystem>();
		Game.GOPos = Add("GOPos", "Untagged", 0).AddComponent<Rigidbody>();
		Game.prefebFireEffect = new GameObject("FireEffect");
		Game.prefebTerrain = new GameObject("ConcreteDust");
		Game.enemyRegdollPrefab = new GameObject("EnemyRagdoll").AddComponent<Rigidbody>();
		Game.enemyPower = new[] { 30, 50, 70, 90 };
		Game.guiSkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } };
		// Each clip is named after its field, so a shot prints "sound FireSound".
		foreach (FieldInfo field in typeof(GameManager).GetFields())
		{
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(Game, new AudioClip { name = field.Name });
			else if (field.FieldType == typeof(GUIStyle))
				field.SetValue(Game, new GUIStyle());
		}
		// The player's ray runs along +z from z 0, so the nearest target, Enemy1 at 10, is hit
		// first.
		Animation zombie = Add("Enemy1", "Enemy1", 10).AddComponent<Animation>();
		zombie.AddClip("StandingGetHit", 0.5f);
		zombie.AddClip("daying", 2);
		Add("Enemy2", "Enemy2", 20).AddComponent<Animation>().AddClip("Daying_on_back", 2);
		Add("CoolingTank", "Cooling", 30);
		Add("Roof", "Roof", 40);
	}

	// An object of the scene at that distance ahead of the player, with a collider where it can be hit.
	static GameObject Add(string name, string tag, float z)
	{
		GameObject gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.position = new Vector3(0, 0, z);
		// Objects at z 0 get no collider, so the ray never hits the player or the gun.
		if (z > 0)
			gameObject.AddComponent<Collider>();
		Engine.scene.Add(gameObject);
		return gameObject;
	}
}
