/*
 * Base class holding the speech manager and board controller that every speech handler uses to
 * react to game events and trigger speeches.
 */
namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public abstract class CharacterSpeechHandler
    {
        #region Readonly & Static Fields
        
        /// <summary>
        /// Shared with subclasses, which call TriggerMessage from their event callbacks.
        /// </summary>
        protected readonly BoardCharacterSpeechesManager speechesManager;
        protected readonly BoardGameController boardController;

        #endregion

        #region Constructors

        public CharacterSpeechHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController)
        {
            this.speechesManager = speechesManager;
            this.boardController = boardController;
        }
        
        #endregion
        
    }
    
}
