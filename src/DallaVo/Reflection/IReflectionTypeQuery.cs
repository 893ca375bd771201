/*
 * Pairs a queried Type with the reflection result produced for it.
 */
using System;

namespace DallaVo.Reflection
{
	public interface IReflectionTypeQuery
	{
		Type objectType { get; }

		IReflectionTypeResult result { get; }
	}
}
