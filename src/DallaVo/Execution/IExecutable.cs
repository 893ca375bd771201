/*
 * Contract for an object whose work runs through one Execute call.
 */
namespace DallaVo.Execution {
    public interface IExecutable {
        void Execute();
    }
}
