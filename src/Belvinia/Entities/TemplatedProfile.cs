using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// A profile created from a profile template resource: the server starts it with the template's properties and items.
    /// </summary>
    [Serializable]
    public class TemplatedProfile : Profile
    {
        public TemplatedProfile() : base()
        {
        }

        /// <summary>
        /// Profile name.
        /// </summary>
        public string name
        {
            get { return this.getValueOrDefault<string>("name"); }
            set { this.setValue("name", value); }
        }

        /// <summary>
        /// Label of the profile template resource the profile is made from.
        /// </summary>
        public string profile_template
        {
            get { return this.getValueOrDefault<string>("profile_template"); }
            set { this.setValue("profile_template", value); }
        }
    }
}
