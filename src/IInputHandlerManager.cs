/*
 * Reports whether input from a given pointer id is being handled.
 */
using DallaVo;
using DallaVo.Hierarchy;

public interface IInputHandlerManager {
    bool IsHandlingInput(int pointerId);
}
