// Stand-in for ThoughtWorks.QRCode's QRCodeEncoder: the settings the callers make and Encode, which hands on
// to QRCoder for the QR code bitmap. BYTE mode forces byte (UTF-8) encoding; the other modes let QRCoder pick
// the most compact mode the text allows. A version of 0 or less lets QRCoder choose the smallest that fits.
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            ALPHA_NUMERIC,
            NUMERIC,
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            L,
            M,
            Q,
            H
        }

        public QRCodeEncoder()
        {
            QRCodeEncodeMode = ENCODE_MODE.BYTE;
            QRCodeErrorCorrect = ERROR_CORRECTION.M;
            QRCodeScale = 4;
            QRCodeVersion = 7;
        }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        /// <summary>Pixels per module of the bitmap.</summary>
        public int QRCodeScale { get; set; }

        public int QRCodeVersion { get; set; }

        public Bitmap Encode(string content)
        {
            using (var generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, ToEccLevel(QRCodeErrorCorrect),
                                                            QRCodeEncodeMode == ENCODE_MODE.BYTE, false,
                                                            QRCodeGenerator.EciMode.Default,
                                                            QRCodeVersion > 0 ? QRCodeVersion : -1))
            using (var code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(QRCodeScale);
            }
        }

        private static QRCodeGenerator.ECCLevel ToEccLevel(ERROR_CORRECTION level)
        {
            switch (level)
            {
                case ERROR_CORRECTION.L:
                    return QRCodeGenerator.ECCLevel.L;
                case ERROR_CORRECTION.Q:
                    return QRCodeGenerator.ECCLevel.Q;
                case ERROR_CORRECTION.H:
                    return QRCodeGenerator.ECCLevel.H;
                default:
                    return QRCodeGenerator.ECCLevel.M;
            }
        }
    }
}
