/*
 * Base factory for content resources: it makes the instance with new T and wraps the content
 * object in a ResourceContent. Missing content becomes empty content, while content that is not an
 * object throws FormatException.
 */
using System.Collections.Generic;
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    public abstract class ContentResourceFactory<T> : BaseResourceFactory<T> where T : BaseContentResource, new()
    {
        protected override T Create(IDictionary<string, object> dictionary)
        {
            return new T();
        }

        protected override void Read(T resource, IDictionary<string, object> dictionary)
        {
            resource.Content = new ResourceContent(GetDictionary(dictionary, ResourceFields.Content));
        }
    }
}
