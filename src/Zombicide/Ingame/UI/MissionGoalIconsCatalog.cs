/*
 * Stores sprites for mission goal icons in an asset. Each goal type has an icon, and kill goals
 * have per-species, per-zombie-type icons. The asset binds itself into the Zenject container so
 * consumers can inject it.
 */
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame.UI
{
	[CreateAssetMenu(menuName = "Zombicide/UI/MissionGoalIcons")]
	public class MissionGoalIconsCatalog : ScriptableObjectInstaller
	{
		[SerializeField]
		private GoalIcon[] _icons = null;
		[SerializeField]
		private KillNZombiesGoalIcons[] _killZombiesIcons = null;

		public GoalIcon[] Icons => _icons;
		public KillNZombiesGoalIcons[] KillZombiesIcons => _killZombiesIcons;

		public override void InstallBindings()
		{
			// Binds this asset instance itself, so consumers read the lists as set in the asset.
			Container.BindInstance(this).AsSingle();
		}

		[System.Serializable]
		public struct GoalIcon
		{
			public MissionGoalType GoalType;
			public Sprite Icon;
		}

		[System.Serializable]
		public struct KillNZombiesGoalIcons
		{
			public ZombieSpecies ZombieSpecies;
			public KillZombieIcon[] Icons;
		}

		[System.Serializable]
		public struct KillZombieIcon
		{
			public ZombieType ZombieType;
			public Sprite Icon;
		}
	}
}
