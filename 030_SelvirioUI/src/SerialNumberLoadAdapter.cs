/*
 * Creates the serial-number form for a functional entry and supplies a settings action that opens
 * a serial-number builder dialog. LoadFunctional reads a type name from the entry's properties and
 * instantiates either a plain DynamicSerialNumberForm or the named subclass. It then initializes
 * the form with the main form held in the global registry. EditorAction is built lazily and
 * cached, and EditorActionHandler depends on "CurrentRecord" having been placed in that action's
 * Properties first. Extension and data-exchange members answer false or throw
 * NotSupportedException.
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
    /// SerialNumberLoader实现了<seealso cref="ILoadAdapter"/>
    /// </summary>
    public class SerialNumberLoadAdapter : ILoadAdapter
    {
        /// <summary>
        /// Holds the settings action once EditorAction has built it; null before the first read.
        /// </summary>
        private ActionInfo editorAction;
        #region 功能窗体动态加载实现
        /// <summary>
        /// 动态加载<seealso cref="DynamicSerialNumberForm"/>
        /// </summary>
        /// <param name="functionalInfo"></param>
        /// <returns></returns>
        public IFunctional LoadFunctional( FunctionalInfo functionalInfo )
        {
            // Because ToString is called directly, a missing or null "FFullTypeName" entry throws.
            // An empty string means "use the default form".
            string fullTypeName = functionalInfo.Properties[ "FFullTypeName" ].ToString();
            DynamicSerialNumberForm form;
            // Default path: a new DynamicSerialNumberForm captioned with the entry's Caption.
            if( string.IsNullOrEmpty( fullTypeName ) )
            {
                form = new DynamicSerialNumberForm( ) { Text = functionalInfo.Caption };
            }
            else// 根据程序集类型名称,动态创建窗体对象
            {
                // 通过FullType查询数据
                Type type = Type.GetType( fullTypeName, true );
                // GetType throws for an unknown name because throwOnError is true. A found type
                // outside the DynamicSerialNumberForm hierarchy is rejected with a
                // FuriousException naming it.
                if( type != null && ! typeof( DynamicSerialNumberForm ).IsAssignableFrom( type ) )
                {
                    throw new FuriousException( "'{0}' not is inherit DynamicSerialNumberForm", type.Name );
                }

                // Requires a public parameterless constructor on the named type, and Caption is
                // not applied to Text here.
                form = ( DynamicSerialNumberForm )Activator.CreateInstance( type );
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
            // Double-checked lazy build: the unlocked null test avoids locking after the first
            // call, and the locked test keeps racing threads from building two actions.
            get
            {
                if( editorAction == null )
                {
                    // The monitor is the adapter itself, so it is shared with any external lock on
                    // this instance.
                    lock( this )
                    {
                        if( editorAction == null )
                        {
                            var helper = Global.Instance.ContainerAdapter.Resolve<IHelper>( );
                            // The three caption variants are wrapped in an IgnoreCaseHashtable,
                            // and the container's IHelper resolves one through GetLocalName.
                            var dct = new System.Collections.Generic.Dictionary<string, object>
                                          {
                                              { "FChsName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChsName },
                                              { "FChtName", Resources.BarcodeBuilderLoadAdapter_EditorActionFChtName },
                                              { "FEnName", Resources.BarcodeBuilderLoadAdapter_EditorActionFEnName },
                                          };
                            var newdct = new IgnoreCaseHashtable( dct );

                            // "SerialNumberLoadEditor" is this adapter's key string; the icon is
                            // SourceResources.Common_SettingSmartSource.
                            editorAction = new ActionInfo( "SerialNumberLoadEditor", helper.GetLocalName( newdct ), SourceResources.Common_SettingSmartSource, Shortcut.None );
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
                // The handler's parameters are unused; the record is taken from
                // EditorAction.Properties.
                return ( object sender, ActionEventArgs e ) =>
                {
                    // A "CurrentRecord" value of any type other than IgnoreCaseHashtable (or null)
                    // makes the cast throw inside the handler.
                    var currentRecord = ( IgnoreCaseHashtable )EditorAction.Properties[ "CurrentRecord" ];

                    // 初始化窗体
                    var frmBuilder = new SerialNumberBuilderForm( currentRecord );
                    // Blocks until the serial-number builder dialog is closed.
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
                // Fetched from Global.Instance under "MainForm" on each access. The cast throws if
                // something else is stored there.
                return ( XtraMainForm )Global.Instance[ "MainForm" ];
            }
        }
    }
}
