/*
 * Reads barcodes from a serial-port scanner and passes each burst of received text to
 * InvokeBarcode. Start opens the named port and subscribes to DataReceived. Stop unsubscribes and
 * closes the port, and a later Start opens a fresh one. SerialPortName must be set before Start.
 */
using System.IO.Ports;
using System.Text;
using System.Threading;
using Furious.Common;

namespace Selvirio.Device
{
    /// <summary>
    /// <para>条码枪设备</para>
    /// </summary>
    public class SerialPortBarcodeDevice : BarcodeDeviceBase
    {
        /// <summary>
        /// Keeps Start from opening the port a second time; only Stop resets it.
        /// </summary>
        private bool isActived;
        private SerialPort serialPort;
        private string _serialPortName;

        /// <summary>
        /// 串口通道
        /// </summary>
        public string SerialPortName
        {
            get { return _serialPortName; }
            set { _serialPortName = value; }
        }

        public override void Sound(BarcodeBeepLevel beepLevel)
        {
        }

        public override void Start()
        {
            //判断是否已经执行开始方法
            if (isActived)
            {
                return;
            }
            //扫码枪
            serialPort = new SerialPort(SerialPortName);
            serialPort.StopBits = StopBits.One;
            serialPort.RtsEnable = true;
            serialPort.BaudRate = 9600;//该参数设置必须与条码枪相同

            serialPort.Open();

            // Subscribed only after Open succeeds, so a failed Open leaves isActived false and no
            // handler attached.
            serialPort.DataReceived += SerialPortDataReceived;
            isActived = true;
        }

        public override void Stop()
        {
            if (serialPort != null)
            {
                serialPort.DataReceived -= SerialPortDataReceived;
                serialPort.Close();
                isActived = false;
            }
        }

        /// <summary>
        /// Gathers a scan that may arrive in pieces. It reads whatever bytes are waiting, pauses 50
        /// ms and repeats until nothing new has come in after a pause. For example, 8 bytes
        /// followed by 5 more within the pause give one 13-character string. The bytes are decoded
        /// as ASCII.
        /// </summary>
        private string ReadReceivedString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            int bufferSize = serialPort.BytesToRead;
            while (bufferSize > 0)
            {
                byte[] data = new byte[bufferSize];
                serialPort.Read(data, 0, bufferSize);
                stringBuilder.Append(Encoding.ASCII.GetString(data, 0, bufferSize));
                Thread.Sleep(50);
                bufferSize = serialPort.BytesToRead;
            }
            return stringBuilder.ToString();
        }

        private void SerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string str = ReadReceivedString();
            InvokeBarcode(str);
        }
    }
}
