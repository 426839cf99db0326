/*
 * Registers project-wide single instances in the Zenject container. This includes the one
 * LoaderProgress that every LoaderHandler receives through injection, so all handlers report into
 * the same progress. Installing the bindings also assigns the static localization provider.
 */
using Selrolor.Zombicide.Audio;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.Authentication;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Loading.Progress;
using Selrolor.Zombicide.PushNotifications;
using Selrolor.Zombicide.Services.OneSignalSDK;
using Selrolor.Zombicide.Services.PlayRealSDK;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public sealed class ProjectInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			Container.BindInterfacesAndSelfTo<AudioManager>().AsSingle();
			Container.Bind<AssetCache>().To<AssetCache>().AsSingle();
			
			Container.Bind<AuthenticationLogin>().To<AuthenticationLogin>().AsSingle();
			Container.Bind<AuthenticationAccountsManaging>().To<AuthenticationAccountsManaging>().AsSingle();

			Container.Bind<PlayRealUserInfo>().To<PlayRealUserInfo>().AsSingle();
			
			Container.Bind<LoaderProgress>().To<LoaderProgress>().AsSingle();
			
			// OneSignalManager is exposed both as the push notification service and as
			// IInitializable.
			Container.Bind<IPushNotificationService>().To<OneSignalManager>().AsSingle();
			Container.Bind<IInitializable>().To<OneSignalManager>().AsSingle();
			
			LocalizationManager.LocalizationProvider = new LocalizationProvider();
		}
	}
}
