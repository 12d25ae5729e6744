using System;
using Gamelogic.Extensions.Internal;
using UnityEngine;
namespace Gamelogic.Extensions
{
	/// <summary>
	/// Defines a pseudo random number generator (PRNG).
	/// </summary>
	[Version(1, 5)]
	public interface IRandom
	{
		/// <summary>
		/// Returns a floating point value in the range [0, 1).
		/// </summary>
		double NextDouble();

		/// <summary>
		/// Returns a non-negative random integer.
		/// </summary>
		int Next();

		/// <summary>
		/// Returns a random non-negative integer that is a less than <paramref name="maxValue"/>.
		/// </summary>
		/// <param name="maxValue">The maximum value, exclusive.</param>
		int Next(int maxValue);

		/// <summary>
		/// Returns a random non-negative integer that is between <paramref name="minValue"/> (inclusive) and <paramref name="maxValue"/> (exclusive).
		/// </summary>
		/// <param name="minValue">The minimum value, inclusive.</param>
		/// <param name="maxValue">The maximum value, exclusive.</param>
		int Next(int minValue, int maxValue);

		/// <summary>
		/// Fills an array with a specified number of random bytes.
		/// </summary>
		/// <param name="bytes">An array to contain random numbers.</param>
		void NextBytes(byte[] bytes);
		
		/// <summary>
		/// Returns a uniform random point on a sphere with a specified radius.
		/// </summary>
		Vector3 RandomOnSphere(float radius);
	}
}
