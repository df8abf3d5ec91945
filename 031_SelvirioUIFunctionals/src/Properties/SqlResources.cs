namespace Selvirio.UI.Functionals.Properties
{
    using System;
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    class SqlResources
    {
        /// <summary>
        /// This is a separate manager from the one in Resources because it reads its own manifest,
        /// Selvirio.UI.Functionals.Properties.SqlResources. The two share no cache and no culture
        /// setting.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SqlResources()
        {
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the embedded manifest name exactly. A mismatch
                    // surfaces as MissingManifestResourceException on the first GetString call,
                    // not here.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selvirio.UI.Functionals.Properties.SqlResources", typeof(SqlResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找类似 -- =====================================================
        ///-- @Date        : 2014-8-8
        ///-- @Module      : 版本内容更新说明
        ///-- @Modifier    : 
        ///-- @Description : 切勿修改
        ///-- =====================================================
        ///update System_DBVersion set DBVersion = &apos;1.05&apos;, UpdateTime = GetDate()
        ///GO
        ///select * from System_DBVersion
        ///GO    的本地化字符串。
        /// </summary>
        internal static string Metadata_SqlVersion {
            get {
                // The UPDATE in this text has no WHERE clause, so running it sets DBVersion and
                // UpdateTime on every row of System_DBVersion. The text also contains GO lines.
                // sqlcmd and Management Studio treat GO as a batch separator, but it is not a
                // T-SQL statement the server accepts.
                return ResourceManager.GetString("Metadata_SqlVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 -- =====================================================
        ///-- @Date        : 2014-8-8
        ///-- @Module      : 功能权限查询
        ///-- @Modifier    : 
        ///-- ===================================================== 
        ///  SELECT FunctionalID ,CreateID ,ParentID ,TreeCode ,
        ///            fnc.PermissionSchemaID ,OpCode ,OpType ,fnc.ExtProperties ,
        ///            SortKey ,Hint ,TypeTreeIcon ,TypeGridIcon ,Type ,UIForm ,
        ///            Source ,ModelID ,ModelName ,Parameter ,Description ,IsAbled ,
        ///            pms.PermissionSchemaCode ,pms.PermissionSchemaName ,
        ///            pms.ExtProperties AS SchemaProperties
        ///    FROM     System_Functional fnc WITH ( NOLOCK )
        ///            LEFT JOIN System_PermissionSchema pms WITH ( NOLOCK ) ON [rest of string was truncated]&quot;; 的本地化字符串。
        /// </summary>
        internal static string SelectFunctiona_Sql {
            get {
                // The key keeps the spelling SelectFunctiona_Sql, and lookup is exact and
                // case-sensitive. The query reads with NOLOCK, so results can include uncommitted
                // rows.
                return ResourceManager.GetString("SelectFunctiona_Sql", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 -- =====================================================
        ///-- @Date        : 2014-8-8
        ///-- @Module      : 功能权限节点查询
        ///-- @Modifier    : 
        ///-- ===================================================== 
        ///SELECT  FunctionalNodeID ,
        ///        FunctionalID ,
        ///        NodeCode ,
        ///        NodeName ,
        ///        UIComponent ,
        ///        ExtProperties ,
        ///        PermissionSchemaID ,
        ///        IsAbled ,
        ///        Description
        ///FROM    System_FunctionalNode WITH(NOLOCK)
        ///WHERE   (FunctionalID = @FunctionalID);
        ///GO
        /// 的本地化字符串。
        /// </summary>
        internal static string SelectFunctionalNode_Sql {
            get {
                // The text expects a @FunctionalID parameter bound by the caller. It also ends
                // with a GO line.
                return ResourceManager.GetString("SelectFunctionalNode_Sql", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 -- =====================================================
        ///-- @Date        : 2014-8-8
        ///-- @Module      : 权限架构
        ///-- @Modifier    : 
        ///-- =====================================================
        ///SELECT  PermissionSchemaID  ,
        ///        PermissionSchemaCode ,
        ///        PermissionSchemaName ,
        ///        ExtProperties  ,
        ///        IsAbled ,
        ///        Description FROM System_PermissionSchema; 的本地化字符串。
        /// </summary>
        internal static string SelectPermissionSchema_Sql {
            get {
                // There is no WHERE clause, so every permission schema is returned. IsAbled is
                // only a returned column, not a filter.
                return ResourceManager.GetString("SelectPermissionSchema_Sql", resourceCulture);
            }
        }
    }
}
