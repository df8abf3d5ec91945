/*
 * Exposes the active YonyouU8App instance's label-printing functionals to the anti-fake module,
 * and maps a chosen functional to its anti-fake run type and settings. GetAntiFakeSourceFunctional
 * builds a one-group menu from the functionals under the serial label node.
 * GetAntiFakeFunctionRunType rewrites a functional's type string so that it names the anti-fake
 * control while keeping the source number. GetFunctionalSetting picks a making or share controller
 * for the number and asks it for the settings. Every call resolves the "ServerObj" database access
 * from the Unity container, and the instance key and node id are cached on the object after the
 * first successful lookup.
 */
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Selvirio.LabelCloudApp.YonyouU8App
{
	public class U8AppAntifakeAppExpend:IAntifakeAppExpend
	{
		/// <summary>
		/// Assembly-qualified type name that GetAntiFakeFunctionRunType writes into the run type of
		/// anti-fake functionals.
		/// </summary>
		protected string AntifakeControlTypeStr
		{
			get
			{
				return "Selvirio.LabelCloudApp.YonyouU8App.U8AppAntifakeLabelControl, Selvirio.LabelCloudApp.YonyouU8App";
			}
		}
		/// <summary>
		/// A functional's FFullTypeName must start with this value, followed by a "|", to be listed
		/// as an anti-fake source.
		/// </summary>
		protected string MakingControlTypeStr
		{
			get
			{
				return "Selvirio.LabelCloudApp.YonyouU8App.U8AppMakingLabelControl, Selvirio.LabelCloudApp.YonyouU8App";
			}
		}

		//AppName为YonyouU8App
		string appInstanceKey;
		protected string AppInstanceKey
		{
			get
			{
				// A null or empty cached key triggers a new query, so an empty result is looked up
				// again on each access.
				if (!string.IsNullOrEmpty(appInstanceKey))
				{
					return appInstanceKey;
				}
				ISingleDbAccess db = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
				appInstanceKey = db.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='YonyouU8App' and FIsActive=1").ToString();
				return appInstanceKey;
			}
		}

		Guid serialLabelNodeId = Guid.Empty;
		protected Guid SerialLabelNodeId
		{
			get
			{
				// Guid.Empty marks the value as not loaded yet; the subquery limits the node to
				// the active YonyouU8App instance.
				if (serialLabelNodeId == Guid.Empty)
				{
					//然后查询序列条码列表
					ISingleDbAccess db = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
					//序列条码列表主键
					serialLabelNodeId = (Guid)db.ExecuteScalar("select FRowID from t_functionalnode where FNumber='U8AppSerialLabelGroup' and FInstanceId=" +
							"(select FRowID from t_appinstances where FAppKey='YonyouU8App' and FIsActive=1)");
				}
				return serialLabelNodeId;
			}
		}

		/// <summary>
		/// Returns an empty list when the node has no matching functionals. Otherwise it returns
		/// exactly one group entry of type 0, whose "functions" holds one type-1 entry per
		/// functional in FOrder order.
		/// </summary>
		public IList<IgnoreCaseHashtable> GetAntiFakeSourceFunctional()
		{
			//首先查询序列条码列表
			ISingleDbAccess db = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
			IgnoreCaseHashtable groupNode = db.ExecuteDbRecord("select * from t_functionalNode where FRowID=@rk",
				new IgnoreCaseHashtable { { "@rk", SerialLabelNodeId } });
			List<IgnoreCaseHashtable> groups = new List<IgnoreCaseHashtable>();

			//获取打印功能点列表
			Guid rowKey = groupNode.GetValue<Guid>("FRowID");
			// The LIKE pattern keeps only rows whose FFullTypeName begins with
			// MakingControlTypeStr followed by "|"; other functionals under the same node are not
			// offered.
			DataTable funcs = db.ExecuteTable("select FRowID,FNumber,FFullTypeName from t_functional where FNodeID=@nid and FFullTypeName like @serType order by FOrder",
				new IgnoreCaseHashtable
				{ 
					{"@nid",rowKey},
					{"@serType", MakingControlTypeStr+ "|%"}
				});

			List<IgnoreCaseHashtable> SubItems = new List<IgnoreCaseHashtable>();
			foreach(DataRow funcRow in funcs.Rows)
			{
				string funcNum = funcRow["FNumber"].ToString();
				IgnoreCaseHashtable func = new IgnoreCaseHashtable {
					{"instanceKey", AppInstanceKey},
					{"funcNum",  funcNum},
					{"type", 1},
					{"caption", Global.SetLanguageForJson("", Global.GetLangAtClient(funcNum))}
				};
				SubItems.Add(func);
			}

			if(SubItems.Count== 0)
			{
				return groups;
			}

			string gkey = groupNode.GetValue<string>("FNumber");
			IgnoreCaseHashtable g = new IgnoreCaseHashtable
			{
				{"groupKey", gkey},
				{"type", 0},
				{"caption", Global.SetLanguageForJson("", Global.GetLangAtClient(gkey))},
				{"functions", SubItems}
			};
			groups.Add(g);
			return groups;
		}

		public string GetAntiFakeFunctionRunType(string funcNum)
		{
			ISingleDbAccess db = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
			// funcNum is matched with LIKE, so any "%" or "_" in it acts as a wildcard.
			IgnoreCaseHashtable func = db.ExecuteDbRecord("select FRowID, FNumber, FFullTypeName from t_functional where FNumber like @fn",
				new IgnoreCaseHashtable
				{
					{ "@fn", funcNum}
				});

			// Parses FFullTypeName into a table, drops "__RAW__", swaps the type for
			// AntifakeControlTypeStr and records the source FNumber as rawFuncNum. It then
			// serialises the table back, so the run type points at the anti-fake control but still
			// identifies the source functional.
			IgnoreCaseHashtable funcInfo = Global.ConvertClassType(func.GetString("FFullTypeName"));
			funcInfo.Remove("__RAW__");
			funcInfo["__typeName__"] = AntifakeControlTypeStr;
			funcInfo["rawFuncNum"] = func["FNumber"];
			return Global.ConvertClassType(funcInfo);
		}

		public IgnoreCaseHashtable GetAntiFakePermission(string funcNum)
		{
			return Selvirio.Business.Constants.AntiFakeLabel_Permiession;
		}

		/// <summary>
		/// Loads the functional row and attaches its parsed run arguments as FunctionRunArgs, which
		/// the controllers read for configFile and targetDomain.
		/// </summary>
		public IgnoreCaseHashtable GetFunctionalSetting(string funcNum)
		{
			ISingleDbAccess db = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");

			IgnoreCaseHashtable func = db.ExecuteDbRecord("select * from t_functional where FNumber like @num", new IgnoreCaseHashtable
			{
				{"@num", funcNum}
			});
			func["FunctionRunArgs"] = Global.ConvertClassType(func.GetString("FFullTypeName"));

			//App和appInstance应该都已知
			IgnoreCaseHashtable appInstanceInfo = db.ExecuteDbRecord("select * from t_appinstances where FAppKey='YonyouU8App' and FIsActive=1");

			U8AppMakinglabelController appController;
			// A number ending in "_Share", such as "Label01_Share", gets
			// U8AppShareLabelController; all other numbers get the plain making controller. Both
			// receive the same instance and functional tables.
			if (!funcNum.EndsWith("_Share"))
			{
				appController = new U8AppMakinglabelController()
				{
					AppInstanceInfo = appInstanceInfo,
					FunctionalInfo = func
				};
			}
			else
			{
				appController = new U8AppShareLabelController()
				{
					AppInstanceInfo = appInstanceInfo,
					FunctionalInfo = func
				};
			}

			//获取功能点配置
			string domainNum = ((Selvirio.Authentication.Passport)Global.Instance["Passport"]).Properties.GetString("DomainNumber");
			return appController.GetFunctionSetting(domainNum, funcNum);
		}

		public string GetAntiFakeModuleKey()
		{
			return "u8appCooperationAndAntifakeModule";
		}
	}
}
