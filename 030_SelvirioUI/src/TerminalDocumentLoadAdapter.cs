/*
 * Adapter that loads no form of its own and supports no data exchange. LoadFunctional and the
 * import and export members throw NotSupportedException. GetExtendFunctionals returns null, not
 * throwing, to signal that there is no extension menu. EditorAction builds and caches a settings
 * action like the sibling adapters, but EditorActionHandler returns a delegate that opens nothing.
 */
namespace Selvirio.UI
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.Xml;
    using Furious.Common;
    using Furious.Data;
    using Selvirio.Business;
    using Selvirio.UI.Properties;

    /// <summary>
    /// TerminalDocumentLoader实现了<seealso cref="ILoadAdapter"/>
    /// </summary>
    public class TerminalDocumentLoadAdapter:ILoadAdapter
    {
        /// <summary>
        /// Settings action built on first read of EditorAction and reused afterwards.
        /// </summary>
        private ActionInfo editorAction;
        #region 功能窗体动态加载实现
        /// <summary>
        /// 不支持功能窗体加载
        /// </summary>
        /// <param name="functionalInfo"></param>
        /// <returns></returns>
        public IFunctional LoadFunctional( FunctionalInfo functionalInfo )
        {
            // Any caller asking this adapter for a form gets NotSupportedException.
            throw new NotSupportedException( );
        }

        #endregion

        #region 功能扩展配置实现
        /// <summary>
        /// 功能扩展时,设置为Hide,即作业菜单
        /// </summary>
        public bool HasExtendFunctional { get { return false; } }

        /// <summary>
        /// 获取该功能的扩展功能菜单
        /// </summary>
        /// <param name="authInfo">登录者权限信息</param>
        /// <param name="functionalInfo">功能信息</param>
        /// <returns>如果没有扩展功能菜单就返回null</returns>
        public FuncationalGroupInfo GetExtendFunctionals( SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo ) { return null; }
        #endregion

        #region 数据交换配置实现
        /// <summary>
        /// 动态窗体导入不能导入
        /// </summary>
        public bool IsSupportDataExchange { get { return false; } }

        /// <summary>
        /// 导出该功能中的数据记录
        /// </summary>
        /// <param name="xmlDoc">xml文档</param>
        /// <param name="funcInfo">当前记录节点</param>
        public void ExportFunctionl( XmlDocument xmlDoc, XmlNode funcInfo ) { throw new NotSupportedException( ); }

        /// <summary>
        /// 导出功能树
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="functionalId"></param>
        /// <param name="ownerId"></param>
        public void ExportFunctionl( DataExchangeDocument xmlDoc, Guid functionalId, Guid ownerId ) { throw new NotSupportedException( ); }

        /// <summary>
        /// 导入功能数据记录
        /// </summary>
        /// <param name="parentNodeInfo">父节点</param>
        /// <param name="dsFunctionl">数据记录<seealso cref="SmartSource"/></param>
        /// <param name="xmlDoc">xml文档</param>
        public void ImportFunctionl( DataRowView parentNodeInfo, SmartSource dsFunctionl, DataExchangeDocument xmlDoc ) { throw new NotSupportedException( ); }

        /// <summary>
        /// 导入功能数据记录
        /// </summary>
        /// <param name="parentNodeInfo">父节点</param>
        /// <param name="dsFunctionl">数据记录<seealso cref="SmartSource"/></param>
        /// <param name="xmlDoc">xml文档</param>
        public void ImportFunctionl( DataRowView parentNodeInfo, SmartSource dsFunctionl, XmlDocument xmlDoc ) { throw new NotSupportedException( ); }
        #endregion

        /// <summary>
        /// 配置窗体信息
        /// </summary>
        public ActionInfo EditorAction
        {
            // Double-checked locking on this: the unlocked test skips the lock after the first
            // build, and the locked test ensures racing threads store only one action.
            get
            {
                if( editorAction == null )
                {
                    lock( this )
                    {
                        if( editorAction == null )
                        {
                            var helper = Global.Instance.ContainerAdapter.Resolve<IHelper>( );
                            // Three caption variants are wrapped in an IgnoreCaseHashtable, and
                            // the resolved IHelper chooses one through GetLocalName.
                            var dct = new System.Collections.Generic.Dictionary<string, object>
                                          {
                                              { "FChsName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChsName },
                                              { "FChtName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChtName },
                                              { "FEnName", Resources.BarcodeBuilderLoadAdapter_EditorActionFEnName },
                                          };
                            var newdct = new IgnoreCaseHashtable( dct );

                            // "TerminalDocumentLoadEditor" is this adapter's key string; the icon
                            // is SourceResources.Common_SettingSmartSource.
                            editorAction = new ActionInfo( "TerminalDocumentLoadEditor", helper.GetLocalName( newdct ), SourceResources.Common_SettingSmartSource, Shortcut.None );
                        }
                    }
                }

                return editorAction;
            }
        }

        /// <summary>
        /// 配置FormDesign窗体动作事件处理
        /// </summary>
        public ActionHandler EditorActionHandler
        {
            get
            {
                // The delegate only calls ToString on its event argument, so raising the action
                // opens no dialog. A null argument would throw NullReferenceException.
                return(object sender, ActionEventArgs e)=>{e.ToString ();};
            }
        }

        protected XtraMainForm MdiMainForm
        {
            get
            {
                // Read from Global.Instance under "MainForm" on each access. A stored object of
                // another type fails the cast.
                return ( XtraMainForm )Global.Instance[ "MainForm" ];
            }
        }
    }
}
