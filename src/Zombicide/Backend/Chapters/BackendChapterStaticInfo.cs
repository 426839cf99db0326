/*
 * Reads a chapter's descriptive fields from its source row, with defaults for missing values:
 * difficulty level 1 and number 0. The related character is a lazy link into the backend
 * characters, resolved through the link when RelatedCharacter is read, and the group is looked up
 * in ConstantsChapters from the type string.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Chapters
{
    public class BackendChapterStaticInfo : BackendEntity, IBackendChapterStaticInfo
    {
        private const string PROPERTY_KEY_FOR_DIFFICULTY_LEVEL = "difficulty_level";
        private const string PROPERTY_KEY_FOR_NUMBER = "number";
        private const string PROPERTY_KEY_FOR_RELATED_CHARACTER = "related_character";
        private const string PROPERTY_KEY_FOR_TYPE = "type";

        private readonly BackendLazyLink<ICharacter> relatedCharacter;

        public BackendChapterStaticInfo(IDictionary<string, object> source, BackendData backendData) : base(source)
        {
            int? difficultyLevel = BackendHelpers.GetIntSafely(source, PROPERTY_KEY_FOR_DIFFICULTY_LEVEL);
            DifficultyLevel = difficultyLevel != null ? (int) difficultyLevel : 1;

            int? number = BackendHelpers.GetIntSafely(source, PROPERTY_KEY_FOR_NUMBER);
            Number = number != null ? (int) number : 0;

            // Without the key the shared empty link is used, so no lookup into the characters is
            // set up for this chapter.
            relatedCharacter = BackendHelpers.ContainsKeySafely(source, PROPERTY_KEY_FOR_RELATED_CHARACTER) ? new BackendLazyLink<ICharacter>(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_RELATED_CHARACTER), backendData.Characters, null) : BackendLazyLink<ICharacter>.empty;
            Group = ConstantsChapters.GetGroupById(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_TYPE));
        }

        public int DifficultyLevel { get; private set; }

        public int Number { get; private set; }

        public ICharacter RelatedCharacter
        {
            get { return relatedCharacter.Value; }
        }

        public ConstantsChapters.Group Group { get; private set; }
    }
}
