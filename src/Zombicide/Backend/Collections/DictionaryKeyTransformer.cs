/*
 * Try-pattern callback that maps a key through out and returns a success flag.
 */
namespace Selrolor.Zombicide.Backend.Collections
{
    public delegate bool DictionaryKeyTransformer<TKey>(TKey originalKey, out TKey transformedKey);
}
