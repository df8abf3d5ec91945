using Selvirio.Common;

namespace LabelCloud.Business.Logger
{
    /// <summary>
    /// 日志记录器接口
    /// </summary>
    public interface ILogWriter
    {
        /// <summary>Writes the specified doc name.</summary>
        /// <param name="docName">Name of the doc.</param>
        /// <param name="logInfo">The log info.</param>
        void Write(string docName, IgnoreCaseHashtable logInfo);
    }
}
