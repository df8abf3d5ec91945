/*
 * Lets the binary formatter handle string comparers by writing nothing and reading back the
 * current culture's case-insensitive comparer, whatever comparer was serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Furious
{
	/// <summary>
	/// 字符串比较器代理（系统二进制格式化器使用）
	/// </summary>
	public class StringComparerSurrogate:ISerializationSurrogate
	{
		#region ISerializationSurrogate 成员
		/// <summary>
		/// 字符串比较器不需要序列化任何信息
		/// </summary>
		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
		}

		/// <summary>
		/// 反序列化为当前区域性忽略大小写的字符串比较器
		/// </summary>
		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			// The result follows the culture of the thread that reads the data.
			return StringComparer.CurrentCultureIgnoreCase;
		}

		#endregion
	}
}
