/*
 * Update callback whose returned UpdateState says whether to run again.
 */
namespace DallaVo.Execution {
    public delegate DallaVo.Execution.UpdateState UpdateDelegate();
}
