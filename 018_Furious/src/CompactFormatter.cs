/*
 * Provides one shared binary serializer, built on the AsGoodAsItGets formatter, that Request and
 * Response use for values whose exact type is listed in CompactTypes. The private constructor
 * fills that list, registers surrogates for Hashtable, Type, string comparers, DBNull and several
 * closed dictionary types on one SurrogateSelector, and hooks a static object-construction event.
 * ToBytes and ToObject each create a new formatter over the shared selector and context, so
 * registrations made before a call apply to it; errors are logged and rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using AsGoodAsItGets.System.Runtime.Serialization;
using AsGoodAsItGets.System.Runtime.Serialization.Surrogates.Binary;
using Furious.Common;
using log4net;

namespace Furious
{
	/// <summary>
	/// 二进制可压缩序列化格式化器，本格式化器支持部分类型如下：
	/// 1.Hashtable
	/// 2.Type
	/// 3.StringComparer
	/// 4.DBNull
	/// 5.部分泛型字典
	/// 同时FormatterServices类型可以解析StringComparer、CompareInfo的子类Type到当前区域性的对象上
	/// 如：out StringComparer val=(StringComparer)FormatterServices.GetSafeUninitializedObject(typeof(StringComparer))
	/// </summary>
	public class CompactFormatter : IFormatter 
	{
		/// <summary>
		/// Assembly-qualified name of the culture-aware comparer; Type.GetType without throwOnError
		/// yields null when it cannot be resolved.
		/// </summary>
		private const string awareComparerTypeName="System.CultureAwareComparer, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

		/// <summary>
		/// 实例对象
		/// </summary>
		public static readonly CompactFormatter Instance=new CompactFormatter();

		private readonly SurrogateSelector selector=new SurrogateSelector();
		private readonly StreamingContext context=new StreamingContext();
		/// <summary>
		/// Request and Response compare a value's exact runtime type against this list, so a
		/// derived type is not matched unless it is listed itself.
		/// </summary>
		private readonly List<Type> compactTypes=new List<Type>();

		/// <summary>
		/// 获取可压缩的类型列表 
		/// </summary>
		public List<Type> CompactTypes
		{
			get { return compactTypes; }
		}

		/// <summary>
		/// 获取代理选择器 
		/// </summary>
		public SurrogateSelector Selector
		{
			get { return selector; }
		}

		/// <summary>
		/// 获取流处理上下文 
		/// </summary>
		public StreamingContext Context
		{
			get { return context; }
		}

		private readonly Type awareComparerType=Type.GetType(awareComparerTypeName);
		private readonly ILog logger=LogManager.GetLogger(typeof (CompactFormatter));

		private CompactFormatter()
		{
		    this.CompactTypes.AddRange(new[] {typeof(Authentication.Passport),
		                               typeof(IList<IgnoreCaseHashtable>),
		                               typeof(List<IgnoreCaseHashtable>),
		                               typeof(IgnoreCaseHashtable),
		                               typeof(Authorize.License),
		                               typeof(List<Authentication.ClientProgramType>),
		                               typeof(List<Authorize.LicenseItem>),
		                               typeof(List<Authorize.LicenseType>)});
			
			this.selector.AddSurrogate(typeof (Hashtable), this.context, new HashtableSerializationSurrogate());
			this.selector.AddSurrogate(typeof (Type), this.context, new TypeSerializationSurrogate());
			this.selector.AddSurrogate(typeof(StringComparer), this.context,new CompactStringComparerSurrogate());
			
			 this.selector.AddSurrogate(typeof (DBNull), this.context, new DBNullSerializationSurrogate());

			// The culture-aware comparer gets the same empty surrogate under its own concrete type
			// as well as under StringComparer.
			this.selector.AddSurrogate(this.awareComparerType, this.context,new CompactStringComparerSurrogate());
			this.selector.AddSurrogate(typeof(Dictionary<Authorize.LicenseType,Authorize.LicenseGroup>),context,new DictionarySerializationSurrogate<Authorize.LicenseType, Authorize.LicenseGroup>());
			// IgnoreCaseDictionary<object> and IgnoreCaseHashtable are both handled by the
			// string-to-object dictionary surrogate.
			this.selector.AddSurrogate(typeof (IgnoreCaseDictionary<object>),this.context, new DictionarySerializationSurrogate<string, object>() );
			this.selector.AddSurrogate(typeof (IgnoreCaseHashtable),this.context, new DictionarySerializationSurrogate<string, object>() );
			this.selector.AddSurrogate(typeof (Dictionary<string, object>), this.context,new DictionarySerializationSurrogate<string, object>());
			this.selector.AddSurrogate(typeof(Dictionary<string,Guid>),this.context,new DictionarySerializationSurrogate<string,Guid>());
			this.selector.AddSurrogate(typeof(Dictionary<string,DateTime>),this.context,new DictionarySerializationSurrogate<string,DateTime>());
			this.selector.AddSurrogate(typeof(Dictionary<string,int>),this.context,new DictionarySerializationSurrogate<string,int>());
			this.selector.AddSurrogate(typeof(Dictionary<string,bool>),this.context,new DictionarySerializationSurrogate<string,bool>());
			
			// Instance is created once, so this static event gets one handler from this class per
			// application domain.
			FormatterServices.ResolveObjectConstruction += FormatterServices_ResolveObjectConstruction;
		}

		/// <summary>
		/// Supplies a ready object when the library asks to construct a StringComparer or
		/// CompareInfo type: any StringComparer becomes the current-culture ignore-case comparer
		/// and any CompareInfo the current culture's, so the receiving side uses its own local
		/// culture.
		/// </summary>
		private static void FormatterServices_ResolveObjectConstruction(object sender, ResolveObjectConstructionEventArgs e)
		{
			if(typeof(StringComparer).IsAssignableFrom((Type)e.Type))
			{
				e.Result=StringComparer.CurrentCultureIgnoreCase;
			}
			else if(typeof(CompareInfo).IsAssignableFrom((Type)e.Type))
			{
				e.Result=CultureInfo.CurrentCulture.CompareInfo;
			}
		}

		#region IFormatter 成员
		/// <summary>
		/// 将对象序列化成字节数组
		/// </summary>
		/// <param name="obj">对象</param>
		/// <returns>字节数组</returns>
		public byte[] ToBytes(object obj)
		{
			try
			{
				AsGoodAsItGets.System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter=new AsGoodAsItGets.System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(this.selector,this.context);
				// The Simple assembly style is set only when serializing; ToObject leaves the
				// formatter's default.
				formatter.AssemblyFormat=AsGoodAsItGets.System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				using (MemoryStream stream = new MemoryStream())
				{
					formatter.Serialize(stream, obj);
					// ToArray copies the written bytes, so the result stays valid after the stream
					// is disposed.
					return stream.ToArray();
				}
			}
			catch(Exception e)
			{
				logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// 将字节数组反序列化为对象
		/// </summary>
		/// <param name="bytes">字节数组</param>
		/// <returns>对象</returns>
		public object ToObject(byte[] bytes)
		{
			try
			{
				// A null array fails here inside the try, so it is logged before being rethrown.
				using (MemoryStream stream = new MemoryStream(bytes))
				{
					AsGoodAsItGets.System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter=new AsGoodAsItGets.System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(this.selector,this.context);
					return formatter.Deserialize(stream);
				}
			}
			catch(Exception e)
			{
				logger.Error(e);
				throw;
			}
		}

		#endregion
	}
}
