/*
 * Boots the player and watches the loading screen twice: its slider is sampled on each step until
 * the project loader is done, then the player runs on and the progress controller's completion
 * event is awaited. It checks that progress climbs without going back. It then checks that
 * progress ends full, with the shared loader progress done and the controller hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using Selrolor.Zombicide.Loading.Progress;
using Selrolor.Zombicide.UI.Loading;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class LoadingScreenTests
    {
        [Fact]
        public void ProgressMovesWhileTheChainRunsAndTheCampsSliderCompletesWhenTheLoadersAreDone()
        {
            var player = TestPlayer.Create();
            player.Start();
            var start = Object.FindObjectOfType<UILoaderProgressController>().GetComponentInChildren<Slider>();
            var shown = new List<float>();
            Runtime.RunUntil(() => { shown.Add(start.value); return GamePlayer.ProjectLoader.IsDone; }, 300);

            Assert.Equal("LoadingScene", start.gameObject.scene.name);
            Assert.True(shown.Distinct().Count() > 2);
            // OrderBy is stable, so the sorted copy equals the samples only if no sample is lower
            // than the one before it.
            Assert.Equal(shown.OrderBy(value => value), shown);

            Assert.Equal(0, player.Run(3000));
            var controller = Object.FindObjectOfType<UILoaderProgressController>();
            var slider = controller.GetComponentInChildren<Slider>();
            var completed = false;
            // The listener is attached before running on, so a completion raised before this point
            // would not be counted and the wait below would run out.
            controller.OnComplete.AddListener(() => completed = true);

            Assert.True(Runtime.RunUntil(() => completed, 300));

            Assert.True(ZenjectLocator.Container.Resolve<LoaderProgress>().IsDone);
            Assert.Equal(100f, slider.value);
            Assert.False(controller.gameObject.activeSelf);
        }
    }
}
