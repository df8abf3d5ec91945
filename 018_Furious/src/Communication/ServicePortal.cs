/*
 * Runs server-side remote calls: the request is recorded against the calling thread, the
 * implementation is resolved from the container by the declaring interface type and an optional
 * service key, and the matching method on the concrete type is found. Method attributes can then
 * reject the call or run inspectors before it is invoked by reflection. The result, or the
 * innermost exception, is wrapped in a Response instead of being thrown, and the thread's entry is
 * cleared in finally.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Furious.Authentication;
using log4net;

namespace Furious.Communication
{
	/// <summary>
	/// 服务门户对象，承载应用程序的业务实现，对外暴露<see cref="IServicePortal"/>接口
	/// </summary>
	public class ServicePortal:MarshalByRefObject,IServicePortal
	{
		/// <summary>
		/// Resolves both the service implementations and the inspector types named by
		/// SafetyInspectAttribute.
		/// </summary>
		private readonly IContainerAdapter container;
		private ILog logger;

		/// <summary>
		/// 获取日志记录器
		/// </summary>
		public ILog Logger
		{
			get
			{
				if(this.logger==null)
				{
					lock(this)
					{
						// Checked again inside the lock so that two threads passing the first
						// check create the logger only once.
						if(this.logger==null)
						{
							this.logger=LogManager.GetLogger(this.GetType());
						}
					}
				}
				return this.logger;
			}
		}

		/// <summary>
		/// Maps a managed thread id to the request running on that thread, so code called from the
		/// target method can reach it; guarded by invokingLock.
		/// </summary>
		private readonly Dictionary<int, Request> invokings=new Dictionary<int, Request>();
		private readonly object invokingLock=new object();

		/// <summary>
		/// 初始化<see cref="ServicePortal"/>
		/// </summary>
		public ServicePortal(IContainerAdapter container)
		{
			this.container=container;
		}

		/// <summary>
		/// 获取当前线程调用的请求
		/// </summary>
		/// <returns>当前线程的请求，没有时返回null</returns>
		public Request GetCurrentThreadRequest()
		{
			var tid=Thread.CurrentThread.ManagedThreadId;
			lock(this.invokingLock)
			{
				// Returns null when no Invoke is in progress on the calling thread.
				if(this.invokings.ContainsKey(tid))
				{
					return this.invokings[Thread.CurrentThread.ManagedThreadId];
				}
			}
			return null;
		}

		#region IServicePortal 成员
		/// <summary>
		/// 调用远程请求
		/// </summary>
		/// <param name="request">请求消息</param>
		/// <returns>响应消息</returns>
		public Response Invoke(Request request)
		{
			try
			{
				var tid=Thread.CurrentThread.ManagedThreadId;
				lock(this.invokingLock)
				{
					if(!invokings.ContainsKey(tid))
					{
						invokings.Add(Thread.CurrentThread.ManagedThreadId,request);
					}
					else
					{
						invokings[tid]=request;
					}
				}

				//获取方法描述中的接口类型和方法描述，然后通过当前服务端容器解析服务的具体实现对象，以及寻找方法
				var type=request.MethodDescriptor.DeclaringType;
				// A null or empty ServiceKey resolves the default registration for the interface
				// type.
				var obj=string.IsNullOrEmpty(request.ServiceKey)?container.Resolve(type):container.Resolve(type,request.ServiceKey);
				var method=request.MethodDescriptor.GetMethod(obj.GetType());
				if(method==null)
				{
					throw new FuriousException("nofound method:{0}", request.MethodDescriptor.FullName);
				}


				if(method.IsDefined(typeof(DisableProxyAttribute),true))
				{
					// Looks first for a non-inherited attribute, then an inherited one; only
					// Disable set to true rejects the call.
					var att=(DisableProxyAttribute)Attribute.GetCustomAttribute(method, typeof(DisableProxyAttribute), false)??(DisableProxyAttribute)Attribute.GetCustomAttribute(method, typeof(DisableProxyAttribute), true);
					if(att!=null && att.Disable)
					{
						return new Response(new ServerException("method is disable proxy, method name:{0}",request.MethodDescriptor.FullName));
					}
				}

				if(method.IsDefined(typeof(SafetyInspectAttribute),true))
				{
					var safes=method.GetCustomAttributes(typeof(SafetyInspectAttribute), true);
					foreach(var o in safes)
					{
						var safe=(SafetyInspectAttribute)o;
						// An inspector that throws skips the invocation and ends in the catch
						// block.
						var inspect=(ISafetyInspect)container.Resolve(safe.InspectType);
						inspect.Inspect(request.ContextInfo,method);
					}
				}
				var rt=method.Invoke(obj, request.Arguments);

				return new Response(rt);
			}
			catch(Exception ex)
			{
				//对远程调用发生异常的处理
				Exception e=ex;
				// For example, a FuriousException wrapped in TargetInvocationException by
				// reflection is unwrapped, so the caller gets a FuriousException rather than a
				// ServerException.
				while(e.InnerException!=null)
				{
					e=e.InnerException;
				}
                
                Logger.WarnFormat("Response Invoke Error!\r\nResponse Interface:{0}\r\nResponse Method:{1}\r\nException:\r\n{2}",
                                request.MethodDescriptor.DeclaringType.FullName,
                                request.MethodDescriptor.FullName,
                                e);
				return e is FuriousException?new Response(new FuriousException(e)):new Response(new ServerException(e));
			}
			finally
			{
				// Runs after success, the disabled-method return and errors alike.
				var tid=Thread.CurrentThread.ManagedThreadId;
				lock(this.invokingLock)
				{
					if(invokings.ContainsKey(tid))
					{
						invokings.Remove(Thread.CurrentThread.ManagedThreadId);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// 初始化<see cref="ServicePortal"/> 的生存期服务，返回null表示永不过期
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// A null lease keeps the remoted object from expiring.
			return null;
		}
	}
}
