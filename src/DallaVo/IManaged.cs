/*
 * Disposable objects exposing an Initialiser; the generic form adds an owning manager and
 * initialise and shutdown callbacks.
 */
using System;

namespace DallaVo {
    public interface IManaged : IDisposable {
        DallaVo.Hierarchy.Initialiser Initialiser { get; }
    }

    public interface IManaged<TManager> : IManaged, IDisposable {
        TManager Manager { get; }

        void OnInitialise(TManager ownerManager);
        void OnShutdown();
    }
}
