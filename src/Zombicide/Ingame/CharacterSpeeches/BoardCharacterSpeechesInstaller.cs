/*
 * Sets up character speech bubbles in the Zenject container. It binds one speech manager and a
 * pool of speech view instances from a prefab. It also binds a set of handlers, one per game event
 * such as a zombie kill, an opened door or a wound, each created eagerly.
 */
using Zenject;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class BoardCharacterSpeechesInstaller : MonoInstaller
    {
        [SerializeField] private BoardCharacterSpeechesView speechViewPrefab;


        public override void InstallBindings()
        {
            // A single manager is shared, bound both as its own type and as every interface it
            // implements.
            Container.BindInterfacesAndSelfTo<BoardCharacterSpeechesManager>()
            .AsSingle();

            // Three views are created from the prefab up front, and more as the pool grows. They
            // are grouped under a "CharacterSpeechViews" transform to keep the hierarchy tidy.
            Container.BindMemoryPool<BoardCharacterSpeechesView, BoardCharacterSpeechesView.Pool>()
            .WithInitialSize(3)
            .FromComponentInNewPrefab(speechViewPrefab)
            .UnderTransformGroup("CharacterSpeechViews");

            // Handlers are bound after the manager and pool, in the same container.
            InstallHandlers();
        }

        private void InstallHandlers()
        {
            // NonLazy makes the container create each handler at startup, even though nothing
            // injects it, so it is already listening when its event first happens.
            Container.BindInterfacesAndSelfTo<CharacterSpeechAbominationSpawnHandler>()
            .AsSingle()
            .NonLazy();

            Container.BindInterfacesAndSelfTo<CharacterSpeechCharacterWalkedHandler>()
            .AsSingle()
            .NonLazy();

            Container.BindInterfacesAndSelfTo<CharacterSpeechDoorOpenHandler>()
            .AsSingle()
            .NonLazy();

            Container.BindInterfacesAndSelfTo<CharacterSpeechKillZombieHandler>()
            .AsSingle()
            .NonLazy();

            Container.BindInterfacesAndSelfTo<CharacterSpeechObjectiveCollectedHandler>()
            .AsSingle()
            .NonLazy();

            Container.BindInterfacesAndSelfTo<CharacterSpeechReachExitGoalHandler>()
            .AsSingle()
            .NonLazy();

            Container.BindInterfacesAndSelfTo<CharacterSpeechWoundedAndLowHpHandler>()
            .AsSingle()
            .NonLazy();

            Container.BindInterfacesAndSelfTo<CharacterSpeechWoundedByCharacterHandler>()
            .AsSingle()
            .NonLazy();

            Container.BindInterfacesAndSelfTo<CharacterSpeechWoundedByOponentHandler>()
            .AsSingle()
            .NonLazy();

            Container.BindInterfacesAndSelfTo<CharacterSpeechZombiesInZoneTutorialHandler>()
            .AsSingle()
            .NonLazy();

			 Container.BindInterfacesAndSelfTo<CharacterSpeechZombiesInZoneHandler>()
            .AsSingle()
            .NonLazy();

			Container.BindInterfacesAndSelfTo<CharacterSpeechZombieBreakBarricadeHandler>()
				.AsSingle()
				.NonLazy();

        }
    }
}
