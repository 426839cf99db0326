/*
 * Scene names are the enum member names, so renaming a member changes the name returned.
 */
namespace Selrolor.Zombicide.Constants
{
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

		public static string GetSceneName(Scene scene)
		{
			return scene.ToString();
		}
	}
}
