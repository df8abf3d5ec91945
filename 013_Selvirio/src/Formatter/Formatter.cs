/*
 * Turns objects into byte arrays and back through Serialization.Instance, using a new in-memory
 * stream for each call. When writing fails, it logs the object's text and the exception and then
 * rethrows, so the caller still gets the original error.
 */
using log4net;
using System;
using System.IO;

namespace Selvirio.Formatter
{
    public class Formatter : IFormatter
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(Formatter));

        public byte[] ToBytes(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    Serialization.Instance.WriteToSteam(ms, obj);
                    // ToArray copies only the bytes written, not the stream's whole internal
                    // buffer.
                    return ms.ToArray();
                }
                catch (System.Exception e)
                {
                    _logger.Error(obj.ToString());
                    _logger.Error(e);
                    throw;
                }
            }
        }

        public object ToObject(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                return Serialization.Instance.ReadToObject(ms);
            }
        }
    }
}
