using System;

namespace Furious.Communication
{
	/// <summary>
	/// 远程客户端到服务器的消息包
	/// </summary>
	public class Package
	{
		private readonly byte command;
		private readonly byte[] data;
		private readonly int dataWidth;
		private readonly Guid transId;

		/// <summary>
		/// 初始化 <see ref="Package"/>
		/// </summary>
		/// <param name="command">命令</param>
		/// <param name="transId">事务唯一标识</param>
		public Package(byte command, Guid transId)
		{
			// No payload: Data stays null and DataWidth stays 0.
			this.command=command;
			this.transId=transId;
		}

		/// <summary>
		/// 初始化 <see ref="Package"/>
		/// </summary>
		/// <param name="command">命令</param>
		/// <param name="transId">事务唯一标识</param>
		/// <param name="data">数据</param>
		public Package(byte command, Guid transId, byte[] data)
		{
			this.command=command;
			this.transId=transId;
			// DataWidth is captured once from data.Length. A null data array throws a
			// NullReferenceException here.
			this.dataWidth=data.Length;
			this.data=data;
		}

		/// <summary>
		/// 获取命令
		/// </summary>
		public byte Command
		{
			get { return command; }
		}

		/// <summary>
		/// 获取事务唯一标识
		/// </summary>
		public Guid TransId
		{
			get { return transId; }
		}

		/// <summary>
		/// 获取数据长度
		/// </summary>
		public int DataWidth
		{
			get { return dataWidth; }
		}

		/// <summary>
		/// 获取数据
		/// </summary>
		public byte[] Data
		{
			get { return data; }
		}
	}
}
