/*
 * Turns a deserialized dictionary into a resource in fixed steps. FromDictionary reads the label
 * first, asks the subclass to Create the instance, fills the shared fields, and finally calls the
 * Read hook for fields specific to the type. A FormatException from these steps is rethrown with
 * context: the type when the label fails, and the label once it is known. The Get helpers decide
 * which fields are required and which values are accepted.
 */
using System;
using System.Collections.Generic;
using Selrolor.Playlive.Entities;
using IsoDateTime = Selrolor.Playlive.Utils.Utils;

namespace Selrolor.Playlive.EntityFactories
{
    public abstract class BaseResourceFactory<T> : IEntityFactory<T> where T : BaseResource
    {
        #region IEntityFactory

        public T FromDictionary(IDictionary<string, object> dictionary)
        {
            // A null dictionary is a caller error, so it throws ArgumentNullException rather than
            // FormatException.
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            string label;
            try
            {
                // The label is read outside the main try because, until it is known, errors can
                // only name the type.
                label = GetString(dictionary, ResourceFields.Label, true);
            }
            catch (FormatException e)
            {
                object type;
                dictionary.TryGetValue(ResourceFields.Type.Value, out type);
                // The type is formatted as an object, so a missing or non-string type still gives
                // a message.
                throw new FormatException(string.Format("Resource of type '{0}' is malformed: {1}", type, e.Message), e);
            }

            try
            {
                // Create receives the dictionary so a subclass can choose the concrete class from
                // its content.
                T resource = this.Create(dictionary);
                // Id, label and type must be non-empty strings. Description, creator and
                // application id may be absent.
                resource.Id = GetString(dictionary, ResourceFields.Id, true);
                resource.Label = label;
                resource.Type = GetString(dictionary, ResourceFields.Type, true);
                resource.Description = GetString(dictionary, ResourceFields.Description, false);
                resource.CreatedBy = GetString(dictionary, ResourceFields.CreatedBy, false);
                resource.ApplicationId = GetString(dictionary, ResourceFields.ApplicationId, false);
                resource.IsPublic = GetBool(dictionary, ResourceFields.IsPublic);
                resource.Created = GetDateTime(dictionary, ResourceFields.Created);
                resource.Updated = GetDateTime(dictionary, ResourceFields.Updated);
                // A missing properties object becomes an empty dictionary, but a value that is not
                // an object still throws.
                resource.Properties = GetDictionary(dictionary, ResourceFields.Properties) ?? new Dictionary<string, object>();
                // Read runs last, so subclass code sees every shared field already set.
                this.Read(resource, dictionary);
                return resource;
            }
            catch (FormatException e)
            {
                // Only FormatException is wrapped; other exceptions, such as OverflowException
                // from a subclass, pass through unchanged.
                throw new FormatException(string.Format("Resource '{0}' is malformed: {1}", label, e.Message), e);
            }
        }

        #endregion

        #region Methods

        protected abstract T Create(IDictionary<string, object> dictionary);

        protected virtual void Read(T resource, IDictionary<string, object> dictionary)
        {
        }

        /// <summary>
        /// Missing and null are treated alike. A required field throws, an optional one gives null.
        /// A value that is not a string throws even for an optional field. Empty text is rejected
        /// only when the field is required.
        /// </summary>
        protected static string GetString(IDictionary<string, object> dictionary, ResourceFields field, bool mandatory)
        {
            object value;
            if (!dictionary.TryGetValue(field.Value, out value) || value == null)
            {
                if (mandatory)
                {
                    throw new FormatException(string.Format("Resource field '{0}' is missing.", field.Value));
                }
                return null;
            }

            var text = value as string;
            if (text == null || (mandatory && text.Length == 0))
            {
                throw new FormatException(string.Format("Resource field '{0}' is not a non-empty string.", field.Value));
            }
            return text;
        }

        /// <summary>
        /// Absent or null gives null, any value that is not a string-keyed dictionary throws, and a
        /// matching dictionary is returned without a copy.
        /// </summary>
        protected static IDictionary<string, object> GetDictionary(IDictionary<string, object> dictionary, ResourceFields field)
        {
            object value;
            if (!dictionary.TryGetValue(field.Value, out value) || value == null)
            {
                return null;
            }

            var result = value as IDictionary<string, object>;
            if (result == null)
            {
                throw new FormatException(string.Format("Resource field '{0}' is not an object.", field.Value));
            }
            return result;
        }

        /// <summary>
        /// Absent or null gives false. Only a real boolean is accepted, so the text true throws.
        /// </summary>
        private static bool GetBool(IDictionary<string, object> dictionary, ResourceFields field)
        {
            object value;
            if (!dictionary.TryGetValue(field.Value, out value) || value == null)
            {
                return false;
            }

            if (!(value is bool))
            {
                throw new FormatException(string.Format("Resource field '{0}' is not a boolean.", field.Value));
            }
            return (bool)value;
        }

        /// <summary>
        /// Absent or null gives default(DateTime), which BaseResource.ToDictionary treats as unset.
        /// A DateTime is converted to UTC, text goes to the ISO parser, and any other type throws.
        /// </summary>
        private static DateTime GetDateTime(IDictionary<string, object> dictionary, ResourceFields field)
        {
            object value;
            if (!dictionary.TryGetValue(field.Value, out value) || value == null)
            {
                return default(DateTime);
            }

            if (value is DateTime)
            {
                return ((DateTime)value).ToUniversalTime();
            }

            var text = value as string;
            if (text == null)
            {
                throw new FormatException(string.Format("Resource field '{0}' is not a date.", field.Value));
            }
            return IsoDateTime.FromISODateTimeFormat(text);
        }

        #endregion
    }
}
