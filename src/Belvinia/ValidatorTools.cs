/*
 * Argument checks that return true when a value passes and false otherwise, reporting each failure
 * as an exception through CallbackTools.NotifyError with the caller's error callback. Callers
 * branch on the returned bool to stop early. In the first three checks, passing logError as false
 * suppresses the report but still returns false.
 */
using System;
using System.Collections;
using Belvinia.Entities;

namespace Belvinia
{
    public static class ValidatorTools
    {
        public static bool StringArgumentIsNotNullOrEmpty(string fieldValue, string fieldName, System.Action<System.Exception> errorCallback, bool logError = true)
        {
            if (string.IsNullOrEmpty(fieldValue))
            {
                string errorMessage = string.Format("Argument `{0}` cannot be null or empty.", fieldName);
                if (logError)
                {
                    CallbackTools.NotifyError(new InvalidSDKUsageException(errorMessage), errorCallback);
                }
                return false;
            }
            return true;
        }

        public static bool ArgumentIsNotNull(object fieldValue, string fieldName, System.Action<System.Exception> errorCallback, bool logError = true, string customMessage = null)
        {
            if (fieldValue == null)
            {
                // A non-null customMessage replaces the default text that names the field.
                string errorMessage = customMessage ?? string.Format("Argument `{0}` cannot be null.", fieldName);
                if (logError)
                {
                    CallbackTools.NotifyError(new InvalidSDKUsageException(errorMessage), errorCallback);
                }
                return false;
            }
            return true;
        }

        public static bool EnumerableArgumentIsNotNullOrEmpty(IEnumerable fieldValue, string fieldName, System.Action<System.Exception> errorCallback, bool logError = true)
        {
            // Calling MoveNext once tests for emptiness without counting. A null argument leaves
            // the enumerator null, so it is treated the same as an empty collection.
            IEnumerator enumerator = fieldValue == null ? null : fieldValue.GetEnumerator();
            bool isNullOrEmpty = enumerator == null || !enumerator.MoveNext();
            if (isNullOrEmpty)
            {
                string errorMessage = string.Format("Argument `{0}` cannot be null or empty.", fieldName);
                if (logError)
                {
                    CallbackTools.NotifyError(new InvalidSDKUsageException(errorMessage), errorCallback);
                }
            }
            // The enumerator is disposed on both the passing and failing paths, after the
            // emptiness test has finished with it.
            if (enumerator is System.IDisposable)
            {
                ((System.IDisposable)enumerator).Dispose();
            }
            return !isNullOrEmpty;
        }

        public static bool StringIsValidUUID(string fieldValue, string fieldName = null, System.Action<System.Exception> errorCallback = null, bool logError = true)
        {
            // A null or empty value is reported as an InvalidArgumentException even when logError
            // is false.
            if (string.IsNullOrEmpty(fieldValue))
            {
                string errorMessage=string.Format("Argument `{0}` is not valid UUID.",fieldName);
                CallbackTools.NotifyError(new InvalidArgumentException(errorMessage),errorCallback);
                return false;
            }

            bool res = true;

            // The value must be exactly 32 characters with no separators, so a 36-character
            // hyphenated form fails here. This length error is a plain ArgumentException and is
            // reported regardless of logError.
            if(fieldValue.Length!=32)
            {
                if (fieldValue.Length > 0)
                {
                    System.ArgumentException uuidLengthError = new System.ArgumentException(string.Format("UUID in field {0} has invalid length", fieldName));
                    CallbackTools.NotifyError(uuidLengthError, errorCallback);
                }
                return false;
            }

            // Every character is checked with no early exit, so res ends false if any character
            // falls outside 0-9, a-f or A-F; for example, a single 'g' at any position fails.
            for(int i=0;i<32 ;i++)
            {
                if(fieldValue[i]>='a' && fieldValue[i]<='f')
                {
                    continue;
                }
                else if(fieldValue[i]>='A' && fieldValue[i]<='F')
                {
                    continue;
                }
                else if(fieldValue[i]>='0' && fieldValue[i]<='9')
                {
                    continue;
                }
                res = false;
            }

            // This is the only failure path in this method that honours logError.
            if(!res && logError)
            {
                string errorMessage = string.Format("Argument `{0}` is not valid UUID.", fieldName);
                CallbackTools.NotifyError(new InvalidArgumentException(errorMessage), errorCallback);
                return res;
            }
            return res;
        }
    }
}
