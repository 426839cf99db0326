/*
 * Reads a two-character bundle from a data row: two character currency strings and an in-app
 * purchase id read from the iap_id_android key. Each currency is turned into a character through
 * the BackendManager singleton's character catalog. That catalog must therefore be loaded before a
 * bundle is constructed, because the lookup happens once in the constructor.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Backend {
	public class BackendCharactersBundle : BackendEntity, ICharactersBundle {
		private const string PROPERTY_KEY_FOR_FIRST_CHARACTER = "first_character";
		private const string PROPERTY_KEY_FOR_SECOND_CHARACTER = "second_character";
		private const string PROPERTY_KEY_FOR_IAP_ID = "iap_id_android";

		public BackendCharactersBundle(IDictionary<string, object> source) : base(source) {
			this.FirstCharacterCurrency = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_FIRST_CHARACTER);
			this.SecondCharacterCurrency = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_SECOND_CHARACTER);
			// Whatever the lookup returns is stored at construction and never refreshed if the
			// catalog changes later.
			this.FirstCharacter = Singleton<BackendManager>.Instance.Data.Characters.GetCharacterByCurrency(this.FirstCharacterCurrency);
			this.SecondCharacter = Singleton<BackendManager>.Instance.Data.Characters.GetCharacterByCurrency(this.SecondCharacterCurrency);
			this.IapId = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_IAP_ID);
		}

		public ICharacter FirstCharacter { get; private set; }

		public ICharacter SecondCharacter { get; private set; }

		public string FirstCharacterCurrency { get; private set; }

		public string SecondCharacterCurrency { get; private set; }

		public string IapId { get; private set; }
	}
}
