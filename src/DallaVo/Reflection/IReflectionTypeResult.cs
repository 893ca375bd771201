/*
 * Exposes a type's reflected fields and properties, both as sequences and through per-item
 * callback iteration.
 */
using System;
using System.Reflection;

using System.Collections.Generic;

namespace DallaVo.Reflection
{
	public interface IReflectionTypeResult
	{
		Type objectType { get; }

		IEnumerable<FieldInfo> fields { get; }

		IEnumerable<PropertyInfo> properties { get; }

		void ForeachField(Action<FieldInfo> onField);

		void ForeachProperty(Action<PropertyInfo> onProperty);
	}
}
