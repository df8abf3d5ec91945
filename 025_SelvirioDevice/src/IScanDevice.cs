/*
 * The contract DeviceScanStream fulfils: initialize a reader with a data type and buffer length,
 * deliver scans through ReadNotify, bind a form for marshalling, and play sounds.
 */
using System;
using System.Windows.Forms;
using Symbol.Barcode;

namespace Selvirio.Device
{
    /// <summary>
    /// 扫描设备接口
    /// </summary>
    public interface IScanDevice
    {
        void Initialize(ReaderDataTypes readerDataTypes, ReaderDataLengths bufferSize);

        event EventHandler<ScanDataEventArgs> ReadNotify;

        Form BindWindow { get; set; }

        void Sound(string waveFile, int times);
        void Sound(int beepLevel, int times, int timesCompartment, int duration);
    }
}
