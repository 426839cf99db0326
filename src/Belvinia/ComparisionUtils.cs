/*
 * Compares two non-generic collections element by element, in enumeration order, to decide whether
 * an updated collection matches the original. Nested collections are compared recursively,
 * dictionary-based entities through their own difference check, key-value pairs by key and value,
 * and other elements with Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Belvinia.Entities;
using System.Reflection;

namespace Belvinia
{
	public class ComparisionUtils
	{
		public ComparisionUtils ()
		{
		}

		/// <summary>
		/// Two nulls count as the same, and one null against a non-null counts as different. Order
		/// matters, so {1,2} and {2,1} differ.
		/// </summary>
		public static bool AreCollectionsSame (ICollection original, ICollection updated)
		{
			if (updated == null && original == null)
				return true;

			if (updated == null && original != null)
				return false;

			if (updated != null && original == null)
				return false;

			IEnumerator original_enumerator = original.GetEnumerator ();
			IEnumerator updated_enumerator = updated.GetEnumerator ();

			// Both enumerators move once up front so Current refers to the first element when the
			// loop starts. Each pass of the loop then advances both together.
			original_enumerator.MoveNext ();
			updated_enumerator.MoveNext ();

			if (original.Count != updated.Count)
				return false;

			for (int i = 0; i < original.Count; i++) {
				// This is reference equality on objects, so the same instance, or null on both
				// sides, skips the checks below. Equal values held in separate boxes fall through
				// to those checks.
				if (original_enumerator.Current == updated_enumerator.Current) {
					original_enumerator.MoveNext ();
					updated_enumerator.MoveNext ();
					continue;
				}

				ICollection currentOriginal = null;
				ICollection currentUpdated = null;
				currentOriginal = original_enumerator.Current as ICollection;
				currentUpdated = updated_enumerator.Current as ICollection;
				if (currentOriginal != null && currentUpdated != null) {
					if (!AreCollectionsSame (currentOriginal, currentUpdated))
						return false;
				} else {
					// Once the reference check has failed, null on just one side means the
					// elements differ.
					if (original_enumerator.Current == null || updated_enumerator.Current == null)
						return false;
					Type originalType = original_enumerator.Current.GetType ();
					Type updatedType = updated_enumerator.Current.GetType ();

					bool isKeyValuePair = originalType.IsGenericType && originalType.GetGenericTypeDefinition () != null
						&& originalType.GetGenericTypeDefinition () == typeof(KeyValuePair<,>);

					if (originalType != updatedType)
						return false;

					if (original_enumerator.Current == null && updated_enumerator.Current != null)
						return false;

					// Any non-null result from GetDifferences is treated as a mismatch.
					if (originalType.IsSubclassOf (typeof(DictionaryBasedEntity))) {
						DictionaryBasedEntity current1 = null;
						DictionaryBasedEntity current2 = null;
						current1 = original_enumerator.Current as DictionaryBasedEntity;
						current2 = updated_enumerator.Current as DictionaryBasedEntity;
						if (current1.GetDifferences (current2) != null)
							return false;
					} else if (isKeyValuePair) {
						// KeyValuePair is a generic struct, so its Key and Value are read through
						// reflection on the concrete type and compared with object.Equals.
						PropertyInfo keyField = originalType.GetProperty ("Key");
						object key1 = keyField.GetValue (original_enumerator.Current, null);
						object key2 = keyField.GetValue (updated_enumerator.Current, null);
						if (!object.Equals (key1, key2))
							return false;
						keyField = originalType.GetProperty ("Value");
						object value1 = keyField.GetValue (original_enumerator.Current, null);
						object value2 = keyField.GetValue (updated_enumerator.Current, null);
						if (!object.Equals (value1, value2))
							return false;
					} else if (originalType.IsValueType && updatedType.IsValueType) {
						if (!original_enumerator.Current.Equals (updated_enumerator.Current))
							return false;
					} else {
						if (!original_enumerator.Current.Equals (updated_enumerator.Current))
							return false;
					}
				}
				original_enumerator.MoveNext ();
				updated_enumerator.MoveNext ();
			}
			return true;
		}
	}
}
