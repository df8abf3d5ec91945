using System.Data;
using Selvirio.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// 制作标签界面帮助器基础类
    /// </summary>
    public class MakingLabelControlFormHelperBase : ISerialLabelFormHelper
    {
        #region 属性
        /// <summary>
        /// The client's global object (LabelCloud generation).
        /// </summary>
        protected Global GlobalObject
        {
            get { return Global.Instance; }
        }

        /// <summary>
        /// 拥有者界面
        /// </summary>
        public IFunctional Owner { get; set; }


        /// <summary>
        /// 界面
        /// </summary>
        protected MakingLabelControlBase MakingLabelControl
        {
            // The cast throws when Owner is set to something that is not a MakingLabelControlBase.
            get { return (MakingLabelControlBase)this.Owner; }
        }
        #endregion
        #region 实体事件

        /// <summary>
        /// 初始化之前
        /// </summary>
        public virtual void BeforeInitialization()
        {

        }

        /// <summary>
        /// 初始化之后
        /// </summary>
        public virtual void AfterInitialization()
        {
        }

        /// <summary>
        /// 是否可以使用Action
        /// </summary>
        public virtual bool OnCanUseAction(ActionInfo actionInfo, bool canUse)
        {
            // This returns canUse as it was passed in, so a subclass that does not
            // override it leaves the incoming decision unchanged.
            return canUse;
        }

        /// <summary>
        /// 执行Action之前
        /// </summary>
        public virtual void BeforeAction(ActionInfo actionInfo, ref bool handled)
        {
        }

        /// <summary>
        /// 执行Action之后
        /// </summary>
        public virtual void AfterAction(ActionInfo actionInfo)
        {
        }
        /// <summary>
        /// 获取打印标签所用的数据
        /// </summary>
        /// <param name="selTableData">备选的数据</param>
        /// <returns></returns>
        public virtual DataTable GetPrintTableSource(DataTable selTableData)
        {
            // By default the selected rows are printed unchanged. An override can return a
            // different table, which then becomes the input to the next helper.
            return selTableData;
        }
        #endregion
        #region 标签相关事件

        /// <summary>
        /// 拓展功能点创建等设置信息
        /// </summary>
        /// <param name="currDomainNum">当前功能点的域ID</param>
        /// <param name="currFuncNum">当前功能点的Key</param>
        /// <param name="targetDomainNum">需要拓展的功能点域ID</param>
        /// <param name="targetFuncNum">需要拓展的功能点Key</param>
        /// <param name="funcSetting">拓展的作用域</param>
        public virtual void ExtendFunctionalSetting(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, IgnoreCaseHashtable funcSetting)
        {
            //空实现
        }

        /// <summary>
        /// 拓展标签数据源的检索条件
        /// </summary>
        /// <param name="currDomainNum">当前功能点的域ID</param>
        /// <param name="currFuncNum">当前功能点的Key</param>
        /// <param name="targetDomainNum">需要拓展的功能点域ID</param>
        /// <param name="targetFuncNum">需要拓展的功能点Key</param>
        /// <param name="queryFilter">拓展的作用域</param>
        public virtual void ExtendQuerySourceFilter(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, IgnoreCaseHashtable queryFilter)
        {
            //空实现
        }
        /// <summary>
        /// 拓展添加的标签数据内容
        /// </summary>
        /// <param name="currDomainNum">当前功能点的域ID</param>
        /// <param name="currFuncNum">当前功能点的Key</param>
        /// <param name="targetDomainNum">需要拓展的功能点域ID</param>
        /// <param name="targetFuncNum">需要拓展的功能点Key</param>
        /// <param name="querySource">拓展的作用域</param>
        public virtual void ExtendQuerySourceResult(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, DataTable querySource)
        {
            //空实现
        }

        /// <summary>
        /// 拓展条码数据源的的检索条件
        /// </summary>
        /// <param name="currDomainNum">当前功能点的域ID</param>
        /// <param name="currFuncNum">当前功能点的Key</param>
        /// <param name="targetDomainNum">需要拓展的功能点域ID</param>
        /// <param name="targetFuncNum">需要拓展的功能点Key</param>
        /// <param name="queryFilter">拓展的作用域</param>
        public virtual void ExtendBarcodeQueryFilter(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, IgnoreCaseHashtable queryFilter)
        {
            //空实现
        }

        /// <summary>
        /// 拓展条码数据源的通配符表结果
        /// </summary>
        /// <param name="currDomainNum">当前功能点的域ID</param>
        /// <param name="currFuncNum">当前功能点的Key</param>
        /// <param name="targetDomainNum">需要拓展的功能点域ID</param>
        /// <param name="targetFuncNum">需要拓展的功能点Key</param>
        /// <param name="barcodeSource">拓展的作用域</param>
        public virtual void ExtendBarcodeResult(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, DataTable barcodeSource)
        {
            //空实现
        }
        /// <summary>
        /// 某一个配置项的值发生改变
        /// </summary>
        /// <param name="currDomainNum">当前功能点的域ID</param>
        /// <param name="currFuncNum">当前功能点的Key</param>
        /// <param name="targetDomainNum">需要拓展的功能点域ID</param>
        /// <param name="targetFuncNum">需要拓展的功能点Key</param>
        /// <param name="propertyName">属性注册器名字</param>
        /// <param name="labelData">标签数据结果</param>
        public virtual void OnLabelPropertyValueChanged(string currDomainNum, string currFuncNum, string targetDomainNum, string targetFuncNum, string propertyName, DataRow labelData)
        {
            //空实现
        }
        #endregion
    }



 
}
