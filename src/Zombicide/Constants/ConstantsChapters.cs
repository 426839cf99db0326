namespace Selrolor.Zombicide.Constants
{
    /// <summary>
    /// Constants and enums related to chapters. A chapter's id is "mc_" and its group, number and difficulty level
    /// ("mc_story_1_1"); its group is the "type" of its data.
    /// </summary>
    public static class ConstantsChapters
    {
        public enum Group { story, scavenge, character }

        public static Group GetGroupById(string id)
        {
            return ConstantsEnums.GetValueById(id, null, Group.story);
        }
    }
}
