/*
 * Supplies label store data for anti-counterfeit queries. Both database accessors come from the
 * container's "ServerObj" registrations whatever domain is asked for. Each label row that is still
 * present after base filling gets an AntiFakeNumber: a configured URL prefix followed by a short
 * code requested for that row. The short-code portal is resolved on first use and then reused.
 */
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using System.Data;
using System.Text;

namespace LabelCloud.Business.DataServices
{
	/// <summary>
	/// 防伪查询存储数据提供器
	/// 专门处理提交给防伪查询的数据
	/// 默认国码的标签域防伪提交是直接基于指定的sql点,假如现场没有标准域则无法提供防伪查询
	/// 所以必须做特殊处理
	/// </summary>
	public class AntiFakeStoreDataProvider :StoreDataProviderBase
	{
		/// <summary>
		/// Null until ShortCodePortal is first read, then holds the resolved portal for the life of
		/// this provider.
		/// </summary>
		Selvirio.Business.IShortCode shortCodePortal;
		/// <summary>
		/// 获取短码应用接口
		/// </summary>
		protected Selvirio.Business.IShortCode ShortCodePortal
		{
			get
			{
				if (shortCodePortal != null)
				{ return shortCodePortal; }
				shortCodePortal = Global.Instance.Container.Resolve<Selvirio.Business.IShortCode>("ServerObj");
				return shortCodePortal;
			}
		}
		/// <summary>
		/// 获取目标域的配置数据库访问API
		/// </summary>
		/// <param name="domainNumber">域编号</param>
		/// <param name="funcKey">操作的业务功能代码</param>
		/// <returns>配置数据库访问API</returns>
		protected override ISingleDbAccess GetTargetConfigDbAccess(string domainNumber, string funcKey)
		{
			// domainNumber and funcKey are ignored, so every domain gets the same configuration
			// accessor and no partnership check is made, unlike the standard provider.
			return Global.Instance.Container.Resolve<Selvirio.Data.ISingleDbAccess>("ServerObj");
		}

		/// <summary>
		/// 获取目标域的数据库访问API
		/// </summary>
		/// <param name="domainNumber">域编号</param>
		/// <param name="funcKey">操作的业务功能代码</param>
		/// <returns>数据库访问API</returns>
		protected override IMongoAccess GetTargetDbAccess(string domainNumber, string funcKey)
		{
			return Global.Instance.Container.Resolve<Selvirio.Data.IMongoAccess>("ServerObj");
		}

		/// <summary>
		/// 填充标签数据
		/// </summary>
		/// <param name="domainNumber">域编号</param>
		/// <param name="funcKey">操作的业务功能代码</param>
		/// <param name="labelRecord">待处理的标签记录</param>
		protected override void FillLabelRecord(string domainNumber, string funcKey, DataRow labelRecord)
		{
			base.FillLabelRecord(domainNumber, funcKey, labelRecord);
			// The base fill may delete the row, and reading fields of a deleted DataRow throws, so
			// such rows get no code.
			if (labelRecord.RowState == DataRowState.Deleted)
				return;
			string tagCode;
			//获取短码系统的应用接口
			var portal = this.ShortCodePortal;
			// The code is requested under the caller's own domain, not the domainNumber argument.
			var currentDn = this.CallerPassport.Properties.GetString("DomainNumber");
			const string groupKey = "Antifake";
			const long invalidAfter = 0L;
			// The row's __ROWID__ is the only content attached to the requested code.
			var contentData = new IgnoreCaseHashtable {
				{ "recordKey", labelRecord["__ROWID__"] }
			};
			tagCode = portal.RequestActionCode(currentDn, groupKey, invalidAfter, contentData);
			var serviceUrl = GlobalSetting.GetParamValue("AntiFakeUrlV2");
			// Plain concatenation with no separator, e.g. prefix "P/" and code "AB12" give
			// "P/AB12".
			var antiFakeNumber = serviceUrl + tagCode;
			labelRecord["AntiFakeNumber"] = antiFakeNumber;
		}
	}
}
