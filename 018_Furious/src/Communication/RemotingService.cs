/*
 * Publishes a service portal resolved from an IoC container as a remoting object and, when a
 * positive port is set, registers a TCP channel with binary formatters for it. ServicePortal
 * resolves the portal lazily and once; Start marshals it under the node name and opens the
 * channel; Dispose disconnects the object and unregisters the channel. Start, Dispose and
 * ServicePortal use a check, lock, re-check pattern so concurrent callers do the work only once.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace Furious.Communication
{
	/// <summary>
	/// 远程服务封装
	/// </summary>
	public class RemotingService:IDisposable
	{
		/// <summary>
		/// Defaults kept by the constructors that do not take a node name and port.
		/// </summary>
		private readonly string serviceNode="FuriousService";
		private readonly int servicePort=3988;
		private readonly string servicePortalKey;
		private readonly IContainerAdapter container;
		private IServicePortal servicePortal;
		private TcpChannel channel;
		private bool started;

		/// <summary>
		/// 远程服务封装
		/// </summary>
		/// <param name="serviceNode">服务节点（即在远程暴露的节点名，也是访问远程对象的主机目录节点）</param>
		/// <param name="servicePort">服务端口</param>
		/// <param name="servicePortalKey">服务对象键（即在IOC容器的注册名）</param>
		/// <param name="container">IOC容器适配器</param>
		public RemotingService(string serviceNode, int servicePort, string servicePortalKey, IContainerAdapter container)
		{
			this.serviceNode=serviceNode;
			this.servicePortalKey=servicePortalKey;
			this.servicePort=servicePort;
			this.container=container;
		}

		/// <summary>
		/// 远程服务封装
		/// </summary>
		/// <param name="servicePortalKey">服务对象键（即在IOC容器的注册名）</param>
		/// <param name="container">IOC容器适配器</param>
		public RemotingService(string servicePortalKey, IContainerAdapter container)
		{
			this.container=container;
			this.servicePortalKey=servicePortalKey;
		}

		/// <summary>
		/// 远程服务封装
		/// </summary>
		/// <param name="container">IOC容器适配器</param>
		public RemotingService(IContainerAdapter container)
		{
			this.container=container;
		}

		/// <summary>
		/// 获取服务接口
		/// </summary>
		public IServicePortal ServicePortal
		{
			get
			{
				if(this.servicePortal==null)
				{
					lock(this)
					{
						if(this.servicePortal==null)
						{
							// A null or empty key resolves the default IServicePortal
							// registration, otherwise the named one. The resolved object must
							// derive from MarshalByRefObject, since Start and Dispose cast it.
							this.servicePortal=String.IsNullOrEmpty(this.servicePortalKey)?this.container.Resolve<IServicePortal>():this.container.Resolve<IServicePortal>(this.servicePortalKey);
						}
					}
				}
				return this.servicePortal;
			}
		}

		/// <summary>
		/// 启动并侦听远程服务
		/// </summary>
		public void Start()
		{
			if(!started)
			{
				lock(this)
				{
					if(!started)
					{
						RemotingServices.Marshal((MarshalByRefObject)this.ServicePortal, this.serviceNode, typeof(IServicePortal));
						try
						{
							// With a port of zero or less no channel is created here and the
							// object is only marshaled.
							if(servicePort>0)
							{
								var client=new BinaryClientFormatterSinkProvider();
								var server=new BinaryServerFormatterSinkProvider();
								server.TypeFilterLevel=System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
								IDictionary props=new Hashtable();
								props["port"]=this.servicePort;
								// A fresh Guid name keeps this channel from clashing with any
								// other registered channel name.
								props["name"]=Guid.NewGuid().ToString();
								this.channel=new TcpChannel(props, client, server);
								ChannelServices.RegisterChannel(this.channel, false);
							}
							started=true;
						}
						catch
						{
							// Undoes the Marshal call so a later Start can marshal the portal
							// again after a failed channel registration.
							RemotingServices.Disconnect((MarshalByRefObject)this.ServicePortal);
							started=false;
							throw;
						}
					}
				}
			}
		}

		/// <summary>
		/// 释放服务
		/// </summary>
		public void Dispose()
		{
			if(started)
			{
				lock(this)
				{
					if(started)
					{
						RemotingServices.Disconnect((MarshalByRefObject)this.ServicePortal);
						if(this.channel!=null)
						{
							ChannelServices.UnregisterChannel(this.channel);
						}
					}
				}
			}
		}
	}
}
