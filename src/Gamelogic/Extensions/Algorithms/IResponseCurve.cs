/*
 * Maps a float input to a value, through either the indexer or Evaluate.
 */
using Gamelogic.Extensions;
using UnityEngine;

namespace Gamelogic.Extensions.Algorithms
{
	public interface IResponseCurve<T>
	{
		T this[float input] { get; }
		T Evaluate(float input);
	}
}
