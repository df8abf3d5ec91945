/*
 * Serializes object graphs to byte arrays and back with BinaryFormatter, sending StringComparer
 * and the comparer type named by awareComparerTypeName through StringComparerSurrogate. The
 * constructor fills one surrogate selector and registers the instance in Global.Instance. ToBytes
 * and ToObject then each build a fresh BinaryFormatter over that shared selector and the default
 * streaming context, log any failure and rethrow it.
 */
using Furious.Common;

using log4net;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace Furious
{
    /// <summary>
    /// 支持自定义类型序列字化
    /// </summary>
    public class BasicFormatter: IFormatter
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(BasicFormatter));

        public SurrogateSelector Selector
        {
            get { return selector; }
        }

        public StreamingContext Context
        {
            get { return context; }
        }

        /// <summary>
        /// Shared by every formatter that ToBytes and ToObject create. Surrogates must be added
        /// here, as the constructor does, before any call, or comparer objects are handled without
        /// StringComparerSurrogate.
        /// </summary>
        private readonly SurrogateSelector selector = new SurrogateSelector();
        private readonly StreamingContext context = default(StreamingContext);
        /// <summary>
        /// Resolved by name in a field initializer, which runs before the constructor body, so the
        /// type is ready when the second surrogate is added.
        /// </summary>
        private readonly Type awareComparerType = Type.GetType(awareComparerTypeName);

        private const string awareComparerTypeName =
            "System.CultureAwareComparer, mscorlib, Version=2.0.0.0, Culture=neutral, " +
            "PublicKeyToken=b77a5c561934e089";

        public BasicFormatter()
        {
            Global.Instance["__BasicFormatter"] = this;
            selector.AddSurrogate(typeof(StringComparer), context,
                                  new StringComparerSurrogate());
            selector.AddSurrogate(awareComparerType, context,
                                  new StringComparerSurrogate());
        }

        public byte[] ToBytes(object obj)
        {
            BinaryFormatter formatter = new BinaryFormatter(selector, context);
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    formatter.Serialize(stream, obj);
                    return stream.ToArray();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    // A bare throw rethrows after logging and keeps the original stack trace.
                    throw;
                }
            }
        }

        public object ToObject(byte[] bytes)
        {
            // A null array fails here in the MemoryStream constructor, outside the try, so that
            // failure is not logged.
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                try
                {
                    BinaryFormatter formatter = new BinaryFormatter(selector, context);
                    return formatter.Deserialize(stream);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    throw;
                }
            }
        }
    }
}
