/*
 * Carries one remote call: an optional service key, an optional caller context, the
 * MethodDescriptor and the argument values. Serialization stores the first three under short keys
 * and each argument either as CompactFormatter bytes, when its exact runtime type is listed in
 * CompactTypes, or as a plain object, with a flag per position telling the reader which.
 * CommunicationId and Endpoint are not written, so they hold only values set on the local side.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Furious.Authentication;

namespace Furious.Communication
{
	/// <summary>
	/// 远程调用请求封装
	/// </summary>
	[Serializable]
	public class Request:ISerializable
	{
		private readonly string serviceKey;
		private readonly MethodDescriptor methodDescriptor;
		private readonly object[] arguments;
		private readonly ContextInfoBase contextInfo;
		[NonSerialized]
		private int comminucationId;
		[NonSerialized]
		private string endpoint;

		/// <summary>
		/// 获取通讯ID
		/// </summary>
		public int CommunicationId
		{
			get { return comminucationId; }
            internal set { comminucationId = value; }
		}

		public string Endpoint
		{
			get { return endpoint; }
			set { endpoint = value; }
		}

		/// <summary>
		/// 初始化 <see ref="Request"/>
		/// </summary>
		/// <param name="serviceKey">服务键</param>
		/// <param name="contextInfo">远程调用的上下文</param>
		/// <param name="methodDescriptor">方法描述符</param>
		/// <param name="arguments">方法参数</param>
		public Request(string serviceKey, ContextInfoBase contextInfo, MethodDescriptor methodDescriptor, object[] arguments)
		{
			this.methodDescriptor=methodDescriptor;
			this.contextInfo=contextInfo;
			this.serviceKey=serviceKey;
			this.arguments=arguments;
		}

		/// <summary>
		/// 初始化 <see ref="Request"/> with serviceKey=null;
		/// </summary>
		/// <param name="contextInfo">远程调用的上下文</param>
		/// <param name="methodDescriptor">方法描述符</param>
		/// <param name="arguments">方法参数</param>
		public Request(ContextInfoBase contextInfo, MethodDescriptor methodDescriptor, object[] arguments)
		{
			this.methodDescriptor=methodDescriptor;
			this.contextInfo=contextInfo;
			this.arguments=arguments;
		}

		/// <summary>
		/// 初始化 <see ref="Request"/> with contextInfo=null,serviceKey=null;
		/// </summary>
		/// <param name="methodDescriptor">方法描述符</param>
		/// <param name="arguments">方法参数</param>
		public Request(MethodDescriptor methodDescriptor, object[] arguments)
		{
			this.methodDescriptor=methodDescriptor;
			this.arguments=arguments;
		}

		/// <summary>
		/// Parameterless constructor leaves every field null.
		/// </summary>
		public Request()
		{
		}

		/// <summary>
		/// 获取服务键
		/// </summary>
		public string ServiceKey
		{
			get { return serviceKey; }
		}

		/// <summary>
		/// 获取调用上下文
		/// </summary>
		public ContextInfoBase ContextInfo
		{
			get { return contextInfo; }
		}

		/// <summary>
		/// 获取方法描述符
		/// </summary>
		public MethodDescriptor MethodDescriptor
		{
			get { return methodDescriptor; }
		}

		/// <summary>
		/// 获取方法参数
		/// </summary>
		public object[] Arguments
		{
			get { return arguments; }
		}

		#region ISerializable 成员

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("1", this.serviceKey);
			info.AddValue("2", this.methodDescriptor);
			info.AddValue("3", this.contextInfo);
			// Writes a count so the reader knows how many _k/_b pairs follow; a null argument
			// array is written as zero.
			info.AddValue("acnt", this.arguments==null?0:this.arguments.Length);
			if(this.arguments!=null&&this.arguments.Length>=1)
			{
				for(int i=0;i<this.arguments.Length;i++)
				{
					// Worked example: arguments {passport, 5} with Passport listed as compact give
					// acnt=2, _k0=true with _b0 holding the formatter bytes, and _k1=false with
					// _b1 holding the boxed 5.
					var key="_k"+i.ToString();
					var key2="_b"+i.ToString();
					var obj=this.arguments[i];
					// Contains compares the exact runtime type, so a subclass of a listed type
					// takes the plain path, and a null argument is always written as a plain
					// value.
					if(obj!=null && CompactFormatter.Instance.CompactTypes.Contains(obj.GetType()))
					{
						info.AddValue(key, true);
						info.AddValue(key2, CompactFormatter.Instance.ToBytes(obj));
					}
					else
					{
						info.AddValue(key,false);
						info.AddValue(key2,obj);
					}
				}
			}
		}

		public Request(SerializationInfo info, StreamingContext context)
		{
			this.serviceKey=info.GetString("1");
			this.methodDescriptor=(MethodDescriptor)info.GetValue("2", typeof(MethodDescriptor));
			this.contextInfo=(ContextInfoBase)info.GetValue("3", typeof(ContextInfoBase));
			int i=info.GetInt32("acnt");
			// When the count is zero Arguments stays null, so an empty argument array sent by the
			// caller arrives as null.
			if(i>0)
			{
				var ac=new System.Collections.ArrayList();
				for(int j=0;j<i;j++)
				{
					var key="_k"+j.ToString();
					var key2="_b"+j.ToString();
					bool sok=info.GetBoolean(key);
					if(sok)
					{
						byte[] b=(byte[])info.GetValue(key2, typeof(byte[]));
						var obj=CompactFormatter.Instance.ToObject(b);
						ac.Add(obj);
					}
					else
					{
						var obj=info.GetValue(key2,typeof(object));
						ac.Add(obj);
					}
				}
				// ArrayList.ToArray yields object[], matching the field type.
				this.arguments=ac.ToArray();
			}
		}

		#endregion
	}
}
