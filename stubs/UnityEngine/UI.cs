// A plain stand-in for the Unity engine, not Unity: the UI parts and scene loading that the scripts use.
using System;
using System.Linq;

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		float _value, _minValue, _maxValue = 1;
		public float minValue { get => _minValue; set { _minValue = value; this.value = _value; } }
		public float maxValue { get => _maxValue; set { _maxValue = value; this.value = _value; } }
		public float value { get => _value; set => _value = Math.Max(_minValue, Math.Min(_maxValue, value)); }
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// Destroys every object but those kept with DontDestroyOnLoad, then raises sceneLoaded.
		public static void LoadScene(string sceneName)
		{
			GameObject[] unloaded = Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToArray();
			foreach (GameObject g in unloaded) if (g.activeInHierarchy) g.Activate(false);
			foreach (GameObject g in unloaded) g.Die();
			sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
		}
	}
}
