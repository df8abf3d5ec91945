using Selvirio.Common;
using System.Collections.Generic;
using System.Data;

namespace LabelCloud.Business.DataServices
{
	/// <summary>
	/// 查询源数据触发器
	/// </summary>
	public abstract class QuerySourceDataTriggerBase : IQuerySourceDataTrigger
	{
		#region 触发器初始化信息

		/// <summary>
		/// 域编号
		/// </summary>
		protected string DomainNumber { get; set; }

		/// <summary>
		/// 查询缓存Id
		/// </summary>
		protected string CacheName { get; set; }

		/// <summary>
		/// 触发器功能代码
		/// </summary>
		protected string TriggerFunctional { get; set; }

		/// <summary>
		/// 注册触发器的功能代码
		/// </summary>
		protected string RegisterFunctional { get; set; }
		/// <summary>
		/// 初始化查询源触发器
		/// </summary>
		/// <param name="domainNumber">域编号</param>
		/// <param name="cacheName">缓存名称</param>
		/// <param name="triggerFunctional">触发器功能代码</param>
		/// <param name="registerFunctional">注册触发器的功能代码</param>
		public void InitTrigger(string domainNumber, string cacheName, string triggerFunctional, string registerFunctional)
		{
			// All four fields are set before OnInitTrigger runs so overrides can read them.
			this.DomainNumber = domainNumber;
			this.CacheName = cacheName;
			this.TriggerFunctional = triggerFunctional;
			this.RegisterFunctional = registerFunctional;
			this.OnInitTrigger();
		}
		#endregion

		#region 触发源定制的方法

		/// <summary>
		/// 初始化结果集模式
		/// </summary>
		/// <param name="resultSchema">数据模式</param>
		public virtual void InitResultSchema(DataTable resultSchema)
		{
		}

		/// <summary>
		/// 使用源数据生成缓存数据的方法
		/// </summary>
		/// <param name="rawRow">源数据</param>
		/// <param name="cacheData">缓存数据</param>
		/// <param name="commitData">提交数据改变</param>
		public abstract void MergeData(DataRow rawRow, IgnoreCaseHashtable cacheData, IgnoreCaseHashtable commitData);

		/// <summary>
		/// 获取忽略签名列集合的方法字段
		/// </summary>
		/// <returns>忽略签名列集合字段名</returns>
		public virtual IList<string> GetIgnoreSignatureFields()
		{
			// Returning an empty list, not null, means no field is excluded from the signature and
			// callers need no null check.
			return new string[] { };
		}
		#endregion

		#region 触发器内部方法
		/// <summary>
		/// 初始化触发器
		/// </summary>
		protected virtual void OnInitTrigger()
		{
		}
		#endregion
	}
}
