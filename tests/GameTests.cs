using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;
using Xunit;
using static Scenes;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// The engine stand-in's world is static: each test starts from an empty one, with no saved progress.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance per test; DeleteAll empties only the in-memory table, so a
	/// PlayerPrefs.txt from an earlier Save stays on disk.
	/// </summary>
	public GameTests()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Advances the new level by 0.1 s; the spawner-bounds test calls BuildLevel alone so its first
	/// spawn attempt comes before any time passes.
	/// </summary>
	static void Level()
	{
		BuildLevel();
		Run(0.1f);
	}

	/// <summary>
	/// Gives null when the spawner declines, which tests use to check delays, pools and held
	/// spawning.
	/// </summary>
	static GameObject Spawn(string spawner) => Find<Spawner>(spawner).Spawn(TrackEnd);

	[Fact]
	public void MenuStartCapsTheSliderAtTheSavedLevelAndShowsTheSavedModel()
	{
		PlayerPrefs.SetInt("MaxLevel", 3);
		PlayerPrefs.SetString("modelName", "Zombie_Red");
		BuildMenu();
		Run(0.1f);
		Slider slider = Find<Slider>("LevelSlider");
		// The slider clamps on assignment, so once the menu has capped it at the saved level, 7 is
		// stored as 3.
		slider.value = 7;
		Assert.Equal(3, slider.value);
		Assert.Equal(new[] { "Zombie_Red" }, Object.FindObjectsOfType<Renderer>().Select(r => r.gameObject.name));
	}

	[Fact]
	public void LevelSliderLabelShowsItsValue()
	{
		BuildMenu();
		Run(0.1f);
		// Raised first because assigning value clamps at once, so 2.5 could otherwise be cut down.
		Find<Slider>("LevelSlider").maxValue = 5;
		Find<Slider>("LevelSlider").value = 2.5f;
		Find<LevelSlider>("LevelSlider").UpdateSliderValueText();
		Assert.Equal("2.5", Find<Text>("Handle").text);
	}

	[Fact]
	public void CharacterPickerWrapsPicksAndShowsOneModelWithItsMaterial()
	{
		BuildMenu();
		Run(0.1f);
		CharacterSelection picker = Find<CharacterSelection>("Menu");
		// Back from the start gives Zombie_Red and forward from it gives Zombie_Blue, so those two
		// sit at the wrapping ends of the list, with Zombie_Green at index 1.
		picker.LoadPrev();
		Assert.Equal("Zombie_Red", GameManager.Instance.modelName);
		picker.LoadNext();
		Assert.Equal("Zombie_Blue", GameManager.Instance.modelName);
		picker.LoadModelInt(1);
		Renderer shown = Object.FindObjectsOfType<Renderer>().Single();
		Assert.Equal("Zombie_Green", shown.gameObject.name);
		Assert.Equal("Zombie_Green_Material", shown.material.name);
		Assert.Equal("Zombie_Green", GameManager.Instance.modelName);
	}

	[Fact]
	public void StartGameSavesTheTruncatedLevelAndLoadsZombieRunnerAndQuitRaisesQuitting()
	{
		// MaxLevel 5 keeps 2.7 from being clamped, so the saved 2 shows truncation, not rounding
		// to 3.
		PlayerPrefs.SetInt("MaxLevel", 5);
		BuildMenu();
		Run(0.1f);
		string loaded = null;
		bool quit = false;
		SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
		Application.quitting += () => quit = true;
		MenuManager menu = Find<MenuManager>("Menu");
		Find<Slider>("LevelSlider").value = 2.7f;
		menu.StartGame();
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal("ZombieRunner", loaded);
		// LoadScene destroys each root object not kept across loads, including the menu.
		Assert.Null(GameObject.Find("Menu"));
		menu.QuitGame();
		Assert.True(quit);
	}

	[Fact]
	public void LaneChangesMoveOneLaneStopAtTheEdgeAndAreRefusedWhileMovingOrLocked()
	{
		Level();
		LaneRunner runner = Find<LaneRunner>("Runner1");
		// The asserts give z = 3 × (3 − lane): Runner1 starts in lane 3 at z 0, and each left move
		// lowers the lane by one and raises z by 3.
		runner.LeftStart();
		// Made while the first move is under way, so it is refused and the runner ends in lane 2.
		runner.LeftStart();
		Run(0.4f);
		Assert.Equal(1.5f, runner.transform.position.z, 3);
		Run(0.6f);
		Assert.Equal((2, 3f), (runner.getCurrentLane(), runner.transform.position.z));
		runner.LeftStart();
		Run(1);
		runner.LeftStart();
		Run(1);
		Assert.Equal((1, 6f), (runner.getCurrentLane(), runner.transform.position.z));
		// The lock blocks the request made right after it, so z stays 6; the next request, after
		// the lock runs out, reaches z 3.
		runner.LockLane(0.5f);
		runner.RightStart();
		Run(1);
		Assert.Equal(6f, runner.transform.position.z);
		runner.RightStart();
		Run(1);
		Assert.Equal(3f, runner.transform.position.z);
		LaneRunner threeLanes = Find<LaneRunner>("Runner0");
		// With three lanes only lanes 2 to 4 are used, so Runner0, starting in lane 2 at z 3, is
		// refused; the last right request is refused at the lane-4 edge, z −3.
		threeLanes.NumberOfLanes = 3;
		threeLanes.LeftStart();
		Assert.Equal(2, threeLanes.getCurrentLane());
		threeLanes.RightStart();
		Run(1);
		threeLanes.RightStart();
		Run(1);
		threeLanes.RightStart();
		Assert.Equal((4, -3f), (threeLanes.getCurrentLane(), threeLanes.transform.position.z));
	}

	[Fact]
	public void RunnerBehindCatchUpXMovesForwardAStoppedRunnerIsCarriedBackAndOneBehindTheDeathLineDies()
	{
		Level();
		LaneRunner behind = Find<LaneRunner>("Runner0");
		LaneRunner stopped = Find<LaneRunner>("Runner1");
		LaneRunner fallen = Find<LaneRunner>("Runner2");
		behind.transform.position = new Vector3(-5, 0, 3);
		fallen.transform.position = new Vector3(-11, 0, -3);
		// Stop(0.45) covers part of the one-second run; the stopped runner is expected carried
		// back to x −1 and the one behind moved up 0.5, from −5 to −4.5.
		stopped.Stop(0.45f);
		Run(1);
		Assert.Equal(-4.5f, behind.transform.position.x, 3);
		Assert.Equal(-1f, stopped.transform.position.x, 3);
		// Uses == rather than Assert.Null, which checks only the bare reference.
		Assert.True(fallen == null);
	}

	[Fact]
	public void RunnerThatHitsAStoppedRunnerAheadChangesLane()
	{
		Level();
		LaneRunner hitter = Find<LaneRunner>("Runner1");
		LaneRunner ahead = Find<LaneRunner>("Runner0");
		hitter.transform.position = new Vector3(-1, 0, 0);
		Collide(hitter.gameObject, ahead.gameObject);
		Run(1);
		Assert.Equal(3, hitter.getCurrentLane());
		ahead.Stop(5);
		// Only once the runner ahead is stopped does the collision send the hitter off lane 3;
		// either side is open, so only leaving is asserted.
		Collide(hitter.gameObject, ahead.gameObject);
		Run(1);
		Assert.NotEqual(3, hitter.getCurrentLane());
		hitter.NumberOfLanes = 3;
		for (int i = 0; i < 6; i++)
		{
			ahead.transform.position = new Vector3(0, 0, 3);
			hitter.transform.position = new Vector3(-1, 0, -3);
			// Position was set directly, so the lane is recomputed from z −3: lane 4, the edge
			// with three lanes.
			hitter.UpdateCurrentLane();
			ahead.Stop(1);
			Collide(hitter.gameObject, ahead.gameObject);
			// 1.1 s outlasts the one-second stop; from the edge the only way round is lane 3,
			// checked six times.
			Run(1.1f);
			Assert.Equal(3, hitter.getCurrentLane());
		}
	}

	[Fact]
	public void EatingStopsAndLocksThePlayerAndKillsAndScoresTheObject()
	{
		Level();
		LaneRunner runner = Find<LaneRunner>("Runner1");
		GameObject human = Spawn("HumanSpawner");
		Touch(human, runner);
		Assert.True(runner.GetComponent<Animator>().GetBool("eat"));
		Assert.False(human.GetComponent<CapsuleCollider>().enabled);
		Assert.True(human.transform.GetComponentInChildren<Animator>().GetBool("Death_b"));
		Assert.Equal(10, GameManager.Instance.Points);
		// Eating stops and locks the runner: the left move is refused (z stays 0) and it drifts
		// back past x −1.
		runner.LeftStart();
		Run(1);
		Assert.Equal(0f, runner.transform.position.z);
		Assert.True(runner.transform.position.x < -1);
		human.SetActive(false);
		human.SetActive(true);
		Assert.True(human.GetComponent<CapsuleCollider>().enabled);
		// An untagged runner scores nothing, so the points stay at 10.
		runner.gameObject.tag = "Untagged";
		Touch(human, runner);
		Assert.Equal(10, GameManager.Instance.Points);
	}

	[Fact]
	public void BulletKillsARunnerWithAnExplosionButOnlyBreaksAShield()
	{
		Level();
		LaneRunner runner = Find<LaneRunner>("Runner0");
		GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
		// The first hit only uses up the shield and plays ShieldBreak; the second kills the
		// runner.
		runner.bulletProof = true;
		runner.gameObject.SendMessage("OnParticleCollision", bullet);
		Run(0.1f);
		Assert.False(runner.bulletProof);
		Assert.Equal("ShieldBreak", runner.audioSource.clip.name);
		runner.gameObject.SendMessage("OnParticleCollision", bullet);
		Run(0.1f);
		Assert.True(runner == null);
		Assert.Equal(new Vector3(0, 1, 3), GameObject.Find("Explosion").transform.position);
		Assert.True(AudioManager.Instance.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void PickupPicksOneColouredEffectAndEatingItAppliesIt()
	{
		Level();
		LaneRunner runner = Find<LaneRunner>("Runner0");
		Pickup pickup = Spawn("PickupSpawner").GetComponent<Pickup>();
		// A new pickup has exactly one of its two effects, and every particle system takes that
		// effect's colour.
		Assert.NotEqual(pickup.bulletProof, pickup.destroyAll);
		Assert.All(pickup.GetComponentsInChildren<ParticleSystem>(), p => Assert.Equal(pickup.getActiveColor(), p.startColor));
		pickup.bulletProof = true;
		pickup.destroyAll = false;
		Touch(pickup.gameObject, runner);
		Assert.True(runner.bulletProof);
		Assert.Equal(pickup.bulletProofColor, runner.pickupParticles.startColor);
		GameObject human = Spawn("HumanSpawner");
		pickup.bulletProof = false;
		pickup.destroyAll = true;
		Touch(pickup.gameObject, runner);
		// destroyAll deactivates the human on the track but leaves the pickup active.
		Assert.False(human.activeSelf);
		Assert.True(pickup.gameObject.activeSelf);
		Assert.Equal(pickup.destroyAllColor, runner.pickupParticles.startColor);
	}

	[Fact]
	public void SpawnerPlacesAnObjectWithinItsBoundsWithItsSoundAndChildren()
	{
		BuildLevel();
		// Nothing spawns before time passes; with InitialDelay 1 there is still nothing at 0.5 s
		// and a human by 1.1 s.
		Assert.Null(Spawn("HumanSpawner"));
		Find<Spawner>("HumanSpawner").InitialDelay = 1;
		Run(0.5f);
		Assert.Null(Spawn("HumanSpawner"));
		Run(0.6f);
		Transform human = Spawn("HumanSpawner").transform;
		Assert.Contains(human.position.z, new[] { -6f, -3f, 0f, 3f, 6f });
		Assert.InRange(human.localScale.x, 0.8f, 1);
		Assert.InRange(human.eulerAngles.y, 0, 30);
		Assert.Equal("HumanSpawnerSound", Find<AudioSource>("HumanSpawner").clip.name);
		Spawn("PickupSpawner");
		Assert.Equal("PickupChime", Find<AudioSource>("PickupSpawner").clip.name);
		GameObject boss = Spawn("BossSpawner");
		Assert.NotNull(boss.GetComponent<Boss>());
		// A deactivated boss is handed out again, and the boss list still holds one entry after
		// two spawns.
		boss.SetActive(false);
		Assert.Same(boss, Spawn("BossSpawner"));
		Assert.Single(LevelManager.Instance.currentBosses);
	}

	[Fact]
	public void LaneLockingPieceIsHeldUntilTheTrackIsClearThenSpawningResumes()
	{
		Level();
		GameObject human = Spawn("HumanSpawner");
		// While the human is on the track the barrier is held back and human spawning is held too.
		Assert.Null(Spawn("BarrierSpawner"));
		Assert.Null(Spawn("HumanSpawner"));
		Collide(human, human);
		GameObject barrier = Spawn("BarrierSpawner");
		Assert.True(barrier.transform.Cast<Transform>().Single().gameObject.activeSelf);
		Assert.Null(Spawn("HumanSpawner"));
		// After the barrier meets the human, spawning is re-enabled and both spawners give objects
		// again.
		Collide(barrier, human);
		Assert.NotNull(Spawn("BarrierSpawner"));
		Assert.False(LevelManager.Instance.disableSpawning);
		Assert.NotNull(Spawn("HumanSpawner"));
	}

	[Fact]
	public void LastBossDefeatedUnlocksAndSavesTheNextLevel()
	{
		Level();
		GameManager.Instance.CurrentLevel = 2;
		GameObject boss = Spawn("BossSpawner");
		LevelManager.Instance.currentBosses.Add(boss.GetComponent<Boss>());
		Collide(boss, boss);
		Assert.Equal(1, GameManager.Instance.MaxLevel);
		LevelManager.Instance.currentBosses.Clear();
		// With no bosses left on level 2, level 3 is unlocked and saved.
		LevelManager.Instance.CheckIfAllBossesDefeated();
		Assert.Equal(3, PlayerPrefs.GetInt("MaxLevel"));
		GameManager.Instance.CurrentLevel = 1;
		// An earlier level's win here does not lower MaxLevel: level 1 would unlock 2, but 3 is
		// kept.
		LevelManager.Instance.CheckIfAllBossesDefeated();
		Assert.Equal(3, GameManager.Instance.MaxLevel);
	}

	[Fact]
	public void DestroyOnCollisionReturnsToThePoolAndResetRefillsEveryPool()
	{
		Level();
		GameObject human = Spawn("HumanSpawner");
		Collide(human, human);
		Assert.Equal(0, LevelManager.Instance.poolableObjectsCount);
		// Six humans can be out at once; the seventh request finds the pool empty.
		for (int i = 0; i < 6; i++) Assert.NotNull(Spawn("HumanSpawner"));
		Assert.Null(Spawn("HumanSpawner"));
		// After the reset and a short run, the first human is destroyed and spawning works again.
		Find<SpawnManager>("SpawnManager").ResetSpawnerObjs();
		Run(0.1f);
		Assert.True(human == null);
		Assert.Equal(0, LevelManager.Instance.poolableObjectsCount);
		Assert.NotNull(Spawn("HumanSpawner"));
	}

	[Fact]
	public void AudioManagerPlaysARandomClipOfAGroup()
	{
		Level();
		AudioManager sounds = AudioManager.Instance;
		AudioSource own = sounds.GetComponent<AudioSource>();
		AudioSource runner = Find<LaneRunner>("Runner0").audioSource;
		sounds.PlayRandomAttackSound(null);
		Assert.Contains(own.clip, sounds.AttackSounds);
		sounds.PlayRandomSpawnSound(runner);
		Assert.Contains(runner.clip, sounds.SpawnSounds);
		// With no attack clips nothing changes, and an idle request right after keeps the spawn
		// clip; 1.1 s later the idle request goes through.
		sounds.AttackSounds.Clear();
		sounds.PlayRandomAttackSound(runner);
		sounds.PlayRandomIdleSound(runner);
		Assert.Contains(runner.clip, sounds.SpawnSounds);
		Run(1.1f);
		sounds.PlayRandomIdleSound(runner);
		Assert.Contains(runner.clip, sounds.IdleSounds);
	}

	[Fact]
	public void MusicKeepsOnePlayerAndMovesToTheNextClipWrappingRound()
	{
		BuildMenu();
		Run(0.1f);
		SceneManager.LoadScene("Menu");
		BuildMenu();
		Run(0.1f);
		Assert.Single(Object.FindObjectsOfType<MusicBg>());
		AudioSource music = MusicBg.Instance.GetComponent<AudioSource>();
		List<AudioClip> played = new List<AudioClip>();
		for (int i = 0; i < 150; i++)
		{
			Engine.Frame(0.1f);
			if (played.LastOrDefault() != music.clip) played.Add(music.clip);
		}
		int[] order = played.Select(clip => System.Array.IndexOf(MusicBg.Instance.musicbg, clip)).ToArray();
		// The modulus assumes three clips; more than three changes force a wrap, as in 1, 2, 0, 1.
		Assert.True(order.Length > 3);
		for (int i = 1; i < order.Length; i++) Assert.Equal((order[i - 1] + 1) % 3, order[i]);
	}

	[Fact]
	public void HumanShowsOneVariantAndItsAnimatorGetsTheDefaultAnimation()
	{
		Level();
		GameObject human = Spawn("HumanSpawner");
		List<GameObject> variants = human.GetComponent<RandomObjectFromList>().allObjects;
		// Only one variant is active, but the animation check accepts any variant's animator,
		// active or not.
		Assert.Single(variants, variant => variant.activeSelf);
		Assert.Contains(variants.Select(v => v.GetComponent<Animator>()), a => a.GetInteger("Animation_int") == 2 && a.GetFloat("Speed_f") == 0.5f);
	}
}
