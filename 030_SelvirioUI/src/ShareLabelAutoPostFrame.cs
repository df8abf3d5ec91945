/*
 * Edits the automatic-share settings of the record held in Current. These are an XML block stored
 * in its FExtConfig column under /funcExt/shareLabel, plus one row per partner in
 * T_PartnerMapping. UpdateEditorValues calls ReloadData, which parses the XML, fills the field
 * combo from the cooperation extension's column info, and merges stored mapping rows into the
 * supplier list shown in the grid. Header edits set hasChange and grid edits leave pending rows in
 * partnerMappingSource; HasChanged reports both, plus the optional extension control.
 * AcceptChanges writes everything back, and CancelChanges simply reloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors.Controls;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.LabelServices;
using log4net;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    public partial class ShareLabelAutoPostFrame : FrameBase
    {
        /// <summary>
        /// Set only by the two header editors and cleared after a reload or save. Grid edits are
        /// tracked through partnerMappingSource.GetChanges() instead.
        /// </summary>
        private bool hasChange = false;
        /// <summary>
        /// Parsed FExtConfig of the current record. AcceptChanges writes into it, so ReloadData
        /// must have run first.
        /// </summary>
        private XmlDocument extConfig;
        /// <summary>
        /// Supplier list with FIsAutoShare and FMappingValue added. Changes are accepted after
        /// loading, so GetChanges returns only the user's edits.
        /// </summary>
        private DataTable partnerMappingSource;
 
        /// <summary>
        /// 获取应用扩展对象（内部懒加载）
        /// </summary>
        protected ICooperationAppExpend CooperationExpend
        {
            get
            {
                // A resolved extension is cached. When the app code is empty, null is returned
                // uncached, so the lookup repeats on every access.
                if (this.cooperationExpend != null) return this.cooperationExpend;

                string appCode = this.FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.app");
                if (string.IsNullOrEmpty(appCode))
                    return null;
                this.cooperationExpend = LabelCloud.Business.AppPlugs.AppExpendLoader.Instance.GetCooperactionExpend(appCode);
                return this.cooperationExpend;
            }
        }
        private ICooperationAppExpend cooperationExpend;

        protected ShareLabelAutoPostExconfigControl ExconfigControl { get; private set; }

        protected Passport CurrPassport
        {
            get { return (Passport)Global.Instance["Passport"]; }
        }

        protected IPartnerShip PartnerShip
        {
            // Resolved from the container on each access; nothing is cached here.
            get { return Global.Instance.Container.Resolve<IPartnerShip>("ServerObj"); }
        }

        /// <summary>
        /// The LabelCloud server's database (FrameBase's is the older server's).
        /// </summary>
        protected new Selvirio.Data.ISingleDbAccess DbSelvirio
        {
            get { return Global.Instance.Container.Resolve<Selvirio.Data.ISingleDbAccess>("ServerObj"); }
        }

        protected IAppServicePortal AppServicePortal
        {
            get { return GlobalObject.Container.Resolve<IAppServicePortal>("ServerObj"); }
        }

        /// <summary>
        /// 是否更改过
        /// </summary>
        public override bool HasChanged
        {
            get
            {
                // Example: with no pending edits, an extension control reporting changes gives b =
                // true and the result true. With no extension control, b is null and the result is
                // false.
                bool? b = this.ExconfigControl?.HasChanges();
                if (this.hasChange || this.partnerMappingSource?.GetChanges() != null)
                {
                    return true;
                }
                else
                    return b ?? false;
            }
        }

        public ShareLabelAutoPostFrame()
        {
            InitializeComponent();

            // Header editors only raise the flag. The grid editors below must also commit the cell
            // value into its row, so that GetChanges can see it.
            this.chkEnableAuto.EditValueChanged += new EventHandler(ctl_EditValueChanged);
            this.ccbFuncFields.EditValueChanged += new EventHandler(ctl_EditValueChanged);
            this.chkAllow.EditValueChanged += new EventHandler(grid_EditValueChanged);
            this.ccbButtonEdit.EditValueChanged += new EventHandler(grid_EditValueChanged);

            this.Load += ShareLabelAutoPostFrame_Load;
        }

        private void ShareLabelAutoPostFrame_Load(object sender, EventArgs e)
        {
            // The same check is repeated inside InitializeExconfigControl, so calling it directly
            // is harmless.
            if (this.CooperationExpend != null && this.CooperationExpend.GetIsSuportAutoPostExconfig())
                this.InitializeExconfigControl();
        }

        private void grid_EditValueChanged(object sender, EventArgs e)
        {
            // PostEditor pushes the in-place editor value into the row before EndEdit. Without it,
            // the row keeps the old value until focus leaves the cell. The first selected row is
            // taken as the edited one.
            this.gridView1.PostEditor();
            if (this.gridView1.GetSelectedRows().Length == 0)
                return;
            this.gridView1.GetDataRow(this.gridView1.GetSelectedRows()[0])?.EndEdit();
            FrameContainer.ReBuildActions();
        }

        private void InitializeExconfigControl()
        {
            if (this.CooperationExpend == null || !this.CooperationExpend.GetIsSuportAutoPostExconfig())
                return;
            // The "as" cast turns an extension control of another type into null, which is
            // reported to the user instead of being added.
            ShareLabelAutoPostExconfigControl ctl = this.CooperationExpend.CreateAutoPostExconfigControl() as ShareLabelAutoPostExconfigControl;
            if(ctl == null)
            {
                LtMessageBox.MessageError("初始化自动分发扩展配置控件异常，请联系我司客服");
                return;
            }
            ctl.FrameContainer = this.FrameContainer;
            this.Controls.Add(ctl);
            // The grid gives up the control's height plus a 5 px gap. Example: grid top 71 and
            // height 528 with a 100 px control give grid height 423 and control top 71 + 423 + 5 =
            // 499. The bottom anchor keeps the control under the grid when resizing.
            ctl.Width = this.gridControl1.Width;
            ctl.Left = this.gridControl1.Left;
            this.gridControl1.Height = this.gridControl1.Height - ctl.Height - 5;
            ctl.Top = this.gridControl1.Top + this.gridControl1.Height + 5;
            ctl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ExconfigControl = ctl;
            this.ExconfigControl.LoadConfig(((DataRow)this.Current).GetValue<string>("FNumber"));
        }

        private void ctl_EditValueChanged(object sender, EventArgs e)
        {
            this.hasChange = true;
            FrameContainer.ReBuildActions();
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            this.ReloadData();
        }

        /// <summary>
        /// 重新加载数据
        /// </summary>
        private void ReloadData()
        {
            // An empty FExtConfig is replaced by a document holding only an empty funcExt root, so
            // the XPath reads below have something to search.
            string extConfigStr = ((DataRow)this.Current).GetValue<string>("FExtConfig");
            if (string.IsNullOrEmpty(extConfigStr))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("funcExt");
                    // WriteEndDocument also closes the still-open funcExt element.
                    writer.WriteEndDocument();
                    writer.Flush();
                    writer.Close();
                    extConfigStr = Encoding.UTF8.GetString(ms.ToArray());
                }
            }

            this.extConfig = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            this.extConfig.XmlResolver = null;
            this.extConfig.Load(new MemoryStream(Encoding.UTF8.GetBytes(extConfigStr)));

            // LoadFuncFields clears the combo and may preselect the marked partner column. A
            // non-empty stored partnerField is applied afterwards and therefore takes precedence.
            this.LoadFuncFields();

            IgnoreCaseHashtable dict = this.extConfig.GetAttributies("/funcExt/shareLabel", false);
            this.chkEnableAuto.EditValue = dict.GetValue<bool>("enableAutoShare");

            string partnerField = dict.GetString("partnerField");
            if(!string.IsNullOrEmpty(partnerField))
                this.ccbFuncFields.EditValue = partnerField;

            this.LoadPartnerMapping();

            this.ccbButtonEdit.Buttons[0].Visible = false;

            // Setting EditValue above fires ctl_EditValueChanged, so the flag is cleared only
            // after all editors are filled.
            this.hasChange = false;
            this.ExconfigControl?.LoadConfig(((DataRow)this.Current).GetValue<string>("FNumber"));
        }

        /// <summary>
        /// 加载伙伴企业映射值
        /// </summary>
        private void LoadPartnerMapping()
        {
            // Stored mappings for this record, linked through its FRowID.
            DataTable dt = this.DbSelvirio.ExecuteTable("select * from T_PartnerMapping where FFunctionalId=@fid", new IgnoreCaseHashtable() { { "@fid", ((DataRow)this.Current)["FRowID"] } });

            this.partnerMappingSource = this.PartnerShip.GetMySuppliers(false,string.Empty);
            this.partnerMappingSource.AddColumn("FIsAutoShare", typeof(bool), "");
            this.partnerMappingSource.AddColumn("FMappingValue", typeof(string), "");

            List<DataRow> invalidDatas = new List<DataRow>();
            foreach (DataRow dr in dt.Rows)
            {
                // Single quotes are doubled for the Select filter literal: A'B becomes 'A''B'.
                DataRow[] rows = this.partnerMappingSource.Select(string.Format("FNumber='{0}'", Convert.ToString(dr["FDomainNumber"]).Replace("'", "''")));
                if (rows.Length == 0)
                {
                    // Stored rows with no matching supplier are collected here and deleted after
                    // the loop, not while dt.Rows is being enumerated. Loading therefore removes
                    // those orphan rows from the database.
                    invalidDatas.Add(dr);
                    continue;
                }
                rows[0]["FIsAutoShare"] = dr["FIsAutoShare"];
                rows[0]["FMappingValue"] = dr["FMappingValue"];
                rows[0].EndEdit();
            }

            foreach (DataRow dr in invalidDatas)
                dr.Delete();

            DataTable tbChanges = dt.GetChanges();
            if(tbChanges != null)
                this.DbSelvirio.SaveAndUpdate(tbChanges, "T_PartnerMapping");

            // Values copied from storage are accepted so they do not count as user edits.
            this.partnerMappingSource.AcceptChanges();
            this.gridControl1.DataSource = this.partnerMappingSource;
            this.gridView1.BestFitColumns();
        }
        /// <summary>
        /// 加载业务单据字段
        /// </summary>
        private void LoadFuncFields()
        {
            // Resets the combo to a single empty item. It stays editable unless a column marked as
            // the partner field is found.
            this.ccbFuncFields.Properties.Items.Clear();
            this.ccbFuncFields.Properties.Items.Add(new ImageComboBoxItem(string.Empty, string.Empty));
            this.ccbFuncFields.EditValue = "";
            this.ccbFuncFields.Properties.ReadOnly = false;

            try
            {
                if (this.CooperationExpend == null) return;
                IgnoreCaseHashtable columnInfo = this.CooperationExpend.GetFunctionalSetting(((DataRow)this.Current).GetValue<string>("FNumber")).GetValueByPath<IgnoreCaseHashtable>("dataSource.querySource.columnInfo");

                string partnerField = ""; //合作伙伴字段
                string partnerValueName = ""; //合作伙伴对应值名称
                foreach (var kv1 in columnInfo)
                {
                    IgnoreCaseHashtable columnSetting = (IgnoreCaseHashtable)kv1.Value;
                    // The comparison ignores case. If several columns are marked, the last one
                    // wins.
                    if ("true".Equals(columnSetting.GetString("isPartnerMark"), StringComparison.CurrentCultureIgnoreCase))
                    {
                        partnerField = kv1.Key;
                        partnerValueName = columnSetting.GetString("caption");
                    }
                    this.ccbFuncFields.Properties.Items.Add(new ImageComboBoxItem(columnSetting.GetString("caption"), kv1.Key));
                }

                if (!string.IsNullOrEmpty(partnerField))
                {
                    this.ccbFuncFields.EditValue = partnerField;
                    this.ccbFuncFields.Properties.ReadOnly = true;
                    // The mapping column caption becomes the marked column's caption followed by
                    // 对应值.
                    this.gcBillModelName.Caption = (partnerValueName + "对应值"); 
                }
            }
            catch (SelvirioException ex1)
            {
                // The error text becomes both an item and the selected value, so it shows in the
                // combo. Only the generic catch logs the error.
                this.ccbFuncFields.Properties.Items.Add(new ImageComboBoxItem(ex1.Message, ex1.Message));
                this.ccbFuncFields.EditValue = ex1.Message;
            }
            catch (Exception ex2)
            {
                Logger.Error(ex2);
                this.ccbFuncFields.Properties.Items.Add(new ImageComboBoxItem(ex2.Message, ex2.Message));
                this.ccbFuncFields.EditValue = ex2.Message;
            }
        }

        /// <summary>
        /// 接受数据是否有更改
        /// </summary>
        public override void AcceptChanges()
        {
            // Order of the steps that follow: XML to the row and t_functional, then mapping rows,
            // then the cooperation service, then the extension control, then base, then the flag
            // is cleared.
            bool enableAutoShare = this.chkEnableAuto.Checked;
            // marchType is written as 0 on every save.
            IgnoreCaseHashtable dict = new IgnoreCaseHashtable
            {
                { "enableAutoShare", enableAutoShare },
                { "partnerField", this.ccbFuncFields.EditValue },
                { "marchType", 0 }
            };
            this.extConfig.SetAttributes("/funcExt/shareLabel", dict);

            ((DataRow)this.Current)["FExtConfig"] = this.extConfig.OuterXml;
            ((DataRow)this.Current).EndEdit();

            //保存到数据库中
            this.DbSelvirio.ExecuteNonQuery("update t_functional set FExtConfig=@extCnf where FRowID=@rid",
                                            new IgnoreCaseHashtable{ { "@extCnf", extConfig.OuterXml }, { "@rid", ((DataRow)this.Current)["FRowID"] } });

            // Only edited grid rows are processed. Stored rows are re-read and upserted by
            // matching FNumber against FDomainNumber.
            DataTable tbChanges = this.partnerMappingSource?.GetChanges();
            if (tbChanges != null)
            {
                DataTable dt = this.DbSelvirio.ExecuteTable("select * from T_PartnerMapping where FFunctionalId=@fid",
                                                    new IgnoreCaseHashtable { { "@fid", ((DataRow)this.Current)["FRowID"] } });

                foreach (DataRow dr in tbChanges.Rows)
                {
                    DataRow[] rows = dt.Select(string.Format("FDomainNumber='{0}'", Convert.ToString(dr["FNumber"]).Replace("'", "''")));
                    if (rows.Length == 0)
                    {
                        DataRow newDr = dt.NewRow();
                        // A new mapping row gets a fresh Guid key and is linked to the current
                        // record.
                        newDr["FRowID"] = Guid.NewGuid();
                        newDr["FFunctionalId"] = ((DataRow)this.Current)["FRowID"];
                        newDr["FDomainNumber"] = dr["FNumber"];
                        newDr["FMappingValue"] = dr["FMappingValue"];
                        newDr["FIsAutoShare"] = dr["FIsAutoShare"];
                        dt.Rows.Add(newDr);
                        newDr.EndEdit();
                    }
                    else
                    {
                        rows[0]["FMappingValue"] = dr["FMappingValue"];
                        rows[0]["FIsAutoShare"] = dr["FIsAutoShare"];
                        rows[0].EndEdit();
                    }
                }

                // Only rows that actually changed or were added are sent to the database.
                DataTable tbEffective = dt.GetChanges();
                if (tbEffective != null)
                    this.DbSelvirio.SaveAndUpdate(tbEffective,"T_PartnerMapping");

                // Accepting clears the pending rows, so HasChanged stops reporting them.
                this.partnerMappingSource.AcceptChanges();
            }

            string funNumber = ((DataRow)this.Current).GetValue<string>("FNumber");

            //将此配置信息更新到自动公开表里面去
            this.GlobalObject.Container.Resolve<ICooperationService>("ServerObj").SetQuerySourceAutoShare(this.GlobalObject.GetDomainNumber(), funNumber, enableAutoShare);

            // The extension control receives the same function number and switch value.
            this.ExconfigControl?.Save(funNumber, enableAutoShare);
            base.AcceptChanges();

            this.hasChange = false;
        }


        /// <summary>
        /// 取消数据是否有更改
        /// </summary>
        public override void CancelChanges()
        {
            // Rebuilds every editor and the grid from the current row and the database, which
            // discards unsaved header and grid edits.
            this.ReloadData();
            base.CancelChanges();
        }
    }
}
