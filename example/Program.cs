// The start. It does the host's part that Unity's scenes and player would: it builds the menu and the
// ZombieRunner level from the project's classes, runs frames, and sends the clicks, keys and physics
// contacts. Every result it prints is computed by the project's classes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;
using Object = UnityEngine.Object;
using static Scenes;

/// <summary>
/// Builds each scene when it loads, as the scene files would hold it. Art is blank placeholders.
/// </summary>
public static class Scenes
{
	/// Where the spawners put things on the track.
	public static readonly Vector3 TrackEnd = new Vector3(30, 0, 0);

	public static void Build(Scene scene, LoadSceneMode mode)
	{
		if (scene.name == "ZombieRunner") BuildLevel(); else BuildMenu();
	}

	/// A new object: at the root it starts inactive, so that its fields are set before it wakes.
	/// Templates sit under the inactive "Prefabs", so that their copies wake as Unity's prefab instances do.
	public static GameObject Make(string name, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent == null) g.SetActive(false); else g.transform.SetParent(parent);
		return g;
	}

	public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

	static List<AudioClip> Clips(string name) => new List<AudioClip> { Clip(name + "_1", 1), Clip(name + "_2", 1) };

	static AnimatorControllerParameter[] Parameters(params string[] names) => names.Select(n => new AnimatorControllerParameter
	{
		name = n,
		type = n == "eat" ? AnimatorControllerParameterType.Trigger : AnimatorControllerParameterType.Bool
	}).ToArray();

	/// Runs frames of a tenth of a second for that long.
	public static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 10); i++) Engine.Frame(0.1f);
	}

	public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	/// The contacts that physics would send.
	public static void Touch(GameObject consumable, LaneRunner runner)
	{
		consumable.SendMessage("OnTriggerEnter", runner.GetComponent<BoxCollider>());
	}

	public static void Collide(GameObject target, GameObject other)
	{
		target.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
	}

	public static void BuildMenu()
	{
		GameObject model = Make("SimpleZombies_01_Blue");
		model.AddComponent<Animator>();
		string[] names = { "Zombie_Blue", "Zombie_Green", "Zombie_Red" };
		CharacterSelection.ModelTexture[] textures = new CharacterSelection.ModelTexture[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject subModel = Make(names[i], model.transform);
			subModel.AddComponent<Renderer>();
			subModel.SetActive(i == 0);
			textures[i] = new CharacterSelection.ModelTexture { name = names[i], mat = new Material { name = names[i] + "_Material" } };
		}
		Make("Hips_jnt", model.transform);

		GameObject sliderObject = Make("LevelSlider");
		Slider slider = sliderObject.AddComponent<Slider>();
		slider.maxValue = 10;
		slider.minValue = 1;
		sliderObject.AddComponent<LevelSlider>().handleTextObj = Make("Handle", sliderObject.transform).AddComponent<Text>();

		GameObject music = Make("MusicBg");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicBg>().musicbg = new[] { Clip("Theme_1", 3), Clip("Theme_2", 3), Clip("Theme_3", 3) };

		GameObject menu = Make("Menu");
		menu.AddComponent<MenuManager>().LevelSlider = slider;
		menu.AddComponent<CharacterSelection>().modelTextures = textures;

		foreach (GameObject root in new[] { model, sliderObject, music, menu }) root.SetActive(true);
	}

	public static void BuildLevel()
	{
		List<GameObject> roots = new List<GameObject> { Make("LevelManager"), Make("AudioManager") };
		roots[0].AddComponent<LevelManager>();
		roots[1].AddComponent<AudioSource>();
		AudioManager audioManager = roots[1].AddComponent<AudioManager>();
		audioManager.SpawnSounds = Clips("Spawn");
		audioManager.DeathSounds = Clips("Death");
		audioManager.IdleSounds = Clips("Idle");
		audioManager.AttackSounds = Clips("Attack");
		audioManager.bulletProofBreakSound = Clip("ShieldBreak", 1);

		Transform prefabs = Make("Prefabs").transform;
		GameObject explosion = Make("Explosion", prefabs);
		explosion.AddComponent<ParticleSystem>();
		for (int i = 0; i < 3; i++)
		{
			GameObject runner = Make("Runner" + i);
			runner.tag = "Player";
			runner.transform.position = new Vector3(0, 0, 3 - 3 * i);
			runner.AddComponent<Animator>().parameters = Parameters("is_walking", "is_mirrored", "eat");
			runner.AddComponent<AudioSource>();
			runner.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
			LaneRunner laneRunner = runner.AddComponent<LaneRunner>();
			laneRunner.NumberOfLanes = 5;
			laneRunner.Explosion = explosion;
			laneRunner.pickupParticles = Make("PickupParticles", runner.transform).AddComponent<ParticleSystem>();
			roots.Add(runner);
		}

		GameObject human = Make("Human", prefabs);
		human.AddComponent<CapsuleCollider>();
		human.AddComponent<MMPoolableObject>();
		human.AddComponent<ConsumeOnTouch>();
		human.AddComponent<DestroyOnCollision>();
		RandomObjectFromList variants = human.AddComponent<RandomObjectFromList>();
		variants.allObjects = new List<GameObject> { Make("Civilian", human.transform), Make("Soldier", human.transform) };
		variants.randomizeRotation = true;
		foreach (GameObject variant in variants.allObjects) variant.AddComponent<Animator>().parameters = Parameters("Death_b");
		DefaultAnimation animation = human.AddComponent<DefaultAnimation>();
		animation.animation_int = 2;
		animation.speed = 0.5f;

		GameObject pickup = Make("Pickup", prefabs);
		pickup.AddComponent<CapsuleCollider>();
		pickup.AddComponent<MMPoolableObject>().SpawnSound = Clip("PickupChime", 1);
		Pickup effect = pickup.AddComponent<Pickup>();
		effect.bulletProofColor = new Color(0, 0, 1);
		effect.destroyAllColor = new Color(1, 0, 0);
		pickup.AddComponent<ConsumeOnTouch>().pointValue = 50;
		pickup.AddComponent<DestroyOnCollision>();
		Make("Sparks", pickup.transform).AddComponent<ParticleSystem>();
		Make("Glow", pickup.transform).AddComponent<ParticleSystem>();

		GameObject boss = Make("Boss", prefabs);
		boss.AddComponent<MMPoolableObject>();
		boss.AddComponent<DestroyOnCollision>();

		GameObject barrier = Make("Barrier", prefabs);
		barrier.AddComponent<MMPoolableObject>().lockLanesOnSpawn = true;
		barrier.AddComponent<DestroyOnCollision>();
		GameObject lights = Make("Lights", barrier.transform);
		lights.AddComponent<ReactivateOnSpawn>();
		lights.SetActive(false);

		List<GameObject> spawners = new List<GameObject>
		{
			Spawner("HumanSpawner", human, 6), Spawner("PickupSpawner", pickup, 2),
			Spawner("BossSpawner", boss, 1), Spawner("BarrierSpawner", barrier, 1)
		};
		spawners[0].GetComponent<Spawner>().MinimumSize = new Vector3(0.8f, 0.8f, 0.8f);
		spawners[0].GetComponent<Spawner>().MaximumRotation = new Vector3(0, 30, 0);
		spawners[2].GetComponent<MMMultipleObjectPooler>().spawnBosses = true;
		GameObject spawnManager = Make("SpawnManager");
		spawnManager.AddComponent<SpawnManager>().spawnerObjs = spawners;
		roots.AddRange(spawners);
		roots.Add(spawnManager);

		foreach (GameObject root in roots) root.SetActive(true);
	}

	static GameObject Spawner(string name, GameObject toPool, int poolSize)
	{
		GameObject g = Make(name);
		g.AddComponent<AudioSource>();
		g.AddComponent<MMMultipleObjectPooler>().Pool = new List<MMMultipleObjectPoolerObject>
		{
			new MMMultipleObjectPoolerObject { GameObjectToPool = toPool, PoolSize = poolSize }
		};
		Spawner spawner = g.AddComponent<Spawner>();
		spawner.PlaceInRandomLane = true;
		spawner.SpawnSound = Clip(name + "Sound", 1);
		return g;
	}
}

