/*
 * Builds file handlers and completes paths that start with two slashes using the scheme given at
 * construction. The scheme and a colon are prefixed to such a path, so a path of the form
 * //host/file gains the scheme in front. With a null or empty scheme, paths are kept as they are.
 */
using System;
using System.Collections.Generic;
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    public class FileHandlerFactory : BaseResourceFactory<FileHandler>
    {
        #region Fields

        private readonly string scheme;

        #endregion

        #region Constructors

        public FileHandlerFactory(string scheme)
        {
            this.scheme = scheme;
        }

        #endregion

        #region BaseResourceFactory

        protected override FileHandler Create(IDictionary<string, object> dictionary)
        {
            return new FileHandler();
        }

        protected override void Read(FileHandler resource, IDictionary<string, object> dictionary)
        {
            object path, mimeType;
            dictionary.TryGetValue(FileHandler.FIELD_NAME_FOR_PATH, out path);
            dictionary.TryGetValue(FileHandler.FIELD_NAME_FOR_MIME_TYPE, out mimeType);
            // A missing path is allowed and stays null, but a path that is not a string throws.
            if (path != null && !(path is string))
            {
                throw new FormatException(string.Format("Resource field '{0}' is not a string.", FileHandler.FIELD_NAME_FOR_PATH));
            }

            var address = (string)path;
            if (address != null && address.StartsWith("//", StringComparison.Ordinal) && !string.IsNullOrEmpty(this.scheme))
            {
                address = this.scheme + ":" + address;
            }
            resource.Path = address;
            // A MIME type that is not a string becomes null instead of throwing.
            resource.MimeType = mimeType as string;
        }

        #endregion
    }
}
