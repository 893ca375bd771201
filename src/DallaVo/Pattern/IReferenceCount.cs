/*
 * Declares a reference count read-out with acquire and release operations.
 */
namespace DallaVo.Pattern
{
	public interface IReferenceCount
	{
		int referenceCount { get; }

		void Acquire();
		void Release();
	}
}
