namespace Selrolor.Zombicide.Constants
{
	/// <summary>
	/// Scenes of the project
	/// </summary>
	public static class ConstantsScenes
	{
		public enum Scene
		{
			LoadingScene,
			OutGameScene,
			BoardGameScene,
			RewardScene,
			BoardGame
		}

		/// <summary>
		/// Scene name as the scene manager knows it
		/// </summary>
		public static string GetSceneName(Scene scene)
		{
			return scene.ToString();
		}
	}
}
