/*
 * Captures a reflected method as its name, a namespace-stripped signature string, its declaring
 * type, generic arguments and parameter types, so it can be serialized and later matched against a
 * target type. The MethodInfo constructor fills the fields. GetObjectData writes each type as an
 * assembly-qualified name with counts, and the deserialization constructor reads the counts first
 * and resolves each name back to a Type. GetMethod turns the descriptor back into a MethodInfo: by
 * exact parameter types for ordinary methods, or by comparing stripped signatures and closing the
 * match with the stored generic arguments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;

namespace Furious.Communication
{
	/// <summary>
	/// 远程方法描述符
	/// </summary>
	[Serializable]
	public class MethodDescriptor:ISerializable
	{
		private readonly string name;
		private readonly string fullName;
		private readonly Type declaringType;
		private readonly bool isGenericMethod;
		private readonly Type[] genericArguments;
		private readonly Type[] arguments;

		/// <summary>
		/// 获取方法名称
		/// </summary>
		public String Name
		{
			get { return name; }
		}

		/// <summary>
		/// 获取方法全名称
		/// </summary>
		public String FullName
		{
			get { return fullName; }
		}

		/// <summary>
		/// 获取该方法定义的类型
		/// </summary>
		public Type DeclaringType
		{
			get { return declaringType; }
		}

		/// <summary>
		/// 获取该方法是否是泛型方法
		/// </summary>
		public bool IsGenericMethod
		{
			get { return isGenericMethod; }
		}

		/// <summary>
		/// 获取该方法的泛型参数类型列表
		/// </summary>
		public Type[] GenericArguments
		{
			get { return genericArguments; }
		}

		/// <summary>
		/// 获取该方法的参数类型列表
		/// </summary>
		public Type[] Arguments
		{
			get { return arguments; }
		}

		/// <summary>
		/// Removes every run of dotted identifier prefixes, e.g.
		/// "System.Collections.Generic.List`1" becomes "List`1" and "Void Save(System.String)"
		/// becomes "Void Save(String)". As a field initializer it runs for every constructor,
		/// including the deserialization one, so GetMethod can use it on a received descriptor.
		/// </summary>
		[NonSerialized]
		private readonly Regex regex=new Regex(@"(\w+\.)+");

		/// <summary>
		/// 初始化 <see ref="MethodDescriptor"/>
		/// </summary>
		/// <param name="method">方法信息</param>
		public MethodDescriptor(MethodInfo method)
		{
            //这里有个细节，泛型接口的方法，method.GetGenericMethodDefinition()返回的是全路径定义定义的方法签名，而垮进程反序列化后会丢失泛型方法中定义的参数全路径表示，这里对泛型全路径全部去掉
		    name = method.Name;
            // Generic methods are stored by their open definition's signature, so the text keeps
            // type parameter names such as T rather than the caller's concrete types; GetMethod
            // compares against the same stripped form.
            fullName = method.IsGenericMethod ? regex.Replace(method.GetGenericMethodDefinition().ToString(), string.Empty) : regex.Replace(method.ToString(), string.Empty);
			declaringType = method.DeclaringType;
			isGenericMethod = method.IsGenericMethod;
			// Empty for a non-generic method; for a closed generic method these are the concrete
			// types later passed to MakeGenericMethod.
			genericArguments = method.GetGenericArguments();
		    var paramters=method.GetParameters();
			var acs=new List<Type>();
		    foreach (var t in paramters)
		    {
		        acs.Add(t.ParameterType);
		    }
			arguments = acs.ToArray();
		}

		/// <summary>
		/// 初始化 <see ref="MethodDescriptor"/>
		/// </summary>
		public MethodDescriptor()
		{
		}

		private static string GetTypeName(Type type)
		{
			return type.AssemblyQualifiedName;
		}

		private static Type GetTypeByName(string typeName)
		{
			try
			{
				// Throws when the name cannot be resolved in the receiving process, and the
				// failure is rewrapped as FuriousException.
				var type=Type.GetType(typeName, true);
				return type;
			}
			catch(Exception ex)
			{
				throw new FuriousException(ex);
			}
		}

		/// <summary>
		/// 通过服务端上下文状态对象获取具体的方法实例
		/// </summary>
		/// <param name="targetType">目标类型</param>
		/// <returns>方法信息，找不到时返回null</returns>
		public MethodInfo GetMethod(Type targetType)
		{
			if(!this.isGenericMethod)
			{
				// Matches by exact parameter types among instance methods of any visibility,
				// returning null when none matches.
				return targetType.GetMethod(this.Name, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic, null, this.Arguments, null);
			}

			// GetMethods with no flags lists only public methods, so a generic method must be
			// public on targetType to be found; the first signature match wins.
			var methods=targetType.GetMethods();
			foreach(var m in methods)
			{
				var s1=regex.Replace(m.ToString(), string.Empty);
				if(String.Equals(s1,this.fullName))
				{
					return this.isGenericMethod?m.MakeGenericMethod(this.genericArguments):m;
				}
			}
			return null;
		}

		#region ISerializable 成员
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Name", this.name);
			info.AddValue("FullName", this.fullName);
			info.AddValue("DeclaringType", GetTypeName(this.declaringType));
			info.AddValue("IsGenericMethod", this.isGenericMethod);
			info.AddValue("GenericArgumentsCount", this.genericArguments.Length);
			info.AddValue("ArgumentsCount", this.arguments.Length);
			int i=0;
			foreach(var t in this.genericArguments)
			{
				var key="GenericArgument"+i.ToString();
				info.AddValue(key, GetTypeName(t)); 
				i++;
			}
			i=0;
			foreach(var argument in this.arguments)
			{
				var key="Argument"+i.ToString();
				info.AddValue(key, GetTypeName(argument));
				i++;
			}
		}

		public MethodDescriptor(SerializationInfo info, StreamingContext context)
		{
			this.name=info.GetString("Name");
			this.fullName=info.GetString("FullName");
			this.declaringType=GetTypeByName(info.GetString("DeclaringType"));
			this.isGenericMethod=info.GetBoolean("IsGenericMethod");
			int gcount=info.GetInt32("GenericArgumentsCount");
			int acount=info.GetInt32("ArgumentsCount");
			var gc=new List<Type>();
			
			for(int i=0;i<gcount;i++)
			{
				var key="GenericArgument"+i.ToString();
				gc.Add(GetTypeByName(info.GetString(key)));
			}
			var ac=new List<Type>();
			for(int i=0;i<acount;i++)
			{
				var key="Argument"+i.ToString();
				ac.Add(GetTypeByName(info.GetString(key)));
			}

			this.genericArguments=gc.ToArray();
			this.arguments=ac.ToArray();
		}

		#endregion
	}
}
