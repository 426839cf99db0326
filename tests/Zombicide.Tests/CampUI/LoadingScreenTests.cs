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
        public void ProgressSliderReachesTheEndAndCompletesWhenTheLoadersAreDone()
        {
            TestPlayer.Boot();
            var controller = Object.FindObjectOfType<UILoaderProgressController>();
            var slider = controller.GetComponentInChildren<Slider>();
            var completed = false;
            controller.OnComplete.AddListener(() => completed = true);

            Assert.True(Runtime.RunUntil(() => completed, 300));

            Assert.True(ZenjectLocator.Container.Resolve<LoaderProgress>().IsDone);
            Assert.Equal(100f, slider.value);
            Assert.False(controller.gameObject.activeSelf);
        }
    }
}
