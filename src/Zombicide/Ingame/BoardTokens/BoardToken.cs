/*
 * Abstract base that groups board tokens under the zone lookup they inherit.
 */
using Selrolor.Zombicide.Ingame.BoardElements;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.BoardTokens
{
	public abstract class BoardToken : BoardElement
	{
	}
}
