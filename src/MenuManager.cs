/*
 * Runs the main menu: Start loads saved progress before reading MaxLevel to cap the level slider,
 * and StartGame stores the chosen level, saves, then loads the game scene.
 */
using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.UI;
using MoreMountains.InfiniteRunnerEngine;

public class MenuManager : Singleton<MenuManager> {

	public Slider LevelSlider;

	void Start () {
		GameManager.Instance.SetTimeScale (1f);

		GameManager.Instance.Load();
		LevelSlider.maxValue = GameManager.Instance.MaxLevel;

		GetComponent<CharacterSelection> ().Initialize ();
	}

	public void StartGame() {
		// The cast truncates the slider value, so 2.7 becomes level 2.
		GameManager.Instance.CurrentLevel =  (int) LevelSlider.value;
		GameManager.Instance.Save ();
		LoadingSceneManager.LoadScene ("ZombieRunner");
	}

	public void QuitGame() {
		Application.Quit ();
	}
}
