// A plain stand-in for Unity's scene management, not the engine: loading hands on to the loop in
// UnityEngine.Engine.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.LoadLater(name); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.scene }; }
	}
}
