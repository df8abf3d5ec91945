/*
 * Carries the result of a remote call: either a return value or a FuriousException. Serialization
 * writes a HasException flag and, when there is no exception, a _bytesed flag choosing between
 * CompactFormatter bytes and a plain object, mirroring the per-argument scheme of Request.
 */
using System;
using System.Runtime.Serialization;

namespace Furious.Communication
{
	/// <summary>
	/// 远程调用响应封装
	/// </summary>
	[Serializable]
	public class Response:ISerializable
	{
		private object returnValue;
		private readonly FuriousException exception;

		/// <summary>
		/// 初始化 <see ref="Response"/>
		/// </summary>
		/// <param name="returnValue">调用方法返回值</param>
		public Response(object returnValue)
		{
			this.returnValue=returnValue;
		}

		/// <summary>
		/// 初始化 <see ref="Response"/>
		/// </summary>
		/// <param name="exception">调用方法中发生的异常</param>
		public Response(FuriousException exception)
		{
			this.exception=exception;
		}

		/// <summary>
		/// 获取调用方法返回值 
		/// </summary>
		public object ReturnValue
		{
			get { return returnValue; }
            // The internal setter lets code in this assembly replace the value after construction;
            // Exception has no setter.
            internal set { returnValue = value; }
		}

		/// <summary>
		/// 获取调用方法中发生的异常
		/// </summary>
		public FuriousException Exception
		{
			get { return exception; }
		}

		public Response()
		{
		}

		public Response(SerializationInfo info, StreamingContext context)
		{
			bool hasException=info.GetBoolean("HasException");
			if(hasException)
			{
				this.exception=(FuriousException)info.GetValue("Exception", typeof(FuriousException));
			}
			else
			{
				var _bytesed=info.GetBoolean("_bytesed");
				if(_bytesed)
				{
					this.returnValue=CompactFormatter.Instance.ToObject((byte[])info.GetValue("bytes", typeof(byte[])));
				}
				else
				{
					this.returnValue=info.GetValue("ReturnValue", typeof(object));
				}
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// An exception takes precedence: when it is set the return value is not written at all
			// and arrives as null.
			if(this.exception!=null)
			{
				info.AddValue("HasException", true);
				info.AddValue("Exception", this.exception);
			}
			else
			{
				info.AddValue("HasException", false);
				// Only a non-null value whose exact type is in CompactTypes is compacted; null is
				// written as a plain ReturnValue entry.
				if(this.returnValue!=null && CompactFormatter.Instance.CompactTypes.Contains(this.returnValue.GetType()))
				{
					info.AddValue("_bytesed", true);
					info.AddValue("bytes", CompactFormatter.Instance.ToBytes(this.returnValue));
				}
				else
				{
					info.AddValue("_bytesed", false);
					info.AddValue("ReturnValue", this.returnValue);
				}
			}
		}
	}
}
