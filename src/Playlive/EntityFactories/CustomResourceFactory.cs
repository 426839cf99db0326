/*
 * Builds a ProfileTemplate when the type exactly matches its RESOURCE_TYPE, otherwise a plain
 * CustomResource. Content is kept raw and may be any value, except that a profile template needs
 * an object.
 */
using System;
using System.Collections.Generic;
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    public class CustomResourceFactory : BaseResourceFactory<CustomResource>
    {
        protected override CustomResource Create(IDictionary<string, object> dictionary)
        {
            object type;
            dictionary.TryGetValue(ResourceFields.Type.Value, out type);
            // string.Equals is ordinal and case-sensitive, and a missing or non-string type falls
            // through to CustomResource.
            return string.Equals(type as string, ProfileTemplate.RESOURCE_TYPE) ? new ProfileTemplate() : new CustomResource();
        }

        protected override void Read(CustomResource resource, IDictionary<string, object> dictionary)
        {
            object content;
            dictionary.TryGetValue(ResourceFields.Content.Value, out content);
            // Missing content also fails for a template, because null is not a dictionary.
            if (resource is ProfileTemplate && !(content is IDictionary<string, object>))
            {
                throw new FormatException(string.Format("Resource field '{0}' of a profile template is not an object.", ResourceFields.Content.Value));
            }
            resource.Content = content;
        }
    }
}
