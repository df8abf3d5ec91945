// Stand-in for the Symbol EMDK's Symbol.Barcode: one stand-in scanner device and a Reader over it. A read
// queued with Actions.Read stays pending until Device.Scan is told a barcode: the text then completes the
// pending read of every enabled reader of that device, each of which raises ReadNotify.
using System;
using System.Collections.Generic;

namespace Symbol.Barcode
{
    public enum ReaderDataTypes
    {
        Text = 0
    }

    public enum ReaderDataLengths
    {
        DefaultText = 0,
        MaximumLabel = 7905
    }

    public class Device
    {
        private static readonly Device[] availableDevices = { new Device("SCN1:") };

        public Device(string deviceName)
        {
            DeviceName = deviceName;
        }

        public static string Title
        {
            get { return "Barcode Scanner"; }
        }

        /// <summary>The scanners of this machine: the one stand-in scanner.</summary>
        public static Device[] AvailableDevices
        {
            get { return availableDevices; }
        }

        public string DeviceName { get; private set; }

        /// <summary>
        /// Stand-in only: the scanner reads <paramref name="text"/>. Every enabled reader opened on a device of
        /// this name with a read pending gets the text.
        /// </summary>
        public void Scan(string text)
        {
            Reader[] targets;
            lock (Reader.Open)
                targets = Reader.Open.FindAll(r => r.DeviceName == DeviceName).ToArray();
            foreach (Reader reader in targets)
                reader.Complete(text, Results.SUCCESS);
        }
    }

    public class ReaderData : IDisposable
    {
        public ReaderData(ReaderDataTypes type, ReaderDataLengths length)
        {
            Type = type;
            Length = length;
        }

        public ReaderDataTypes Type { get; private set; }

        public ReaderDataLengths Length { get; private set; }

        public bool IsPending { get; internal set; }

        public Results Result { get; internal set; }

        public string Text { get; internal set; }

        public void Dispose()
        {
            IsPending = false;
        }
    }

    public class Reader : IDisposable
    {
        internal static readonly List<Reader> Open = new List<Reader>();
        private readonly Queue<ReaderData> completed = new Queue<ReaderData>();
        private ReaderData pending;

        public Reader(Device device)
        {
            DeviceName = device.DeviceName;
            Actions = new ReaderActions(this);
            Parameters = new ReaderParameters();
            lock (Open)
                Open.Add(this);
        }

        internal string DeviceName { get; private set; }

        internal bool Enabled { get; private set; }

        internal void SetEnabled(bool enabled)
        {
            Enabled = enabled;
            var handler = StatusNotify;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public ReaderActions Actions { get; private set; }

        public ReaderParameters Parameters { get; private set; }

        public event EventHandler ReadNotify;

        public event EventHandler StatusNotify;

        /// <summary>The next completed read, or null when none is waiting.</summary>
        public ReaderData GetNextReaderData()
        {
            lock (completed)
                return completed.Count == 0 ? null : completed.Dequeue();
        }

        internal void Queue(ReaderData readerData)
        {
            readerData.IsPending = true;
            lock (completed)
                pending = readerData;
        }

        internal void Complete(string text, Results result)
        {
            ReaderData readerData;
            lock (completed)
            {
                readerData = pending;
                if (readerData == null || !Enabled)
                    return;
                pending = null;
                readerData.Text = text;
                readerData.Result = result;
                readerData.IsPending = false;
                completed.Enqueue(readerData);
            }
            var handler = ReadNotify;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Enabled = false;
            lock (Open)
                Open.Remove(this);
        }
    }

    public class ReaderActions
    {
        private readonly Reader reader;

        internal ReaderActions(Reader reader)
        {
            this.reader = reader;
        }

        public void Enable()
        {
            reader.SetEnabled(true);
        }

        public void Disable()
        {
            reader.SetEnabled(false);
        }

        /// <summary>Queues <paramref name="readerData"/> for the next barcode the scanner reads.</summary>
        public void Read(ReaderData readerData)
        {
            reader.Queue(readerData);
        }

        /// <summary>Cancels the pending read, which completes with Results.READ_CANCELLED.</summary>
        public void Flush()
        {
            reader.Complete(null, Results.READ_CANCELLED);
        }
    }

    public class ReaderParameters
    {
        public ReaderParameters()
        {
            Feedback = new FeedbackParameters();
        }

        public FeedbackParameters Feedback { get; private set; }
    }

    public class FeedbackParameters
    {
        public FeedbackParameters()
        {
            Success = new FeedbackSettings();
        }

        public FeedbackSettings Success { get; private set; }
    }

    public class FeedbackSettings
    {
        /// <summary>Length in milliseconds of the reader's own beep (0: silent).</summary>
        public int BeepTime { get; set; }
    }
}
