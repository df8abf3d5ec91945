/*
 * Builds a DevExpress data-layout form from a data source's columns, and saves and restores that
 * layout. It can also store which editor type and read-only flag each bound field uses. All state
 * lives in a LayoutInfo held by LayoutSetting. BuildDataLayout reloads the editor map from
 * EditTypeString, clears the control and adds one editor per column of BindingTable. It then
 * rebinds to the SmartSource and restores the saved layout. SaveDataLayout reads the editors back
 * from the control, then writes the layout (stream or XML) and the editor map into the same
 * LayoutInfo. LayoutControl, SmartSource and LayoutGroup must be set before either call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Furious.Common;
using Furious.Data;

namespace Selvirio.UI
{
    /// <summary>
    /// 代码配置控件信息工具类
    /// </summary>
    public class DataLayoutBuilder
    {

        #region Private Member

        /// <summary>
        /// Cached table, built from SmartSource.Columns when no better source exists; the setter
        /// replaces it directly.
        /// </summary>
        private DataTable bindingTable;
        /// <summary>
        /// Editor settings keyed by field name without regard to case; this instance is never
        /// replaced, only cleared and refilled through the EditType setter.
        /// </summary>
        private readonly IgnoreCaseDictionary<BaseEditInfo> editType = new IgnoreCaseDictionary<BaseEditInfo>();
        private LayoutInfo layoutSetting;

        #endregion

        #region Public Properties

        /// <summary>
        /// 绑定表
        /// </summary>        
        public DataTable BindingTable
        {
            get
            {
                // Sources are tried in order: a DataTable already set as the control's DataSource,
                // then SmartSource.CurrentTable, then the cached table. A missing SmartSource
                // yields null unless the first case applies.
                if (LayoutSetting.LayoutControl.DataSource is DataTable)
                {
                    // 直接使用 绑定表
                    return (DataTable)LayoutSetting.LayoutControl.DataSource;
                }
                else if (LayoutSetting.SmartSource == null)
                {
                    return null;
                }
                else if (LayoutSetting.SmartSource.CurrentTable != null)
                {
                    // 优先使用当前数据表
                    return LayoutSetting.SmartSource.CurrentTable;
                }
                else if (bindingTable == null || bindingTable.Columns.Count <= 0)
                {
                    // 动态构建
                    bindingTable = BuidlerBindingTable();
                }

                return bindingTable;
            }
            set { bindingTable = value; }
        }

        /// <summary>
        /// 布局配置信息
        /// </summary>
        public LayoutInfo LayoutSetting
        {
            get
            {
                // Created on first read, so callers never get null, but a fresh LayoutInfo has no
                // control, source or group.
                if (layoutSetting == null)
                {
                    layoutSetting = new LayoutInfo();
                }

                return layoutSetting;
            }
            set { layoutSetting = value; }
        }

        /// <summary>
        /// 系统基础编辑框
        /// </summary>
        public static Dictionary<int, Type> BaseEdits
        {
            get
            {
                // Filled once on first read and shared by all instances. The numbers 1 to 5 are
                // the codes stored in EditTypeString, and code 1 (TextEdit) is the fallback in
                // both conversions.
                if (baseEdits.Count <= 0)
                {
                    baseEdits.Clear();
                    baseEdits.Add(1, typeof(TextEdit));
                    baseEdits.Add(2, typeof(CheckEdit));
                    baseEdits.Add(3, typeof(SpinEdit));
                    baseEdits.Add(4, typeof(TimeEdit));
                    baseEdits.Add(5, typeof(DateEdit));
                }

                return baseEdits;
            }
        }

        private readonly static Dictionary<int, Type> baseEdits=new Dictionary<int,Type>();
 

        /// <summary>
        /// 编辑框使用类型集合
        /// Key:字段名称为BindingMember
        /// Value:编辑框Type
        /// </summary>
        private IgnoreCaseDictionary<BaseEditInfo> EditType
        {
            get
            {
                // Loaded lazily only while the cache is empty and the stored string is not blank.
                // Once filled, later changes to EditTypeString are picked up only by
                // BuildDataLayout, which reassigns the map.
                if (LayoutSetting.EditTypeString != null && editType.Count <= 0 && LayoutSetting.EditTypeString.Trim().Length > 0)
                {
                    EditType = GetEditType(LayoutSetting.EditTypeString);
                }
                return editType;
            }
            set
            {
                // Entries are copied into the existing dictionary, so a null or empty value just
                // leaves the map empty.
                editType.Clear();

                if (value == null || value.Count <= 0)
                {
                    return;
                }

                foreach (string key in value.Keys)
                {
                    editType.Add(key,value[key]);
                }
            }
        }



        /// <summary>
        /// 基础编辑信息
        /// </summary>
        public class BaseEditInfo
        {
            /// <summary>
            /// 编辑控件类型
            /// </summary>
            public Type EditType { get; set; }

            /// <summary>
            /// 编辑控件是否只读
            /// </summary>
            public bool ReadOnly { get; set; }

            public BaseEditInfo()
            { 
            }

            /// <summary>
            /// Bundles the editor type to create and the ReadOnly flag to apply when a field's
            /// editor is built.
            /// </summary>
            public BaseEditInfo(Type editType, bool readOnly)
            {
                EditType = editType;
                ReadOnly = readOnly;
            }
        }



        #endregion


        #region Public Methods

        /// <summary>
        /// 转化成布局配置信息
        /// </summary>
        /// <returns></returns>
        public LayoutInfo SaveDataLayout()
        {
            if (LayoutSetting.LayoutControl == null)
            {
                throw new Exception("LayoutControl Is Null , SaveDataLayout Fail!");
            }

            if (LayoutSetting.SmartSource == null)
            {
                throw new Exception("SmartSource Is Null , SaveDataLayout Fail!");
            }

            if (LayoutSetting.LayoutGroup == null)
            {
                throw new Exception("LayoutGroup Is Null , SaveDataLayout Fail!");
            }



            //获取编辑框类集合
            List<BaseEdit> bases = GetBaseEdits();
            // Only editors with at least one binding are recorded, keyed by the member of their
            // first binding. An existing entry is updated in place, so fields missing from the
            // control keep their stored settings.
            if (bases != null&&bases.Count>0)
            {
                string bindingMember;
                foreach (BaseEdit edit in bases)
                {
                    if(edit!=null&&edit.DataBindings.Count>0)
                    {
                    bindingMember = edit.DataBindings[0].BindingMemberInfo.BindingMember;                    
                        if (EditType.ContainsKey(bindingMember))
                        {
                            EditType[bindingMember].EditType = edit.GetType();
                            EditType[bindingMember].ReadOnly=edit.Properties.ReadOnly;
                        }
                        else
                        {
                                EditType.Add(bindingMember, new BaseEditInfo(edit.GetType(),edit.Properties.ReadOnly));
                        }
                     }
                }
            }

            // Only one of LayoutStream and LayoutXml is refreshed; the other keeps whatever value
            // it had.
            if (!LayoutSetting.IsXml)
            {
                //保存为二进制
                LayoutSetting.LayoutStream = GetLayoutStream(LayoutSetting.LayoutControl);
            }
            else
            {
                //保存为XML
                LayoutSetting.LayoutXml = GetLayoutXml(LayoutSetting.LayoutControl);
            }

            // Runs after the editor loop, so the string reflects types and read-only flags as they
            // are now on the control.
            LayoutSetting.EditTypeString = GetEditTypeString(EditType);

            return LayoutSetting;
        }

        /// <summary>
        /// 动态生成布局
        /// </summary>
        public void BuildDataLayout()
        {
            if (LayoutSetting.LayoutControl == null)
            {
                throw new Exception("LayoutControl Is Null , BuildDataLayout Fail!");
            }

            if (LayoutSetting.SmartSource == null)
            {
                throw new Exception("SmartSource Is Null , BuildDataLayout Fail!");
            }

            if (LayoutSetting.LayoutGroup == null)
            {
                throw new Exception("LayoutGroup Is Null , BuildDataLayout Fail!");
            }

            //每次程序启动或者更新布局时候 该值为空null
            EditType = GetEditType(LayoutSetting.EditTypeString);

            //清理
            ClearLayout();

            //保存第一次默认的结构信息，
            if (LayoutSetting.SmartSource.Columns.Count >= 0)
            {
                ////****DataContext设置为LayoutControl.DataSource=BindingTable并不能做到一体工作化，编辑框不能显示绑定数据。
                ///只能先设置为BindingTable以插入绑定列信息，回过头来再重新设置为SmartSource绑定数据。
                LayoutSetting.LayoutControl.DataSource = BindingTable;

                //布局项顺序
                int tabIndex = 100;

                LayoutControlItem item;
                BaseEdit baseEdit;

                //所有编辑框生成 基于BindingTable中的列
                foreach (DataColumn column in BindingTable.Columns)
                {
                    //生成编辑框
                    item = BuildLayoutBaseEdit(column, tabIndex++);
                    // An item is added only if it is not already registered under the same
                    // "lyItem_{table}_{column}" name, so a repeated column name adds nothing.
                    baseEdit = item.Control as BaseEdit;
                    //重复避免
                    if (baseEdit != null && LayoutSetting.LayoutControl.Items.FindByName(item.Name) == null)
                    {
                        //添加到布局项
                        LayoutSetting.LayoutGroup.Add(item);
                        //添加到控件列表
                        LayoutSetting.LayoutControl.Controls.Add(baseEdit);
                    }
                }
            }

            //重新绑定数据
            LayoutSetting.LayoutControl.DataSource = LayoutSetting.SmartSource;

            //配置信息应用
            bool isRestored = false;
            // Binary restore is used when IsXml is false and a non-empty stream exists; the stream
            // is rewound first because saving leaves its position at the end.
            if (!LayoutSetting.IsXml)
            {
                //二进制应用
                if (LayoutSetting.LayoutStream != null && LayoutSetting.LayoutStream.Length > 0)
                {
                    LayoutSetting.LayoutStream.Position = 0;
                    LayoutSetting.LayoutControl.RestoreLayoutFromStream(LayoutSetting.LayoutStream);
                    isRestored = true;
                }
            }

            // XML restore runs when IsXml is set, and also as a fallback when no binary layout was
            // restored, provided stored XML is not blank.
            if (LayoutSetting.IsXml || isRestored == false)
            {
                //XML 应用,优先后添加的控件布局优先
                if (LayoutSetting.LayoutXml != null && LayoutSetting.LayoutXml.Trim().Length > 0)
                {
                    //XML 还原必须基于控件名称,因此生成临时文件处理
                    string xmlFilePath = SaveLayoutXml(LayoutSetting.LayoutXml);
                    //还原布局
                    LayoutSetting.LayoutControl.RestoreLayoutFromXml(xmlFilePath);
                    //删除临时文件
                    FileInfo info = new FileInfo(xmlFilePath);
                    if (info.Exists)
                    {
                        try
                        {
                            info.Delete();
                        }
                        catch
                        {

                        }

                    }
                }

            }

            LayoutSetting.LayoutControl.ResumeLayout();
        }

        /// <summary>
        /// 构造布局项目
        /// </summary>
        /// <param name="dataColumn"></param>
        /// <param name="tabIndex"></param>
        /// <returns></returns>
        public LayoutControlItem BuildLayoutBaseEdit(DataColumn dataColumn, int tabIndex)
        {
            // Builds one layout item with its editor for a column; the caller adds both to the
            // group and the control.
            if (dataColumn == null)
            {
                throw new Exception("dataColumn Is Null , BuildLayoutBaseEdit Fail!");
            }

            if (BindingTable == null)
            {
                throw new Exception("BindingTable Is Null , BuildLayoutBaseEdit Fail!");
            }


            LayoutControlItem item = new LayoutControlItem();
            BaseEdit baseEdit = null;

            // No entry for the column means a TextEdit that is read-only by default. A configured
            // type that does not derive from BaseEdit also falls back to TextEdit.
            Type baseEditType = EditType.ContainsKey(dataColumn.ColumnName) ? EditType[dataColumn.ColumnName].EditType : null;
            bool editReadoly = EditType.ContainsKey(dataColumn.ColumnName) ? EditType[dataColumn.ColumnName].ReadOnly : true;
            if (baseEditType != null && baseEditType.IsSubclassOf(typeof(BaseEdit)))
            {
                //使用配置的编辑框
                baseEdit = (BaseEdit)Activator.CreateInstance(baseEditType);
            }

            //使用默认的编辑框
            if (baseEdit == null)
            {
                baseEdit = new TextEdit();
            }

            // Names embed the source table and column, e.g. table "Order", column "Qty" gives
            // "lyEdit_Order_Qty" and "lyItem_Order_Qty"; BuildDataLayout uses the item name to
            // detect duplicates.
            baseEdit.Name = string.Format("lyEdit_{0}_{1}", LayoutSetting.SmartSource.TableName, dataColumn.ColumnName);
            //EditValue 绑定对应的表列
            baseEdit.DataBindings.Add(new Binding("EditValue", BindingTable, dataColumn.ColumnName, true));
            baseEdit.Properties.ReadOnly = editReadoly;
            baseEdit.Location = new System.Drawing.Point(87, 37);
            baseEdit.Size = new System.Drawing.Size(81, 21);
            baseEdit.StyleController = LayoutSetting.LayoutControl;
            baseEdit.TabIndex = tabIndex;

            //基础信息录入
            //布局头绑定对应的表列
            item.Tag = dataColumn;
            item.Control = baseEdit;
            item.Name = string.Format("lyItem_{0}_{1}", LayoutSetting.SmartSource.TableName, dataColumn.ColumnName);
            item.CustomizationFormText = string.Empty;
            item.Location = new System.Drawing.Point(0, tabIndex * 25);
            item.Size = new System.Drawing.Size(LayoutSetting.LayoutControl.Width, 25);
            item.Text = dataColumn.Caption;
            item.Tag = dataColumn;

            // A check box shows the column caption as its own text and leaves the layout label
            // empty, so the caption does not appear twice.
            if (baseEdit is CheckEdit)
            {
                //布局为checkbox时的文本处理=checkbox的text为布局的text,布局的text为""
                baseEdit.Text = item.Text;
                item.Text = string.Empty;
            }

            return item;
        }



        /// <summary>
        /// 需要销毁的布局数据
        /// </summary>
        public void ClearLayout()
        {
            //解除该容器中的所有子控件
            LayoutSetting.LayoutControl.Controls.Clear();
            //移除DataLayoutControl中所有的LayoutControlItem
            while (LayoutSetting.LayoutGroup.Items.Count > 0)
            {
                LayoutSetting.LayoutGroup.Items.RemoveAt(0);
            }

            //销毁绑定数据源
            LayoutSetting.LayoutControl.DataBindings.Clear();

        }



        #endregion





        #region Private Methods

        /// <summary>
        /// 构建绑定数据表
        /// </summary>
        private DataTable BuidlerBindingTable()
        {
            if (LayoutSetting.SmartSource == null)
            {
                throw new Exception("SmartSource Is Null , BuidlerBindingTable Fail!");
            }


            // A live current table is preferred; otherwise an empty table named after the source
            // is built from its column metadata.
            if (LayoutSetting.SmartSource.CurrentTable != null)
            {
                return LayoutSetting.SmartSource.CurrentTable;
            }
            else
            {
                DataTable bindingTable = new DataTable(LayoutSetting.SmartSource.TableName);
                DataColumn bindColumn;
                //构建数据表
                foreach (SmartColumn column in LayoutSetting.SmartSource.Columns)
                {
                    //数据列
                    bindColumn = new DataColumn
                                     {
                                         ColumnName = column.FieldAlias,
                                         Caption = column.FieldCaption,
                                         AllowDBNull = column.AllowEmpty,
                                         ReadOnly = column.ReadOnly

                                     };



                    // Columns are keyed by FieldAlias; a later column with an alias already
                    // present is skipped, so the first one wins.
                    if (!bindingTable.Columns.Contains(bindColumn.ColumnName))
                    {
                        bindingTable.Columns.Add(bindColumn);
                    }

                }

                return bindingTable;
            }
        }

        /// <summary>
        /// 获取所有编辑框
        /// </summary>
        /// <returns></returns>
        public List<BaseEdit> GetBaseEdits()
        {
            // Returns null without a layout control; otherwise it collects only the control's
            // direct children that are editors.
            if (LayoutSetting.LayoutControl == null)
            {
                return null;
            }

            List<BaseEdit> bases = new List<BaseEdit>();
            foreach (Control item in LayoutSetting.LayoutControl.Controls)
            {
                if (item is BaseEdit)
                {
                    bases.Add((BaseEdit)item);
                }
            }
            return bases;
        }



        /// <summary>
        /// 从字符串变成编辑框类型集合
        /// </summary>
        /// <param name="typeString"></param>
        /// <returns></returns>
        public static IgnoreCaseDictionary<BaseEditInfo> GetEditType(string typeString)
        {
            // Parses a string such as "|Name=1=1|Age=3=0". Entries are split on '|' and fields on
            // '=', and empty pieces are dropped, including the leading empty piece. An entry needs
            // at least a non-blank name and a code.
            if (typeString == null)
            {
                return null;
            }

            IgnoreCaseDictionary<BaseEditInfo> baseEditDic = new IgnoreCaseDictionary<BaseEditInfo>();

            string[] infos = typeString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string[] infoItem;
            int editTypeKey;
            Type editType;
            bool isEditable;
            foreach (string info in infos)
            {

                //分离字符串

                infoItem = info.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (infoItem.Length >= 2 && !string.IsNullOrEmpty(infoItem[0].Trim()))
                {

                    // A code that is not a number falls back to 1 (TextEdit). A numeric code other
                    // than 1 to 5 is not a key of BaseEdits, so the lookup throws.
                    editTypeKey = int.TryParse(infoItem[1], out editTypeKey) ? editTypeKey : 1;
                    editType = BaseEdits[editTypeKey];
                    // The value stored becomes ReadOnly. It is true when the third field is "1",
                    // missing or not a number, and false for any other number. For "Age=3=0" this
                    // gives SpinEdit, ReadOnly false.
                    isEditable = infoItem.Length > 2 && int.TryParse(infoItem[2], out editTypeKey) ? editTypeKey == 1 : true;
                    baseEditDic.Add(infoItem[0].Trim(), new BaseEditInfo(editType, isEditable));


                }


            }

            return baseEditDic;

        }

        /// <summary>
        /// 从编辑框类型集合变成字符串
        /// </summary>
        /// <param name="infoDic"></param>
        /// <returns></returns>
        public static string GetEditTypeString(IgnoreCaseDictionary<BaseEditInfo> infoDic)
        {
            // Each entry is written as "|name=code=flag" after the text built so far, so the
            // result starts with '|'. A type not in BaseEdits is stored as code 1, and the flag is
            // "1" for read-only and "0" otherwise.
            string editTypeString = string.Empty;
            if (infoDic != null && infoDic.Count > 0)
            {
                int editTypeKey;
                foreach (string bindingMember in infoDic.Keys)
                {
                    editTypeKey = 1;
                    //搜索字典获取类型对应键
                    foreach (int key in BaseEdits.Keys)
                    {
                        if (BaseEdits[key] == infoDic[bindingMember].EditType)
                        {
                            editTypeKey = key;
                        }
                    }
                    //字符串连接起来
                    editTypeString = string.Format("{3}|{0}={1}={2}", bindingMember, editTypeKey, infoDic[bindingMember].ReadOnly ? "1" : "0", editTypeString);

                }


            }

            return editTypeString;

        }


        /// <summary>
        /// 获取XML配置串
        /// </summary>
        /// <param name="layoutControl"></param>
        public static string GetLayoutXml(DataLayoutControl layoutControl)
        {
            //获取XML
            ////备注：外界尽量在调用完该方法后，对LayoutControl进行必要的隐藏、折叠处理，界面控件的布局配置才会生效
            //  保存XML
            string folderPath = AppDomain.CurrentDomain.BaseDirectory;
            // Uses the same fixed file name in the application base directory as SaveLayoutXml.
            string xmlPath = folderPath + "\\DynamicDocumentDesignLayoutSavePath.xml";
            if (Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // The control writes its layout to the file, which is then read back as UTF-8 text and
            // deleted. A failed delete is ignored.
            layoutControl.SaveLayoutToXml(xmlPath);

            string xmlString;
            using (FileStream fs = new FileStream(xmlPath, FileMode.OpenOrCreate))
            {
                //读值
                using (StreamReader reader = new StreamReader(fs, Encoding.UTF8))
                {
                    xmlString = reader.ReadToEnd();
                    reader.Close();
                    fs.Close();
                }
            }
            //删除临时文件
            FileInfo info = new FileInfo(xmlPath);
            if (info.Exists)
            {
                try
                {
                    info.Delete();
                }
                catch
                {

                }

            }



            return xmlString;


        }

        /// <summary>
        /// 保存XML到临时文件
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static string SaveLayoutXml(string xmlString)
        {
            //保存XML到临时文件
            string folderPath = AppDomain.CurrentDomain.BaseDirectory;
            // FileMode.Create replaces any existing file. The returned path is deleted by
            // BuildDataLayout after restoring.
            string xmlPath = folderPath + "\\DynamicDocumentDesignLayoutSavePath.xml";
            if (Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            using (FileStream fs = new FileStream(xmlPath, FileMode.Create))
            {
                using (StreamWriter write = new StreamWriter(fs, Encoding.UTF8))
                {
                    write.Write(xmlString);
                    write.Close();
                    fs.Close();
                    return xmlPath;

                }
            }

        }


        public static MemoryStream GetLayoutStream(DataLayoutControl layoutControl)
        {
            // A new stream is returned for each save; the caller stores it, and BuildDataLayout
            // rewinds it before restoring.
            MemoryStream stream = new MemoryStream();
            // 保存布局设置到流
            layoutControl.SaveLayoutToStream(stream);
            return stream;
        }

        #endregion

        /// <summary>
        /// 取消修改
        /// </summary>
        public void CancelChanges()
        {
            // Rebuilds from the stored LayoutInfo, so changes made on the control since the last
            // SaveDataLayout are discarded.
            BuildDataLayout();
        }
    }
}
