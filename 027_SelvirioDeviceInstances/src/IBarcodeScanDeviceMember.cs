/*
 * Declares how a scanner device and its helper work together. The device gets the helper in
 * Initialize, registers a key code with it and listens to its key events, then hands each decoded
 * scan back through TriggerBarcode.
 */
using System;
using System.Windows.Forms;


namespace Selvirio.Device.Instances
{
    public interface IBarcodeScanDeviceHelper
    {
        void RegisterEventKeyAscii(ModifierKey modifierKey, int keyAscii);

        event EventHandler<KeyPressEventArgs> DeviceKeyDown;
        event EventHandler<KeyPressEventArgs> DeviceKeyUp;

        void TriggerBarcode(ScanReceiveArgs scanReceiveArgs);

        ScanTriggerType TriggerType { get; set; }
    }

    public interface IBarcodeScanDeviceMember
    {
        void Start();

        void Stop();
        void Initialize(IBarcodeScanDeviceHelper scanDeviceBox);

        void PlaySound(int soundLevel);

        IBarcodeScanDeviceHelper ScanDeviceHelper { get; set; }
    }

    [Flags]
    public enum ScanTriggerType
    {
        None = 0,
        SimulateKeyDown_1 = 1,

        /// <summary>
        /// SimulateKeyDown and Enter.
        /// </summary>
        SimulateKeyDownAndEnter_2 = 2,

        /// <summary>
        /// The value 8 skips 4, so the three trigger types use separate bits and can be combined as
        /// flags.
        /// </summary>
        EventCallback_3 = 8,


    }
}
