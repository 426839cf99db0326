/*
 * Rolls each die independently and marks it a hit when a random value from 0 to 1 is at most the
 * accuracy.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
    public class RollResultProvider : IRollResultProvider
    {
        public bool[] GetRollResult(int dice, float accuracy)
        {
            var result = new bool[dice];

            for (int i = 0; i < dice; ++i)
            {
                var f = Random.Range(0f, 1f);
                result[i] = f <= accuracy;
            }

            return result;
        }
    }
}
