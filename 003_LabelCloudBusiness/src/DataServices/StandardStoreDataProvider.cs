/*
 * Standard provider that guards cross-domain access to configuration data. A caller reaches
 * another domain's configuration accessor only from the same domain, from global domain 90000001,
 * or as a partner of that domain. The main data accessor is built per domain with no such check.
 */
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Text;

namespace LabelCloud.Business.DataServices
{
	/// <summary>
	/// 标准的数据提供器 
	/// </summary>
	public class StandardStoreDataProvider : StoreDataProviderBase
	{
		/// <summary>合作伙伴关系应用端口</summary>
		private IPartnerShip PartnerShip
		{
			get
			{
				// Resolved again on every read, not cached.
				return Global.Instance.Container.Resolve<IPartnerShip>("ServerObj");
			}
		}
		/// <summary>
		/// 获取目标域的配置数据库访问API
		/// <para>检查域间访问合法性,即只有当试图访问的供应商(domainNumber代表的企业域)同属(全局安全域90000001)或合作</para>
		/// </summary>
		/// <param name="domainNumber">域编号</param>
		/// <param name="funcKey">操作的业务功能代码</param>
		/// <returns>配置数据库访问API</returns>
		protected override ISingleDbAccess GetTargetConfigDbAccess(string domainNumber, string funcKey)
		{
			string currentDn = this.CallerPassport.Properties.GetString("DomainNumber");
			// A null domainNumber throws NullReferenceException here.
			if (!domainNumber.Equals(currentDn))
			{ //访问域非当前域
				// Callers in this domain skip the partnership check.
				const string allAccDn = "90000001";//全局安全域号
				if (!allAccDn.Equals(currentDn))
				{ //当前域非全局安全域
					// The argument order is target domain first, caller domain second.
					if (!this.PartnerShip.CheckPartnerShip(domainNumber, currentDn))
					{ //试图访问的域域当前域没有合作伙伴关系
						throw new SelvirioException("当前企业域并非" + domainNumber + "供应商，不允许访问其数据");
					}
				}
			}
			// Reached only for the same domain, the global domain, or a confirmed partner.
			return Global.Instance.GetInstanceAccess(domainNumber);
		}

		/// <summary>
		/// 获取目标域的数据库访问API
		/// <para>默认无域间访问安全隔离</para>
		/// </summary>
		/// <param name="domainNumber">域编号</param>
		/// <param name="funcKey">操作的业务功能代码</param>
		/// <returns>数据库访问API</returns>
		protected override IMongoAccess GetTargetDbAccess(string domainNumber, string funcKey)
		{
			// A new accessor is built for each call, and funcKey is unused.
			return new PartnerMongoAccess(domainNumber);
		}
	}
}
