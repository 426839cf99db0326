/*
 * Static description of a weapon: a group id taken from the entry's label, plus its class and
 * rarity looked up by key in the backend data's collections. The lookups are lazy links that
 * resolve when a property is first read. Without backend data both links are empty.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Generic;

namespace Selrolor.Zombicide.Backend
{
	public class BackendWeaponStaticInfo : BackendEntity, IWeaponStaticInfo
	{
		private const string PROPERTY_KEY_FOR_CLASS = "class";
		private const string PROPERTY_KEY_FOR_RARITY = "rarity";

		private readonly BackendLazyLink<IClass> classLazyLink;
		private readonly BackendLazyLink<IRarity> raritLazyLink;

		public BackendWeaponStaticInfo(IDictionary<string, object> source, BackendData backendData) : base(source)
		{
			// The class key is read from Properties, while the label below is read from the raw
			// source dictionary.
			classLazyLink = backendData != null ? new BackendLazyLink<IClass>(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_CLASS), backendData.Classes) : BackendLazyLink<IClass>.empty;
			// GroupId is whatever GetSecondPartOfString returns for the label around the "_"
			// separator; a missing label goes in as null.
			GroupId = BackendHelpers.GetSecondPartOfString(BackendHelpers.GetStringSafely(source, "label"), "_");
			raritLazyLink = backendData != null ? new BackendLazyLink<IRarity>(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_RARITY), backendData.Rarities) : BackendLazyLink<IRarity>.empty;
		}

		public string GroupId { get; private set; }

		/// <summary>
		/// Reading the property triggers the lazy lookup in backendData.Classes.
		/// </summary>
		public IClass Class { get { return classLazyLink.Value; } }

		public IRarity Rarity { get { return raritLazyLink.Value; } }
	}
}
