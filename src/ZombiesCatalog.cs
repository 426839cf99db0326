/*
 * Maps zombie species and type pairs to board zombie prefabs in an asset, and binds that asset
 * into the Zenject container for injection.
 */
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame.Zombies;
using UnityEngine;
using Zenject;

[CreateAssetMenu(menuName = "Zombicide/Ingame/Zombies")]
public class ZombiesCatalog : ScriptableObjectInstaller
{
	[SerializeField]
	private Zombie[] zombies = null;

	public Zombie[] Zombies => zombies;

	public override void InstallBindings()
	{
		Container.BindInstance(this).AsSingle();
	}
 
	[System.Serializable]
	public struct Zombie
	{
		public ZombieSpecies ZombieSpecies;
		public ZombieType ZombieType;
		public BoardZombie ZombiePrefab;
	}
}
