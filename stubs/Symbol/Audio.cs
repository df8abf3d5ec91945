// Stand-in for the Symbol EMDK's Symbol.Audio: this machine has no Symbol audio device, so AvailableDevices
// is empty and the callers' sound code returns before it needs a controller.
using System;

namespace Symbol.Audio
{
    public class Device
    {
        private static readonly Device[] availableDevices = new Device[0];

        public static Device[] AvailableDevices
        {
            get { return availableDevices; }
        }
    }

    public abstract class Controller : IDisposable
    {
        public int BeeperVolume { get; set; }

        public abstract void PlayWaveFile(string fileName);

        public abstract void PlayAudio(int duration, int frequency);

        public virtual void Dispose()
        {
        }
    }

    public class StandardAudio : Controller
    {
        public StandardAudio(Device device)
        {
            if (device == null)
                throw new ArgumentNullException("device");
        }

        public override void PlayWaveFile(string fileName)
        {
            throw new NotSupportedException("No Symbol audio device.");
        }

        public override void PlayAudio(int duration, int frequency)
        {
            throw new NotSupportedException("No Symbol audio device.");
        }
    }
}
