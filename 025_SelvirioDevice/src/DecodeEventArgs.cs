/*
 * Carries one decoded scan to event handlers: the barcode text and a one-byte type code. The
 * constructor sets both, and both stay writable afterwards.
 */
using System;

namespace Selvirio.Device
{
    public class DecodeEventArgs : EventArgs
    {
        private string _Barcode;
        /// <summary>
        /// Stored exactly as given; this class gives no meaning to its values.
        /// </summary>
        private byte _Type;

        public DecodeEventArgs(string barcodeData, byte typeData)
        {
            this.Barcode = barcodeData;
            this.Type = typeData;
        }


        public string Barcode
        {
            get
            {
                return this._Barcode;
            }

            set
            {
                this._Barcode = value;
            }
        }

        public byte Type
        {
            get
            {
                return this._Type;
            }

            set
            {
                this._Type = value;
            }
        }
    }
}
