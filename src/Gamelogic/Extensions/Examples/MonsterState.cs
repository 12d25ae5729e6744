/*
 * Bit flags that combine, so hungry and tired together equal 9.
 */
using System;

namespace Gamelogic.Extensions.Examples
{
	[Flags]
	public enum MonsterState
	{
		IsHungry = 1 << 0,
		IsThirsty = 1 << 1,
		IsAngry = 1 << 2,
		IsTired = 1 << 3
	}
}
