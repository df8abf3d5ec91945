using System;
using AsGoodAsItGets.System.Runtime.Serialization;

namespace Furious
{
	/// <summary>
	/// 字符串比较器代理
	/// </summary>
	public class CompactStringComparerSurrogate:ISerializationSurrogate
	{
		#region ISerializationSurrogate 成员
		/// <summary>
		/// 获取对象数据，对于字符串比较器来说，是不需要序列化任何信息的
		/// </summary>
		/// <param name="obj">字符串比较器</param>
		/// <param name="info">序列化信息</param>
		/// <param name="context">可用于确定流的源或目标的上下文</param>
		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
		}

		/// <summary>
		/// 反序列化为字符串比较器
		/// </summary>
		/// <param name="obj">对象</param>
		/// <param name="info">序列化信息</param>
		/// <param name="context">可用于确定流的源或目标的上下文</param>
		/// <param name="selector">格式化器选择</param>
		/// <returns>返回当前字符串比较器</returns>
		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			// obj and info are ignored. Any comparer deserializes to the current culture's
			// case-insensitive comparer on the receiving thread, whatever was originally
			// serialized.
			return StringComparer.CurrentCultureIgnoreCase;
		}

		#endregion
	}
}
