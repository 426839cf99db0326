using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class TemplatedProfile : Profile
    {
        public TemplatedProfile() : base()
        {
        }

        public string name
        {
            get { return this.getValueOrDefault<string>("name"); }
            set { this.setValue("name", value); }
        }

        // Label of the ProfileTemplate resource the server starts the profile's properties and items from.
        public string profile_template
        {
            get { return this.getValueOrDefault<string>("profile_template"); }
            set { this.setValue("profile_template", value); }
        }
    }
}
