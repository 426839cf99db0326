/*
 * Supplies scripted dice results for the tutorial in place of random rolls: each die is set to hit
 * or miss according to the Result chosen at construction.
 */
namespace Selrolor.Zombicide.Ingame
{
    public class TutorialRollResultProvider : IRollResultProvider
    {
        public enum Result
        {
            gameDefault = -99,
            oneHit = 0,
            allMiss,
            allHit,
        }
        
        private Result _resultType;

        public TutorialRollResultProvider(Result resultType)
        {
            _resultType = resultType;
        }

        /// <summary>
        /// For example, dice 3 with oneHit gives [true, false, false], allHit gives three trues,
        /// and dice 0 gives an empty array. A Result with no case here, such as gameDefault, leaves
        /// every entry false.
        /// </summary>
        public bool[] GetRollResult(int dice, float accuracy)
        {
            var result = new bool[dice];
            for (int i = 0; i < dice; ++i)
            {
                switch (_resultType)
                {
                    case Result.allHit:
                        result[i] = true;
                        break;
                    case Result.oneHit:
                        result[i] = i == 0;
                        break;
                    case Result.allMiss:
                        result[i] = false;
                        break;
                }
            }
            return result;
        }
    }
    
}
