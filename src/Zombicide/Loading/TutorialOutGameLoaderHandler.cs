/*
 * Builds the out-game tutorial: loads a TutorialStepsSetter from an asset bundle URI, instantiates
 * its step prefabs under this object unless the tutorial is disabled, and wraps them with the
 * layer manager in a TutorialManagerOutGame. That manager is bound as the single TutorialManager,
 * and this game object is then injected so its components can receive it.
 */
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.Tutorial.Outgame;
using Selrolor.Zombicide.UI.Tutorial;
using Zenject;

namespace Selrolor.Zombicide.Loading {
	public class TutorialOutGameLoaderHandler : LoaderHandler {

		#region Inspector

		[Inject]
		private DiContainer diContainer;

		[UnityEngine.SerializeField]
		private string tutorialStepsSetterUri;

		[Inject]
		[UnityEngine.SerializeField]
		private UITutorialLayerManager tutorialLayerManager;

		#endregion


		#region Methods

		protected override void Execution() {

			TutorialStepsSetter setter = AssetBundleHelpers.LoadAsset<TutorialStepsSetter>(tutorialStepsSetterUri);
			var steps = new List<UITutorialStep>();

			bool enabled = !Parameters.DisabledTutorial;

			// A disabled tutorial or a missing setter still yields a manager, with no steps.
			if (enabled && setter != null) {
				foreach (var s in setter.TutorialSteps) {
					steps.Add(Instantiate(s, transform));
				}
			}

			TutorialManagerOutGame tutorialManager = new TutorialManagerOutGame(tutorialLayerManager, steps);
			// Uses the injected container or, failing that, the one located for this component.
			diContainer = diContainer ?? Zenject.ZenjectLocator.GetContainer(this);
			diContainer.Bind<TutorialManager>().To<TutorialManager>().FromInstance(tutorialManager).AsSingle();
			diContainer.InjectGameObject(gameObject);

			Done();
		}
		#endregion

	}
}
