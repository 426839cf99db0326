/*
 * Looks up localized strings by key, with an optional alternative text that defaults to null, and
 * signals relocalization through an event.
 */
namespace Selrolor.Zombicide.Localization
{
	public delegate void OnLocalizeEvent();

	public interface ILocalizationProvider
	{
		event OnLocalizeEvent OnLocalize;

		bool Contains(string key);
		string Localize(string key, string alt = null);
		string CurrentLanguage { get; }
		}
}
