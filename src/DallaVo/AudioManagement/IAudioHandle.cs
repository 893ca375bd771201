using System;

namespace DallaVo.AudioManagement {
    /// <summary>
    /// Cancel comes from IHandle; listeners see one of two outcomes, onCancel or onComplete.
    /// </summary>
    public interface IAudioHandle : IHandle {
        //  Management cancelled the playing of the audio.
        event Action<IAudioHandle> onCancel;
        //  Audio has completed.
        event Action<IAudioHandle> onComplete;
        //  Request the audio to play after a delay.
        //  NOTE: By default an audio play/source will automatically begin when created.
        void Play(float delay);
    }
}
