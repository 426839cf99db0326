namespace Selrolor.Zombicide.Constants
{
    // A chapter's group is the "type" of its data (ids look like "mc_story_1_1")
    public static class ConstantsChapters
    {
        public enum Group { story, scavenge, character }

        public static Group GetGroupById(string id)
        {
            return ConstantsEnums.GetValueById(id, null, Group.story);
        }
    }
}
