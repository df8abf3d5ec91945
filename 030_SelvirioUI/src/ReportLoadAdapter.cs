/*
 * Creates the report form for a functional entry and supplies a settings action that opens a
 * report builder for that entry. LoadFunctional takes a type name from the entry's properties and
 * builds either a plain DynamicReportForm or the named subclass. It initializes that form against
 * the registered main form. EditorAction is created once and cached, and EditorActionHandler pulls
 * "CurrentRecord" from that action's Properties, so the record has to be stored there before the
 * action runs. Extension and data-exchange members return false or throw NotSupportedException.
 */
namespace Selvirio.UI
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.Xml;
    using Furious;
    using Furious.Common;
    using Furious.Data;
    using Selvirio.Business;
    using Selvirio.UI.Properties;

    /// <summary>
    /// ReportLoader实现了<seealso cref="ILoadAdapter"/>
    /// </summary>
    public class ReportLoadAdapter : ILoadAdapter
    {
        /// <summary>
        /// Settings action, null until EditorAction first builds it, then shared by every later
        /// read.
        /// </summary>
        private ActionInfo editorAction;
        #region 功能窗体动态加载实现
        /// <summary>
        /// 动态加载<seealso cref="DynamicReportForm"/>
        /// </summary>
        /// <param name="functionalInfo"></param>
        /// <returns></returns>
        public IFunctional LoadFunctional( FunctionalInfo functionalInfo )
        {
            // The "FFullTypeName" entry must exist and be non-null because ToString is called on
            // it directly. Only an empty value leads to the default form.
            string fullTypeName = functionalInfo.Properties[ "FFullTypeName" ].ToString();
            DynamicReportForm form;
            // No type name: a DynamicReportForm is created with its Text set to the entry's
            // Caption.
            if( string.IsNullOrEmpty( fullTypeName ) )
            {
                form = new DynamicReportForm( ) { Text = functionalInfo.Caption };
            }
            else// 根据程序集类型名称,动态创建窗体对象
            {
                // 通过FullType查询数据
                Type type = Type.GetType( fullTypeName, true );
                // With throwOnError true an unknown name already throws inside GetType. This test
                // rejects a found type that does not derive from DynamicReportForm, raising a
                // FuriousException that names it.
                if( type != null && ! typeof( DynamicReportForm ).IsAssignableFrom( type ) )
                {
                    throw new FuriousException( "'{0}' not is inherit DynamicReportForm", type.Name );
                }

                // The named type needs a public parameterless constructor. Text is not copied from
                // Caption on this path.
                form = ( DynamicReportForm )Activator.CreateInstance( type );
            }

            // 初始化窗体
            form.Initialization( functionalInfo, MdiMainForm );

            // 返回功能编辑窗体
            return form;
        }

        #endregion

        #region 功能配置信息实现
        
        /// <summary>
        /// 配置窗体信息
        /// </summary>
        public ActionInfo EditorAction
        {
            // Same double-checked locking as the other adapters: the cheap unlocked test first,
            // then a second test under the lock so only one action is ever stored.
            get
            {
                if( editorAction == null )
                {
                    // The lock is taken on this, so outside code locking the same adapter contends
                    // with it.
                    lock( this )
                    {
                        if( editorAction == null )
                        {
                            var helper = Global.Instance.ContainerAdapter.Resolve<IHelper>( );
                            // Three name variants go into an IgnoreCaseHashtable, and the IHelper
                            // from the container picks the caption through GetLocalName.
                            var dct = new System.Collections.Generic.Dictionary<string, object>
                                          {
                                              { "FChsName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChsName },
                                              { "FChtName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChtName },
                                              { "FEnName", Resources.BarcodeBuilderLoadAdapter_EditorActionFEnName },
                                          };
                            var newdct = new IgnoreCaseHashtable( dct );

                            // Unlike the sibling adapters, the icon here comes from
                            // Resources.Simg_Setting. "DynamicReportLoadEditor" is the key string
                            // for this adapter.
                            editorAction = new ActionInfo( "DynamicReportLoadEditor", helper.GetLocalName( newdct ), Resources.Simg_Setting, Shortcut.None );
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
                // The lambda ignores its arguments and takes the record from
                // EditorAction.Properties.
                return ( object sender, ActionEventArgs e ) =>
                {
                    // A value under "CurrentRecord" that is not an IgnoreCaseHashtable throws
                    // InvalidCastException out of the handler.
                    var currentRecord = ( IgnoreCaseHashtable )EditorAction.Properties[ "CurrentRecord" ];

                    // 初始化窗体
                    var frmBuilder = new ReportBuilderForm( currentRecord );
                    // Modal: control returns to the caller only once the report builder closes.
                    frmBuilder.ShowDialog( );
                };
            }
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
        public FuncationalGroupInfo GetExtendFunctionals( SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo ) { throw new NotSupportedException( ); }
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
        protected XtraMainForm MdiMainForm
        {
            get
            {
                // Re-read from Global.Instance on each access. A stored value of the wrong type
                // fails the cast.
                return ( XtraMainForm )Global.Instance[ "MainForm" ];
            }
        }
    }
}
