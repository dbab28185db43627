using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Loads the scenes of the game
	/// </summary>
	public class LoadingSceneManager : MonoBehaviour
	{
		public static void LoadScene(string sceneToLoad)
		{
			SceneManager.LoadScene(sceneToLoad);
		}
	}
}
