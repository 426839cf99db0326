/*
 * Turns a weapon's property dictionary into attack-animation settings. It reads the nested
 * "anim_info" dictionary and converts its string entries into the animation type, shot type and
 * weapon length enums, plus a sound id string. A missing key or an unknown name gives the enum's
 * default value instead of an exception.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardWeaponAnimInfo
	{
		// table for weapons.animInfo
		const string PROPPERTY_KEY_FOR_ANIM_INFO = "anim_info";
		const string PROPERTY_KEY_FOR_ANIM_TYPE = "anim_type";
		const string PROPERTY_KEY_FOR_SHOOT_TYPE = "shoot_type";
		const string PROPERTY_KEY_FOR_LENGTH = "length";
		const string PROPERTY_KEY_FOR_SOUND_ID = "sound_id";

		public BoardWeaponAnimInfo(IDictionary<string, object> Properties)
		{
			// Every other value comes from this nested dictionary, not from the top-level
			// properties.
			var animInfo = BackendHelpers.GetDictionarySafely(Properties, PROPPERTY_KEY_FOR_ANIM_INFO);
			AnimType = GetEnumByID<AttackAnimType>(BackendHelpers.GetStringSafely(animInfo, PROPERTY_KEY_FOR_ANIM_TYPE));
			ShootType = GetEnumByID<ShootType>(BackendHelpers.GetStringSafely(animInfo, PROPERTY_KEY_FOR_SHOOT_TYPE));
			WeaponLength = GetEnumByID<WeaponLength>(BackendHelpers.GetStringSafely(animInfo, PROPERTY_KEY_FOR_LENGTH));
			Sound = BackendHelpers.GetStringSafely(animInfo, PROPERTY_KEY_FOR_SOUND_ID);
		}

		public AttackAnimType AnimType { get; private set; }
		public ShootType ShootType { get; private set; }
		public WeaponLength WeaponLength { get; private set; }
		public string Sound { get; private set; }

		/// <summary>
		/// Enum.IsDefined with a string matches enum member names exactly and is case-sensitive. A
		/// numeric string such as "1", or a name in different case, is not defined and falls back
		/// to default(T), the zero value. Only a name that passes this check reaches Enum.Parse, so
		/// parsing cannot fail here.
		/// </summary>
		private T GetEnumByID<T>(string id)
		{
			if (null == id)
			{
				return default(T);
			}
			if (false == Enum.IsDefined(typeof(T), id))
			{
				return default(T);
			}
			return (T)Enum.Parse(typeof(T), id);
		}
	}
}
