/*
 * Serves this assembly's embedded images and UI text as static typed properties. Each property
 * fetches one entry by a fixed key from a single ResourceManager, which is built the first time
 * any property is read. Every getter passes the class-wide culture field, so assigning Culture
 * once redirects all later lookups; while it stays null, each lookup follows the calling thread's
 * CurrentUICulture. Image getters fetch an object and cast it to Bitmap, and text getters return
 * the string as the manager finds it. Values are looked up again on each read, not stored here.
 */
namespace Selvirio.UI.Functionals.Properties
{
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
    internal class Resources
    {
        
        /// <summary>
        /// Null until ResourceManager is first read, then kept for the life of the application
        /// domain. Every property getter reaches resources through this one instance, so the
        /// resource sets it loads for each culture are shared by all of them.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default. ResourceManager treats a null culture as the current thread's
        /// CurrentUICulture, so until Culture is assigned, two threads with different UI cultures
        /// can get different text from the same property.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// An instance carries no state, because every member is static and is reached through the
        /// type name. The suppression covers analyzers that report this constructor as never
        /// called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            // Builds the manager on the first read only; every later read returns the cached one,
            // so the cost of creating it is paid once.
            get
            {
                // ReferenceEquals tests for null directly, with no operator overload involved; the
                // branch runs only while no manager has been stored yet.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the manifest name compiled from the .resx. Neutral
                    // entries are read from
                    // "Selvirio.UI.Functionals.Properties.Resources.resources" in this assembly,
                    // and other cultures from satellite assemblies. If the namespace or resource
                    // file is renamed without changing this string, the first lookup throws
                    // MissingManifestResourceException instead of returning null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selvirio.UI.Functionals.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                // Callers may use the returned manager directly, for example GetString with a key
                // that has no property here, and get the same cache and fallback rules.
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
            // Reading this never falls back to CurrentUICulture; it returns exactly what was
            // assigned, which is null unless some code has set it.
            get
            {
                return resourceCulture;
            }
            // A new value takes effect at the next getter call; text or images that were already
            // fetched are not refreshed. Assigning null again returns lookups to the thread's UI
            // culture, and CultureInfo.InvariantCulture forces the neutral entries in this
            // assembly.
            set
            {
                // Worked case: after Culture is set to en-US, reading DocumentBase_Save looks for
                // the key in the en-US satellite, then in en, then in the neutral resources. It
                // returns the first match found along that chain.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Accept
        {
            // Images go through the same culture fallback as text, so a satellite resource file
            // may replace this image for one culture while the others keep the neutral one.
            get
            {
                // GetObject returns null when the key is absent from every culture along the
                // fallback chain. Keys are matched case-sensitively, because IgnoreCase is left
                // false, so "accept" would not find this entry.
                object obj = ResourceManager.GetObject("Accept", resourceCulture);
                // A null result casts to a null Bitmap without error, so a missing entry reaches
                // the caller as null. An entry that holds some other type throws
                // InvalidCastException here.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找类似 包装条件 的本地化字符串。
        /// </summary>
        internal static string AdvancePackageBarcodeForm_PackageCondition
        {
            get
            {
                // GetString returns null when no culture along the chain has the key, and it
                // throws InvalidOperationException when the entry exists but is not a string.
                return ResourceManager.GetString("AdvancePackageBarcodeForm_PackageCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 箱数只能输入数字 的本地化字符串。
        /// </summary>
        internal static string AdvancePackageConditionForm_CdtCountEq
        {
            get
            {
                // The key is the literal passed here, not the property name. Renaming the property
                // keeps lookups working, but changing this literal needs a matching entry in every
                // .resx that should supply it.
                return ResourceManager.GetString("AdvancePackageConditionForm_CdtCountEq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 条码数量值只能输入数字 的本地化字符串。
        /// </summary>
        internal static string AdvancePackageConditionForm_CdtEq
        {
            get
            {
                // This key and AdvancePackageConditionForm_CdtLeEq show the same default text, but
                // they are separate entries. A culture's resource file can word them differently,
                // and editing one leaves the other unchanged.
                return ResourceManager.GetString("AdvancePackageConditionForm_CdtEq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 条码数量值只能输入数字 的本地化字符串。
        /// </summary>
        internal static string AdvancePackageConditionForm_CdtLeEq
        {
            get
            {
                // Reads its own entry even though the default wording equals CdtEq; merging the
                // two keys would change every place that reads either property.
                return ResourceManager.GetString("AdvancePackageConditionForm_CdtLeEq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保存高级包装条件成功 的本地化字符串。
        /// </summary>
        internal static string AdvancePackageConditionForm_SaveSuccess
        {
            get
            {
                // Like every text getter, this returns a new lookup result on each read; the class
                // keeps no copy that could go stale after Culture changes.
                return ResourceManager.GetString("AdvancePackageConditionForm_SaveSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Able
        {
            get
            {
                // Common_Able and Common_Disable are independent image entries, so swapping one
                // picture in the resource file does not touch the other.
                object obj = ResourceManager.GetObject("Common_Able", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Append
        {
            get
            {
                // Underscores and prefixes such as Common_ carry no meaning for ResourceManager;
                // the whole text is one flat key.
                object obj = ResourceManager.GetObject("Common_Append", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Close
        {
            get
            {
                // Common_Close is an image, while DocumentBase_Close is text; each getter uses the
                // call that fits its entry's type, since GetString on an image entry would throw.
                object obj = ResourceManager.GetObject("Common_Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Disable
        {
            get
            {
                // Lookup goes through the shared manager, so this read also warms the resource set
                // for the current culture that the other getters then reuse.
                object obj = ResourceManager.GetObject("Common_Disable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_DocAppend
        {
            get
            {
                // This image entry is separate from the DocumentBase_Append text entry, even
                // though the names suggest the same action.
                object obj = ResourceManager.GetObject("Common_DocAppend", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_DocDelete
        {
            get
            {
                // A null result here means the DocDelete entry is missing for every culture in the
                // chain, not that loading failed; a missing manifest throws instead.
                object obj = ResourceManager.GetObject("Common_DocDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_DocModify
        {
            get
            {
                // GetObject is documented as thread-safe, so this getter may be read from several
                // threads at once once the manager exists.
                object obj = ResourceManager.GetObject("Common_DocModify", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_First
        {
            get
            {
                // Common_First, Common_Previous, Common_Next and Common_Last are four separate
                // image keys; the summaries for the DocumentBase text entries of the same names
                // describe record movement.
                object obj = ResourceManager.GetObject("Common_First", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Functional
        {
            get
            {
                // Common_Functional, Common_FunctionalNode and Common_FunctionalTree differ only
                // by suffix; the match is exact, so a typo in one key yields null rather than a
                // neighbouring image.
                object obj = ResourceManager.GetObject("Common_Functional", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_FunctionalNode
        {
            get
            {
                object obj = ResourceManager.GetObject("Common_FunctionalNode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_FunctionalTree
        {
            get
            {
                // Each read repeats the dictionary lookup and cast; a caller that needs the image
                // many times can keep the result in a local.
                object obj = ResourceManager.GetObject("Common_FunctionalTree", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Last
        {
            get
            {
                // Follows the same pattern as the other images: null on a missing key and
                // InvalidCastException on an entry of the wrong type.
                object obj = ResourceManager.GetObject("Common_Last", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Left
        {
            get
            {
                // Common_Left and Common_Right are separate entries, so mirroring one image does
                // not change the other.
                object obj = ResourceManager.GetObject("Common_Left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Next
        {
            get
            {
                object obj = ResourceManager.GetObject("Common_Next", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Plugin
        {
            get
            {
                // The Plugin image can be localized like any other image, by adding the same key
                // to a culture-specific resource file.
                object obj = ResourceManager.GetObject("Common_Plugin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Previous
        {
            get
            {
                object obj = ResourceManager.GetObject("Common_Previous", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Remove
        {
            get
            {
                // Common_Remove is a separate entry from LogicalManagerForm_RemoveChild and from
                // the DocumentBase_Delete text.
                object obj = ResourceManager.GetObject("Common_Remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Right
        {
            get
            {
                object obj = ResourceManager.GetObject("Common_Right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Save
        {
            get
            {
                // Common_Save is the image and DocumentBase_Save the text; both are resolved with
                // the same culture, so a UI pairing them stays consistent.
                object obj = ResourceManager.GetObject("Common_Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Common_Undo
        {
            get
            {
                // Common_Undo and Simg_Undo are distinct keys; replacing one image leaves the
                // other as it is.
                object obj = ResourceManager.GetObject("Common_Undo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找类似 添加行 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Append
        {
            get
            {
                // Text entries may be supplied per culture; with no satellite for the current
                // culture, the neutral wording shown in the summary is returned.
                return ResourceManager.GetString("DocumentBase_Append", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap DocumentBase_Card
        {
            get
            {
                // DocumentBase_Card and DocumentBase_Grid are images, whereas
                // DocumentBase_ViewCard and DocumentBase_ViewGrid are their text entries.
                object obj = ResourceManager.GetObject("DocumentBase_Card", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找类似 关闭页面 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Close
        {
            get
            {
                // Returns the neutral text when neither the set culture nor any of its parents
                // supplies this key.
                return ResourceManager.GetString("DocumentBase_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除行 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Delete
        {
            get
            {
                // This text entry is separate from the Common_DocDelete image; the two are matched
                // only by whoever reads them.
                return ResourceManager.GetString("DocumentBase_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 禁用 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Disable
        {
            get
            {
                // The default text matches RoleManagerForm_Disable and
                // RoleManagerForm_StateDisable, but the three are separate keys that a translation
                // may word differently.
                return ResourceManager.GetString("DocumentBase_Disable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已禁用不能修改 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Disable1
        {
            get
            {
                // The trailing 1 makes this a distinct key from DocumentBase_Disable, with its own
                // text; the two are not variants resolved by the manager.
                return ResourceManager.GetString("DocumentBase_Disable1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 前往第一条记录 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_First
        {
            get
            {
                // DocumentBase_First, Previous, Next and Last are four separate text entries;
                // changing the wording of one does not shift the others.
                return ResourceManager.GetString("DocumentBase_First", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap DocumentBase_Grid
        {
            get
            {
                // A null image reaches the caller if the key is absent; nothing here supplies a
                // default picture.
                object obj = ResourceManager.GetObject("DocumentBase_Grid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找类似 前往最后一条记录 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Last
        {
            get
            {
                return ResourceManager.GetString("DocumentBase_Last", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 修改 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Modify
        {
            get
            {
                // The text is read fresh on each call, so a caller that caches it must fetch it
                // again after changing Culture.
                return ResourceManager.GetString("DocumentBase_Modify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 前往下一条记录 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Next
        {
            get
            {
                return ResourceManager.GetString("DocumentBase_Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 前往上一条记录 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Previous
        {
            get
            {
                // The lookup is exact and case-sensitive, so "DocumentBase_previous" would not
                // find this entry.
                return ResourceManager.GetString("DocumentBase_Previous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保存 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Save
        {
            get
            {
                // A culture's satellite file needs only the entries it changes; every other key
                // falls back to the neutral resources.
                return ResourceManager.GetString("DocumentBase_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消编辑 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_Undo
        {
            get
            {
                // DocumentBase_Undo and DocumentBase_UndoMessage are separate entries, so the
                // short label and the confirmation text can be translated independently.
                return ResourceManager.GetString("DocumentBase_Undo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 是否取消编辑 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_UndoMessage
        {
            get
            {
                // Throws InvalidOperationException if this key is ever stored as a non-string
                // entry, since GetString accepts only string values.
                return ResourceManager.GetString("DocumentBase_UndoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 卡片视图 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_ViewCard
        {
            get
            {
                // ViewCard and ViewGrid are independent entries; a culture may translate one and
                // fall back to neutral text for the other.
                return ResourceManager.GetString("DocumentBase_ViewCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 表格视图 的本地化字符串。
        /// </summary>
        internal static string DocumentBase_ViewGrid
        {
            get
            {
                return ResourceManager.GetString("DocumentBase_ViewGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap FunctionalTree_AddFunctional
        {
            get
            {
                // FunctionalTree_AddFunctional and FunctionalTree_AddGroup are separate images,
                // resolved independently.
                object obj = ResourceManager.GetObject("FunctionalTree_AddFunctional", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap FunctionalTree_AddGroup
        {
            get
            {
                object obj = ResourceManager.GetObject("FunctionalTree_AddGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找类似 图像文件|*.bmp;*.png;*.gif;*.jpg;*.jpeg|Bitmap (*.bmp)|*.bmp|Gif (*.gif)|*.gif|Png (*.png)|*.png|Jpeg (*.jpg)|*.jpg 的本地化字符串。
        /// </summary>
        internal static string ImageSourceForm_AllImageFormat
        {
            get
            {
                // The summary text has the description|pattern pair layout, five pairs with the
                // first listing all extensions joined by semicolons. A translation that changes
                // the number of pipes would break that pairing.
                return ResourceManager.GetString("ImageSourceForm_AllImageFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap LogicalManagerForm_AddChild
        {
            get
            {
                // LogicalManagerForm_AddChild and LogicalManagerForm_RemoveChild are independent
                // image entries.
                object obj = ResourceManager.GetObject("LogicalManagerForm_AddChild", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap LogicalManagerForm_RemoveChild
        {
            get
            {
                object obj = ResourceManager.GetObject("LogicalManagerForm_RemoveChild", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找类似 包装详单 的本地化字符串。
        /// </summary>
        internal static string PackageViewForm_PackageDetail
        {
            get
            {
                // PackageViewForm_PackageDetail and PackageViewForm_ReturnPackage are separate
                // text keys sharing only a prefix.
                return ResourceManager.GetString("PackageViewForm_PackageDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 包装退回 的本地化字符串。
        /// </summary>
        internal static string PackageViewForm_ReturnPackage
        {
            get
            {
                return ResourceManager.GetString("PackageViewForm_ReturnPackage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap QRCode
        {
            get
            {
                // The QRCode key is a plain image entry like the others, with null on a missing
                // key and a cast error on a non-image entry.
                object obj = ResourceManager.GetObject("QRCode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找类似 禁用 的本地化字符串。
        /// </summary>
        internal static string RoleManagerForm_Disable
        {
            get
            {
                // Distinct from RoleManagerForm_StateDisable even though both default texts match;
                // choose the key by its role, not by its wording.
                return ResourceManager.GetString("RoleManagerForm_Disable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 启用 的本地化字符串。
        /// </summary>
        internal static string RoleManagerForm_StateAble
        {
            get
            {
                // RoleManagerForm_StateAble and RoleManagerForm_StateDisable are two independent
                // entries, so each state label can be reworded alone.
                return ResourceManager.GetString("RoleManagerForm_StateAble", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 禁用 的本地化字符串。
        /// </summary>
        internal static string RoleManagerForm_StateDisable
        {
            get
            {
                return ResourceManager.GetString("RoleManagerForm_StateDisable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_About
        {
            get
            {
                // The Simg_ images continue from here to Simg_Variable; each is a separate key
                // fetched on demand, not preloaded.
                object obj = ResourceManager.GetObject("Simg_About", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Acct
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Acct", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_AddModel
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_AddModel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_AddPara
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_AddPara", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Card
        {
            get
            {
                // Simg_Card and DocumentBase_Card are different entries, so either can be replaced
                // without affecting the other.
                object obj = ResourceManager.GetObject("Simg_Card", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_ChangePassword
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_ChangePassword", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_ChangeUser
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_ChangeUser", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Column
        {
            get
            {
                // Simg_Column and its _Add, _Clean and _Delete variants are four separate keys;
                // the suffix does not make the manager derive one from another.
                object obj = ResourceManager.GetObject("Simg_Column", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Column_Add
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Column_Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Column_Clean
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Column_Clean", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Column_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Column_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Constant
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Constant", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_DelModel
        {
            get
            {
                // Simg_DelModel pairs in name with Simg_AddModel, but the manager links them in no
                // way.
                object obj = ResourceManager.GetObject("Simg_DelModel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_DelPara
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_DelPara", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Down
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_EditPara
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_EditPara", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Error
        {
            get
            {
                // A missing Simg_Error entry yields null rather than an exception, so callers get
                // no picture rather than a failure.
                object obj = ResourceManager.GetObject("Simg_Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Favorites
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Favorites", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Field
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Field", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_FilterColumn
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_FilterColumn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Folder
        {
            get
            {
                // Simg_Folder and the Simg_Folder_Add, _Delete, _Edit and _Link entries are
                // resolved one key at a time.
                object obj = ResourceManager.GetObject("Simg_Folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Folder_Add
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Folder_Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Folder_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Folder_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Folder_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Folder_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Folder_Link
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Folder_Link", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Grid
        {
            get
            {
                // Simg_Grid is distinct from DocumentBase_Grid; both exist as separate image
                // entries.
                object obj = ResourceManager.GetObject("Simg_Grid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Group
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Group", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Lock
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Login
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Login", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_LookUp
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_LookUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Nav
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Nav", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Page
        {
            get
            {
                // Simg_Page and Simg_Page_Save are separate entries despite the shared prefix.
                object obj = ResourceManager.GetObject("Simg_Page", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Page_Save
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Page_Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Printer
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Printer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Quit
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Quit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Rename
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Rename", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Report
        {
            get
            {
                // Simg_Report and its six suffixed variants each map to their own entry; changing
                // one picture leaves the rest as they are.
                object obj = ResourceManager.GetObject("Simg_Report", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Report_Add
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Report_Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Report_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Report_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Report_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Report_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Report_Preview
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Report_Preview", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Report_Properties
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Report_Properties", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Report_Search
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Report_Search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Search
        {
            get
            {
                // Simg_Search and Simg_Report_Search are independent image keys.
                object obj = ResourceManager.GetObject("Simg_Search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Select_Cancel
        {
            get
            {
                // Simg_Select_Cancel and Simg_Select_OK are separate entries, resolved under the
                // same culture rules as every other image here.
                object obj = ResourceManager.GetObject("Simg_Select_Cancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Select_OK
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Select_OK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Sequence
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Sequence", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Table
        {
            get
            {
                // Simg_Table and its _Add, _Delete, _Link and _Setting variants are five separate
                // keys.
                object obj = ResourceManager.GetObject("Simg_Table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Table_Add
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Table_Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Table_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Table_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Table_Link
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Table_Link", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Table_Setting
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Table_Setting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Undo
        {
            get
            {
                // This is a distinct key from Common_Undo, so a caller must pick the one whose
                // picture it wants.
                object obj = ResourceManager.GetObject("Simg_Undo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Up
        {
            get
            {
                object obj = ResourceManager.GetObject("Simg_Up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Simg_Variable
        {
            get
            {
                // The last image getter; like all of them, it casts the fetched object to Bitmap
                // and returns null for a missing key.
                object obj = ResourceManager.GetObject("Simg_Variable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找类似 确定要删除所选用户吗？ 的本地化字符串。
        /// </summary>
        internal static string UserManager_ComfirmDeleteUser
        {
            get
            {
                // The key is spelled ComfirmDeleteUser, and lookups must use it exactly as
                // written, since a corrected spelling would find nothing and return null.
                return ResourceManager.GetString("UserManager_ComfirmDeleteUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，可选用户为空，请创建用户！ 的本地化字符串。
        /// </summary>
        internal static string UserManager_NoSelectedUserToAdd
        {
            get
            {
                // UserManager_NoSelectedUserToAdd and UserManager_NoUserToAdd are separate
                // messages with different default texts.
                return ResourceManager.GetString("UserManager_NoSelectedUserToAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，用户列表为空，请创建用户！ 的本地化字符串。
        /// </summary>
        internal static string UserManager_NoUserToAdd
        {
            get
            {
                return ResourceManager.GetString("UserManager_NoUserToAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，未指定要删除的用户，请选择您要删除的用户！ 的本地化字符串。
        /// </summary>
        internal static string UserManager_NoUserToDelete
        {
            get
            {
                // Returns null if no culture along the chain defines this key, so a caller showing
                // it would show no text.
                return ResourceManager.GetString("UserManager_NoUserToDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，用户可选角色列表为空，请选择可用角色列表！ 的本地化字符串。
        /// </summary>
        internal static string UserManager_RoleSettingFrame_NoRoleToAdd
        {
            get
            {
                // The RoleSettingFrame messages share the UserManager_ prefix only as part of
                // their literal keys; the manager reads it as one flat string.
                return ResourceManager.GetString("UserManager_RoleSettingFrame_NoRoleToAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，用户选择角色为空，请选择未选角色列表！ 的本地化字符串。
        /// </summary>
        internal static string UserManager_RoleSettingFrame_NoSetRoleToRemove
        {
            get
            {
                // NoSetRoleToRemove and SetRoleNotSelected are separate entries, and each can be
                // translated alone.
                return ResourceManager.GetString("UserManager_RoleSettingFrame_NoSetRoleToRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，未指定角色，请选择可用的角色！ 的本地化字符串。
        /// </summary>
        internal static string UserManager_RoleSettingFrame_RoleNotSelected
        {
            get
            {
                return ResourceManager.GetString("UserManager_RoleSettingFrame_RoleNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，未指定角色，请选择未选角色列表中的选择角色！ 的本地化字符串。
        /// </summary>
        internal static string UserManager_RoleSettingFrame_SetRoleNotSelected
        {
            get
            {
                // The last getter here follows the same lookup as the rest: the shared manager,
                // the class-wide culture, and null when the key is absent.
                return ResourceManager.GetString("UserManager_RoleSettingFrame_SetRoleNotSelected", resourceCulture);
            }
        }
    }
}
