/*
 * Sequence generator: read Current, advance with MoveNext, and call CloneAndRestart for a
 * generator that starts again. The generic form retypes both members.
 */
using System;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Internal;
using Gamelogic.Extensions.Algorithms;

namespace Gamelogic.Extensions.Algorithms
{
	[Version(2, 0, 0)]
	public interface IGenerator
	{
		object Current { get; }

		void MoveNext();

		IGenerator CloneAndRestart();
	}

	[Version(2, 0, 0)]
	public interface IGenerator<out TResult> : IGenerator
	{
		new TResult Current { get; }

		new IGenerator<TResult> CloneAndRestart();
	}
}