/// <summary>
/// Plays a short scripted session and prints what the game did.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameManager game = GameManager.Instance;
		SceneManager.sceneLoaded += Scenes.Build;
		Application.quitting += () => Console.WriteLine("Quit through the menu.");

		SceneManager.LoadScene("Menu");
		Run(0.1f);
		Slider slider = Find<Slider>("LevelSlider");
		Console.WriteLine($"Menu: levels 1 to {slider.maxValue} unlocked, model {game.modelName}");
		Find<CharacterSelection>("Menu").LoadNext();
		Console.WriteLine($"Next character: {game.modelName}");
		slider.value = slider.maxValue;
		Find<LevelSlider>("LevelSlider").UpdateSliderValueText();
		Console.WriteLine($"Level slider shows {Find<Text>("Handle").text}");
		Find<MenuManager>("Menu").StartGame();

		Run(0.1f);
		Console.WriteLine($"ZombieRunner, level {game.CurrentLevel}: {game.Status}");
		LaneRunner[] runners = { Find<LaneRunner>("Runner0"), Find<LaneRunner>("Runner1"), Find<LaneRunner>("Runner2") };
		Spawner humans = Find<Spawner>("HumanSpawner");
		GameObject human = humans.Spawn(TrackEnd);
		Console.WriteLine($"Spawned {human.name} at {human.transform.position}, scale {human.transform.localScale}");

		runners[1].LeftStart();
		Run(1.1f);
		Console.WriteLine($"Runner1 pressed left: lane {runners[1].getCurrentLane()}, at {runners[1].transform.position}");
		runners[1].RightStart();
		Run(1.1f);
		Console.WriteLine($"Runner1 pressed right: lane {runners[1].getCurrentLane()}, at {runners[1].transform.position}");

		Touch(human, runners[1]);
		Console.WriteLine($"Runner1 ate a human: {game.Points} points, the human's collider on: {human.GetComponent<CapsuleCollider>().enabled}");
		Run(2.5f);
		Console.WriteLine($"Runner1, 2.5 s after eating: at {runners[1].transform.position}");
		Touch(humans.Spawn(TrackEnd), runners[0]);
		Collide(runners[1].gameObject, runners[0].gameObject);
		Run(1.1f);
		Console.WriteLine($"Runner1 hit the stopped Runner0 ahead: now in lane {runners[1].getCurrentLane()}");

		GameObject pickup = Find<Spawner>("PickupSpawner").Spawn(TrackEnd);
		Pickup effect = pickup.GetComponent<Pickup>();
		Console.WriteLine($"Pickup spawned: bulletProof {effect.bulletProof}, destroyAll {effect.destroyAll}");
		Touch(pickup, runners[2]);
		Console.WriteLine($"Runner2 took it: bullet-proof {runners[2].bulletProof}, objects on the track {LevelManager.Instance.poolableObjectsCount}");
		GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
		while (runners[2])
		{
			runners[2].gameObject.SendMessage("OnParticleCollision", bullet);
			Run(0.1f);
			Console.WriteLine($"A bullet hit Runner2: {(runners[2] ? "shield lost, sound " + runners[2].audioSource.clip.name : "dead, sound " + AudioManager.Instance.GetComponent<AudioSource>().clip.name)}");
		}

		Spawner barriers = Find<Spawner>("BarrierSpawner");
		Console.WriteLine($"Barrier spawned while the track is busy: {barriers.Spawn(TrackEnd) != null}, spawning disabled {LevelManager.Instance.disableSpawning}");
		foreach (MMPoolableObject onTrack in Object.FindObjectsOfType<MMPoolableObject>()) Collide(onTrack.gameObject, runners[0].gameObject);
		GameObject barrier = barriers.Spawn(TrackEnd);
		Console.WriteLine($"Track cleared: held barrier placed {barrier != null}, its lights on: {barrier.transform.Cast<Transform>().First().gameObject.activeSelf}");

		Collide(barrier, runners[0].gameObject);
		GameObject boss = Find<Spawner>("BossSpawner").Spawn(TrackEnd);
		Console.WriteLine($"Barrier gone: spawning disabled {LevelManager.Instance.disableSpawning}, bosses on the track {LevelManager.Instance.currentBosses.Count}");
		Collide(boss, runners[0].gameObject);
		Console.WriteLine($"Boss defeated: levels up to {game.MaxLevel} unlocked");
		humans.Spawn(TrackEnd);
		Console.WriteLine($"Objects on the track: {LevelManager.Instance.poolableObjectsCount}");
		Find<SpawnManager>("SpawnManager").ResetSpawnerObjs();
		Run(0.1f);
		Console.WriteLine($"Spawners reset: objects on the track {LevelManager.Instance.poolableObjectsCount}");

		SceneManager.LoadScene("Menu");
		Run(5);
		Console.WriteLine($"Back at the menu: levels 1 to {Find<Slider>("LevelSlider").maxValue} unlocked, model {game.modelName}, music {MusicBg.Instance.GetComponent<AudioSource>().clip.name}");
		Find<MenuManager>("Menu").QuitGame();
	}
}
