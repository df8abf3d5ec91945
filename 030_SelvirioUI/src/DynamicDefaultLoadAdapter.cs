/*
 * Creates the document form for a functional entry and supplies a settings action that opens a
 * builder dialog for that entry. LoadFunctional reads a type name from the entry's properties and
 * creates either a plain DynamicDocumentForm or the named subclass. It then initializes the form
 * against the main form taken from the global registry. EditorAction is built once and cached, and
 * EditorActionHandler reads "CurrentRecord" from that same action's Properties, so the caller must
 * store the record there before the action fires. Extension and data-exchange members report false
 * or throw NotSupportedException.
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
    /// DynamicDefaultLoader实现了<seealso cref="ILoadAdapter"/>
    /// </summary>
    public class DynamicDefaultLoadAdapter : ILoadAdapter
    {
        /// <summary>
        /// Cached settings action, built on first read of EditorAction and reused for the adapter's
        /// lifetime.
        /// </summary>
        private ActionInfo editorAction;
        #region 功能窗体动态加载实现
            /// <summary>
            /// 动态加载<seealso cref="DynamicDocumentForm"/>
            /// </summary>
            /// <param name="functionalInfo"></param>
            /// <returns></returns>
        public IFunctional LoadFunctional( FunctionalInfo functionalInfo )
        {
            // ToString is called directly, so the "FFullTypeName" entry must be present and
            // non-null. An empty string selects the default form.
            string fullTypeName = functionalInfo.Properties[ "FFullTypeName" ].ToString();
            DynamicDocumentForm form;
            // Empty type name: a plain DynamicDocumentForm whose Text is taken from the entry's
            // Caption.
            if( string.IsNullOrEmpty( fullTypeName ) )
            {
                form = new DynamicDocumentForm( ) { Text = functionalInfo.Caption };
            }
            else// 根据程序集类型名称,动态创建窗体对象
            {
                // 通过FullType查询数据
                Type type = Type.GetType( fullTypeName, true );
                // GetType is called with throwOnError true, so an unresolvable name raises there.
                // A resolved type that is not DynamicDocumentForm or a subclass of it is rejected
                // here, before any instance is built.
                if( type != null && ! typeof( DynamicDocumentForm ).IsAssignableFrom( type ) )
                {
                    throw new FuriousException( "'{0}' not is inherit DynamicDocumentForm", type.Name );
                }

                // Activator needs a public parameterless constructor on the named type. Unlike the
                // default branch, Text is not set from Caption here.
                form = ( DynamicDocumentForm )Activator.CreateInstance( type );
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
            // Double-checked locking: the outer null test skips the lock once the action exists,
            // and the inner test stops two threads that both saw null from each building one.
            get
            {
                if( editorAction == null )
                {
                    // Locking on this shares the monitor with any other code that locks this
                    // adapter instance.
                    lock( this )
                    {
                        if( editorAction == null )
                        {
                            var helper = Global.Instance.ContainerAdapter.Resolve<IHelper>( );
                            // The three name variants are wrapped in an IgnoreCaseHashtable and
                            // handed to the resolved IHelper's GetLocalName, and the result
                            // becomes the action's caption.
                            var dct = new System.Collections.Generic.Dictionary<string, object>
                                          {
                                              { "FChsName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChsName },
                                              { "FChtName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChtName },
                                              { "FEnName", Resources.BarcodeBuilderLoadAdapter_EditorActionFEnName },
                                          };
                            var newdct = new IgnoreCaseHashtable( dct );

                            // "DynamicDefaultLoadEditor" is this adapter's own key string; each
                            // sibling adapter passes a different one.
                            editorAction = new ActionInfo( "DynamicDefaultLoadEditor", helper.GetLocalName( newdct ), SourceResources.Common_SettingSmartSource, Shortcut.None );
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
                // sender and e are ignored; the record to edit comes only from
                // EditorAction.Properties.
                return ( object sender, ActionEventArgs e ) =>
                {
                    // The stored value is cast directly, so it must be an IgnoreCaseHashtable (or
                    // null) when the action is raised, or an InvalidCastException escapes the
                    // handler.
                    var currentRecord = ( IgnoreCaseHashtable )EditorAction.Properties[ "CurrentRecord" ];

                    // 初始化窗体
                    var frmBuilder = new DynamicBuilderForm( currentRecord );
                    // ShowDialog is modal, so the handler returns only after the builder dialog
                    // closes.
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
        /// <summary>
        /// Looked up under "MainForm" on every read rather than cached. A stored object of another
        /// type fails the cast with InvalidCastException.
        /// </summary>
        protected XtraMainForm MdiMainForm
        {
            get
            {
                return ( XtraMainForm )Global.Instance[ "MainForm" ];
            }
        }
    }
}
