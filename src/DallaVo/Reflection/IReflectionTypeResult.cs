using System;
using System.Reflection;

using DallaVo.Collections.Generic;

namespace DallaVo.Reflection
{
	public interface IReflectionTypeResult
	{
		Type objectType { get; }

		/// <summary>
		/// IEnumerable here resolves to DallaVo.Collections.Generic, not
		/// System.Collections.Generic.
		/// </summary>
		IEnumerable<FieldInfo> fields { get; }

		IEnumerable<PropertyInfo> properties { get; }

		void ForeachField(Action<FieldInfo> onField);

		void ForeachProperty(Action<PropertyInfo> onProperty);
	}
}
