/*
 * Lets the user map the fields of a shared report template (rows of dsTemplateEntry) onto the
 * barcode setting's store report columns, and saves each mapping as a dsEntry row under a dsMaster
 * row keyed by the functional ID and the template's schema ID. OnLoad reads the .NET type of every
 * store column from the store source's schema into storeColTypes, loads the data sources and fills
 * the template combo. Choosing a template positions dsMaster (adding a row if none exists) and
 * ReBuildUI splits the columns into unmapped template fields, unmapped store columns and existing
 * mappings. The arrow buttons and smart mapping add or delete dsEntry rows, allowing a pair only
 * when CheckColumnDbTypeIsLegal accepts it. Accept marks the chosen template active and commits
 * dsMaster; Cancel discards the changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Furious.Authentication;
using Furious.Data;
using Selvirio.Business;
using Selvirio.Business.Metadata;
using ActionInfo = Selvirio.Business.ActionInfo;
using ActionInfoGroup = Selvirio.Business.ActionInfoGroup;

namespace Selvirio.UI
{
    public partial class BarcodeReportMappingForm : SdiContainerForm
    {
        #region Fields

        /// <summary>
        /// Its Id filters the dsMaster query and is stamped into every new dsMaster row.
        /// </summary>
        private readonly Business.FunctionalInfo functionalInfo;
        /// <summary>
        /// Supplies StoreSource, whose schema gives the column types, and StoreReportColumns, the
        /// candidates on the store side of each mapping.
        /// </summary>
        private readonly BarcodeSetting barcodeSetting;
        /// <summary>
        /// Keyed by LinkColumn.Id and filled once in OnLoad; a store column whose alias matched no
        /// column of the store source schema has no entry, so lookups for it throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Guid, Type> storeColTypes = new Dictionary<Guid, Type>();
        /// <summary>
        /// Caption of a template field's FType, shown in the angle brackets of list items.
        /// </summary>
        private readonly Dictionary<DbType, string> dbTypeCaption = new Dictionary<DbType, string>()
                                                                    {
                                                                        {DbType.String, Properties.Resources.CommReportForm_TypeString},
                                                                        {DbType.DateTime, Properties.Resources.CommReportForm_TypeDateTime},
                                                                        {DbType.Guid, Properties.Resources.CommReportForm_TypeGuid},
                                                                        {DbType.Int64, Properties.Resources.CommReportForm_TypeInt64},
                                                                        {DbType.Double, Properties.Resources.CommReportForm_TypeDouble},
                                                                        {DbType.Object, Properties.Resources.CommReportForm_TypeOther},
                                                                        {DbType.Boolean, Properties.Resources.CommReportForm_TypeBoolean},
                                                                    };
        /// <summary>
        /// Caption of a store column's .NET type; int shares the Int64 caption, and decimal and
        /// double share the Double caption, so both sides of a mapping read alike.
        /// </summary>
        private readonly Dictionary<Type, string> colTypeCaption = new Dictionary<Type, string>()
                                                                    {
                                                                        {typeof (string), Properties.Resources.CommReportForm_TypeString},
                                                                        {typeof (DateTime), Properties.Resources.CommReportForm_TypeDateTime},
                                                                        {typeof (Guid), Properties.Resources.CommReportForm_TypeGuid},
                                                                        {typeof (int), Properties.Resources.CommReportForm_TypeInt64},
                                                                        {typeof (decimal), Properties.Resources.CommReportForm_TypeDouble},
                                                                        {typeof (double), Properties.Resources.CommReportForm_TypeDouble},
                                                                        {typeof (bool), Properties.Resources.CommReportForm_TypeBoolean},
                                                                        {typeof (object), Properties.Resources.CommReportForm_TypeOther},
                                                                    };

        /// <summary>
        /// Turns a store column's .NET type into the DbType it is compared with; int counts as
        /// Int64 and decimal as Double, so for example a decimal column equals a template field of
        /// type Double.
        /// </summary>
        private readonly Dictionary<Type, DbType> DbTypeCheck = new Dictionary<Type, DbType>()
                                                                    {
                                                                        {typeof (string), DbType.String},
                                                                        {typeof (DateTime), DbType.DateTime},
                                                                        {typeof (Guid), DbType.Guid},
                                                                        {typeof (int), DbType.Int64},
                                                                        {typeof (decimal), DbType.Double},
                                                                        {typeof (double), DbType.Double},
                                                                        {typeof (bool), DbType.Boolean},
                                                                        {typeof (object), DbType.Object}
                                                                    };
        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the arguments and builds the controls; all data loading waits for OnLoad.
        /// </summary>
        public BarcodeReportMappingForm(Business.FunctionalInfo functionalInfo, BarcodeSetting barcodeSetting)
        {
            this.functionalInfo = functionalInfo;
            this.barcodeSetting = barcodeSetting;

            InitializeComponent();
        }

        #endregion

        #region Methods

        #region Override Methods

        /// <summary>
        /// Order matters: storeColTypes and the loaded records must exist before InitializeBaseUI
        /// selects a template, because that selection rebuilds the lists, which read both.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            InitializeStoreColumnsType();
            InitializeDataSource();
            InitializeBaseUI();
        }
        /// <summary>
        /// Hands the designer's bar manager to the SdiContainerForm base.
        /// </summary>
        protected override BarManager CurrentBarManager
        {
            get
            {
                return this.barManager1;
            }
        }
        /// <summary>
        /// Replaces any groups the base added with two of its own; their keys must match the names
        /// registered in OnInitializationActionHandlers.
        /// </summary>
        protected override void OnInitializationActionGroups(List<ActionInfoGroup> actionGroups)
        {
            base.OnInitializationActionGroups(actionGroups);

            // set bar item caption
            actionGroups.Clear();
            actionGroups.Add(new ActionInfoGroup
                             {
                                 new ActionInfo
                                 {
                                     Key = "CanSmartMapping",
                                     Caption = Properties.Resources.BarcodeReportMappingForm_SmartMapping,
                                     Glyph = Properties.Resources.Simg_Favorites
                                 }
                             });

            // set category caption
            actionGroups.Add(new ActionInfoGroup
                             {
                                 new ActionInfo
                                 {
                                     Key = "CanAccept",
                                     Caption = Properties.Resources.BarcodeReportMappingForm_BtnAccept,
                                     Glyph = Properties.Resources.Accept
                                 },
                                 new ActionInfo
                                 {
                                     Key = "CanCancel",
                                     Caption = Properties.Resources.BarcodeReportMappingForm_BtnCancel,
                                     Glyph = Properties.Resources.Common_Undo
                                 }
                             });
        }

        /// <summary>
        /// Binds each action key defined in OnInitializationActionGroups to its handler.
        /// </summary>
        protected override void OnInitializationActionHandlers()
        {
            base.OnInitializationActionHandlers();
            RegisterActionHandler("CanAccept", btnOK_Click);
            RegisterActionHandler("CanCancel", btnCancel_Click);
            RegisterActionHandler("CanSmartMapping", OnSmartMapping);
        }
        #endregion

        #region Form Events

        /// <summary>
        /// For each template field not yet mapped, takes the first unmapped store column with the
        /// same local name, a known type and a compatible type, adds a dsEntry row and moves on.
        /// Because the new row marks that store column as mapped, later fields cannot claim it
        /// again. Pairs already set by hand stay as they are.
        /// </summary>
        private void OnSmartMapping(object sender, ActionEventArgs e)
        {
            foreach (DataRowView templateCol in dsTemplateEntry.CurrentView)
            {
                // A field that already has a mapping is left alone.
                if (CheckTemplateColumnIsAdded((Guid)templateCol["FRowID"]))
                {
                    continue;
                }

                foreach (var reportCol in barcodeSetting.StoreReportColumns)
                {
                    if (CheckReportColumnIsAdded(reportCol.LinkColumn.Id))
                    {
                        continue;
                    }

                    var iColumn = reportCol.LinkColumn;
                    // The local name comes from the column's Properties on one side and from the
                    // template row on the other; the ContainsKey test runs before the type check,
                    // so columns with no known type are skipped here instead of throwing.
                    if (object.Equals(CommonHelper.GetLocalName(iColumn.Properties),
                                      CommonHelper.GetLocalName(templateCol)) &&
                        storeColTypes.ContainsKey(iColumn.Id) &&
                        CheckColumnDbTypeIsLegal(iColumn, templateCol))
                    {
                        var dataRowView = dsEntry.AddNew();
                        dataRowView["FSchemaEntryID"] = templateCol["FRowID"];
                        dataRowView["FLinkColumnID"] = iColumn.Id;
                        dataRowView.EndEdit();
                        // One match per template field.
                        break;
                    }
                }
            }

            // The lists were not edited one by one, so they are rebuilt from dsEntry as a whole.
            ReBuildUI();
        }

        /// <summary>
        /// Runs the store source's script through ExecuteTableSchema with ReadUncommitted and
        /// records the DataType of each result column against the first store report column whose
        /// LinkColumn.Alias has the same name.
        /// </summary>
        private void InitializeStoreColumnsType()
        {
            var s = new SourceBuilder();
            // The database proxy is chosen by the ERP account number of the passport kept in
            // GlobalObject.
            var passport = (Passport)GlobalObject["Passport"];
            var singleDbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>(((SelvirioAuthInfo)passport.AuthInfo).ErpAccountNumber);
            var table = singleDbAccess.ExecuteTableSchema(s.CreateScript(barcodeSetting.StoreSource), IsolationLevel.ReadUncommitted);
            foreach (DataColumn tableCol in table.Columns)
            {
                foreach (var reportCol in barcodeSetting.StoreReportColumns)
                {
                    if (string.Equals(reportCol.LinkColumn.Alias, tableCol.ColumnName))
                    {
                        storeColTypes.Add(reportCol.LinkColumn.Id, tableCol.DataType);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Both sources read from DbSelvirio; dsMaster is limited to rows of the current functional
        /// ID, and the new-row handler is attached before the reload so every later AddNew gets its
        /// keys filled.
        /// </summary>
        private void InitializeDataSource()
        {
            dsMaster.DbAccess = dsTemplate.DbAccess = DbSelvirio;
            dsMaster.SourceScript.WhereBase = string.Format("FFunctionalID='{0}'", functionalInfo.Id);
            dsMaster.SourceEvents.CurrentTableNewRow += new DataTableNewRowEventHandler(dsMaster_SourceEvents_CurrentTableNewRow);
            dsMaster.ReloadRecords();
            dsTemplate.ReloadRecords();
        }

        /// <summary>
        /// Runs on dsMaster.AddNew; FSchemaID is taken from the template currently held by the
        /// combo, so a template must already be selected when a row is added, as in
        /// cbbReportTemplates_SelectedIndexChanged.
        /// </summary>
        void dsMaster_SourceEvents_CurrentTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            e.Row["FFunctionalID"] = functionalInfo.Id;
            e.Row["FSchemaID"] = ((DataRowView)this.cbbReportTemplates.EditValue)["FRowID"];
        }

        /// <summary>
        /// Fills the template combo with every template row, each item carrying its DataRowView,
        /// then preselects the template whose dsMaster row has FIsActive set, or the first one if
        /// none is active or it is missing.
        /// </summary>
        private void InitializeBaseUI()
        {
            this.cbbReportTemplates.Properties.Items.Clear();

            // Stays Guid.Empty when no row is active, so no item matches below.
            Guid curSchemaId = Guid.Empty;
            var isActiveIndex = dsMaster.Find("FIsActive", true);
            if (isActiveIndex != -1)
            {
                curSchemaId = (Guid)dsMaster.CurrentView[isActiveIndex]["FSchemaID"];
            }

            ImageComboBoxItem schemaItem = null;
            foreach (DataRowView dataRowView in dsTemplate.CurrentView)
            {
                ImageComboBoxItem item = new ImageComboBoxItem(CommonHelper.GetLocalName(dataRowView), dataRowView, 0);
                this.cbbReportTemplates.Properties.Items.Add(item);
                if (curSchemaId == (Guid)dataRowView["FRowID"])
                {
                    schemaItem = item;
                }
            }

            // Changing the selection raises SelectedIndexChanged, which loads the three column
            // lists; with no templates nothing is selected and the lists stay empty.
            if (null != schemaItem)
            {
                this.cbbReportTemplates.SelectedItem = schemaItem;
            }
            else if(this.cbbReportTemplates.Properties.Items.Count>0)
            {
                this.cbbReportTemplates.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Moves dsTemplate to the chosen template and dsMaster to its mapping row, creating that
        /// row on first use, then rebuilds the lists. With no selection the lists are just cleared.
        /// </summary>
        private void cbbReportTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.cbbReportColumns.Items.Clear();
            this.cbbStoreColumns.Items.Clear();
            this.cbbMappingColumns.Items.Clear();

            if (null == cbbReportTemplates.EditValue)
            {
                return;
            }

            this.dsTemplate.Position = this.dsTemplate.Find("FRowID",
                ((DataRowView)this.cbbReportTemplates.EditValue)["FRowID"]);

            int dsMasterPosition = this.dsMaster.Find("FSchemaID",
                ((DataRowView)this.cbbReportTemplates.EditValue)["FRowID"]);

            if (-1 == dsMasterPosition)
            {
                // The new-row handler fills FFunctionalID and FSchemaID from this selection.
                this.dsMaster.AddNew();
            }
            else
            {
                this.dsMaster.Position = dsMasterPosition;
            }

            ReBuildUI();
        }

        /// <summary>
        /// Rebuilds all three lists from the dsEntry rows of the current view, dsEntry being
        /// declared as the child of dsMaster related through FMappingID. Mapped template-field IDs
        /// and store-column IDs are gathered as comma-separated strings, and any ID found in them
        /// is left out of the unmapped lists.
        /// </summary>
        private void ReBuildUI()
        {
            this.cbbReportColumns.Items.Clear();
            this.cbbStoreColumns.Items.Clear();
            this.cbbMappingColumns.Items.Clear();

            string tableColList = string.Empty;
            string reportColList = string.Empty;

            foreach (DataRowView dsEntryRow in dsEntry.CurrentView)
            {
                // For example, with two mappings tableColList reads "guidA,guidB,", and a template
                // field is hidden when its FRowID text is a substring of it.
                tableColList += dsEntryRow["FSchemaEntryID"] + ",";
                reportColList += dsEntryRow["FLinkColumnID"] + ",";
                // FLinkColumnID holds a LinkColumn.Id, so FindColumn returns that link column; a
                // mapping whose column no longer exists in the setting is not listed.
                var linkCol = FindColumn((Guid)dsEntryRow["FLinkColumnID"]);
                if (null != linkCol)
                {
                    // Looks up the mapped template field by FRowID to show its name and type; the
                    // row is read at index 0.
                    DataView templateColView = new DataView(dsTemplateEntry.CurrentTable,
                                                            string.Format("FRowID='{0}'", dsEntryRow["FSchemaEntryID"]),
                                                            "", DataViewRowState.CurrentRows);
                    var colLocalName = CommonHelper.GetLocalName(linkCol.Properties);
                    var colCaption = colTypeCaption[storeColTypes[linkCol.Id]];
                    // Shown as "template name<type caption> => store column name<type caption>",
                    // with the dsEntry row as the item's value so it can be deleted later.
                    this.cbbMappingColumns.Items.Add(
                        new ImageComboBoxItem(string.Format("{0}<{1}> => {2}<{3}>",
                                                            CommonHelper.GetLocalName(templateColView[0])
                                                            , dbTypeCaption[(DbType)templateColView[0]["FType"]]
                                                            , colLocalName
                                                            , colCaption), dsEntryRow), 3);
                }
            }

            // The first item has a null value and stands for "all types"; selecting it lists every
            // unmapped store column and keeps the add button disabled.
            this.cbbReportColumns.Items.Add(new ImageComboBoxItem(Properties.Resources.BarcodeReportMappingForm_AllType, null), 2);
            foreach (DataRowView templateCol in dsTemplateEntry.CurrentView)
            {
                if (-1 != tableColList.IndexOf(templateCol["FRowID"].ToString()))
                {
                    continue;
                }
                var reportCol = new ImageComboBoxItem(string.Format("{0}<{1}>",
                    CommonHelper.GetLocalName(templateCol),
                    dbTypeCaption[(DbType)templateCol["FType"]]), templateCol);
                this.cbbReportColumns.Items.Add(reportCol, 1);
            }

            foreach (var storeCol in barcodeSetting.StoreReportColumns)
            {
                if (-1 != reportColList.IndexOf(storeCol.LinkColumn.Id.ToString()))
                {
                    continue;
                }
                // A store column with no entry in storeColTypes gets an error message instead of a
                // list item.
                try
                {
                    var reportCol = new ImageComboBoxItem(string.Format("{0}<{1}>",
                                            CommonHelper.GetLocalName(storeCol.Properties),
                                            colTypeCaption[storeColTypes[storeCol.LinkColumn.Id]]),
                                                       storeCol.LinkColumn);
                    this.cbbStoreColumns.Items.Add(reportCol, 2);
                }
                catch (KeyNotFoundException)
                {
                    LtMessageBox.MessageError(storeCol.LinkColumn.Name + " Not Found DataType.");
                }
            }
        }

        /// <summary>
        /// Matches the ID against a report column's own Id first and then against its
        /// LinkColumn.Id, returning whichever object matched, or null when none does.
        /// </summary>
        private IColumn FindColumn(Guid linkColumnId)
        {
            foreach (var storeCol in barcodeSetting.StoreReportColumns)
            {
                if (storeCol.Id == linkColumnId)
                {
                    return storeCol;
                }
                else if (storeCol.LinkColumn.Id == linkColumnId)
                {
                    return storeCol.LinkColumn;
                }
            }
            return null;
        }

        /// <summary>
        /// Enables the add button only when both lists hold a selected item, the template item is a
        /// real field rather than the "all types" entry, and the two types pass
        /// CheckColumnDbTypeIsLegal. SelectedValue is read here as the ImageComboBoxItem itself.
        /// </summary>
        private void Change_btnAddMapping_Enable()
        {
            bool canReset = this.cbbStoreColumns.Items.Count > 0 &&
                            this.cbbReportColumns.Items.Count > 0
                            && null != this.cbbStoreColumns.SelectedValue
                            && null != this.cbbReportColumns.SelectedValue;
            if (canReset)
            {
                if (null == ((ImageComboBoxItem)this.cbbReportColumns.SelectedValue).Value)
                {
                    canReset = false;
                }
                else
                {
                    var storeColumn = (IColumn)((ImageComboBoxItem)this.cbbStoreColumns.SelectedValue).Value;
                    var templateColumn = (DataRowView)((ImageComboBoxItem)this.cbbReportColumns.SelectedValue).Value;
                    canReset &= CheckColumnDbTypeIsLegal(storeColumn, templateColumn);
                }
            }
            this.btnAddMapping.Enabled = canReset;
        }

        /// <summary>
        /// Filters the store list to the chosen template field's type before recomputing the button
        /// state.
        /// </summary>
        private void cbbReportColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            Rebuild_StoreColumns();
            Change_btnAddMapping_Enable();
        }

        /// <summary>
        /// Rebuilds only the store list: every unmapped store column for the "all types" item,
        /// otherwise only those whose type fits the selected template field.
        /// </summary>
        private void Rebuild_StoreColumns()
        {
            this.cbbStoreColumns.Items.Clear();
            if (null == this.cbbReportColumns.SelectedValue)
            {
                return;
            }
            bool isAllType = null == ((ImageComboBoxItem)this.cbbReportColumns.SelectedValue).Value;
            foreach (var storeColumn in barcodeSetting.StoreReportColumns)
            {
                bool isAdded = false;
                if (!CheckReportColumnIsAdded(storeColumn.LinkColumn.Id) && !isAdded)
                {
                    if (!isAllType)
                    {
                        var templateCol =
                            (DataRowView)((ImageComboBoxItem)this.cbbReportColumns.SelectedValue).Value;
                        isAdded = CheckColumnDbTypeIsLegal(storeColumn.LinkColumn, templateCol);
                        if (!isAdded)
                        {
                            continue;
                        }
                    }

                    try
                    {
                        var reportCol = new ImageComboBoxItem(string.Format("{0}<{1}>",
                            CommonHelper.GetLocalName(storeColumn.Properties),
                            colTypeCaption[storeColTypes[storeColumn.LinkColumn.Id]]), storeColumn.LinkColumn);
                        this.cbbStoreColumns.Items.Add(reportCol, 2);
                    }
                    catch (KeyNotFoundException)
                    {
                        LtMessageBox.MessageError(storeColumn.LinkColumn.Name + " Not Found DataType.");
                    }

                }
            }
        }

        /// <summary>
        /// Compares the store column's type, converted through DbTypeCheck, with the template
        /// field's FType. If they differ, a template of type Double or Decimal still accepts an int
        /// column: int maps to Int64, so the first test fails, and the second returns true. A
        /// column missing from storeColTypes, or a type not in DbTypeCheck, throws
        /// KeyNotFoundException.
        /// </summary>
        private bool CheckColumnDbTypeIsLegal(IColumn reportCol, DataRowView templateCol)
        {
            var canReset =
                DbTypeCheck[storeColTypes[reportCol.Id]] == (DbType)templateCol["FType"];
            if (!canReset)
            {
                var templateType = (DbType)templateCol["FType"];
                if (templateType == DbType.Double || templateType == DbType.Decimal)
                {
                    canReset = storeColTypes[reportCol.Id] == typeof(int);
                }

            }
            return canReset;
        }

        /// <summary>
        /// True when some dsEntry row already uses this link column ID.
        /// </summary>
        private bool CheckReportColumnIsAdded(Guid reportColId)
        {
            return !(-1 == dsEntry.Find("FLinkColumnID", reportColId));
        }

        /// <summary>
        /// True when some dsEntry row already uses this template field ID.
        /// </summary>
        private bool CheckTemplateColumnIsAdded(Guid schemaEntryId)
        {
            return !(-1 == dsEntry.Find("FSchemaEntryID", schemaEntryId));
        }

        private void cbbStoreColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            Change_btnAddMapping_Enable();
        }

        /// <summary>
        /// Repeats the checks of Change_btnAddMapping_Enable, then records the pair as a new
        /// dsEntry row and moves both items from the left lists into the mapping list without a
        /// full rebuild.
        /// </summary>
        private void btnAddMapping_Click(object sender, EventArgs e)
        {
            bool canReset = this.cbbStoreColumns.Items.Count > 0 &&
                this.cbbReportColumns.Items.Count > 0
                && null != this.cbbStoreColumns.SelectedValue
                && null != this.cbbReportColumns.SelectedValue;
            if (!canReset)
            {
                return;
            }

            if (null == ((ImageComboBoxItem)this.cbbReportColumns.SelectedValue).Value)
            {
                return;
            }

            var storeColumn = (IColumn)((ImageComboBoxItem)this.cbbStoreColumns.SelectedValue).Value;
            var templateColumn = (DataRowView)((ImageComboBoxItem)this.cbbReportColumns.SelectedValue).Value;

            canReset &= CheckColumnDbTypeIsLegal(storeColumn, templateColumn);

            if (!canReset)
            {
                return;
            }

            var dataRowView = dsEntry.AddNew();
            dataRowView["FSchemaEntryID"] = templateColumn["FRowID"];
            // storeColumn is the LinkColumn held by the store list item, so its Id is the same key
            // used by FindColumn, CheckReportColumnIsAdded and storeColTypes.
            dataRowView["FLinkColumnID"] = storeColumn.Id;
            dataRowView.EndEdit();

            this.cbbStoreColumns.Items.Remove(this.cbbStoreColumns.SelectedItem);
            this.cbbReportColumns.Items.Remove(this.cbbReportColumns.SelectedItem);

            var newReportCol = new ImageComboBoxItem(string.Format("{0}<{1}> => {2}<{3}>",
                                                                   CommonHelper.GetLocalName(templateColumn),
                                                                   dbTypeCaption[(DbType)templateColumn["FType"]]
                                                                   , CommonHelper.GetLocalName(storeColumn.Properties)
                                                                   , colTypeCaption[storeColTypes[storeColumn.Id]]), dataRowView);

            this.cbbMappingColumns.Items.Add(
                newReportCol, 3);
        }

        /// <summary>
        /// Undoes one mapping: the template field and store column are appended back to the two
        /// left lists with their usual images, then the dsEntry row is deleted and its list item
        /// removed.
        /// </summary>
        private void btnRemoveMapping_Click(object sender, EventArgs e)
        {
            if (null == this.cbbMappingColumns.SelectedValue)
            {
                return;
            }

            var mappingDRV = (DataRowView)((ImageComboBoxItem)this.cbbMappingColumns.SelectedValue).Value;
            var linkColumn = FindColumn((Guid)mappingDRV["FLinkColumnID"]);
            // The template field is found again by its FRowID, in the same way ReBuildUI does.
            DataView templateColView = new DataView(dsTemplateEntry.CurrentTable,
                                                    string.Format("FRowID='{0}'", mappingDRV["FSchemaEntryID"]),
                                                    "", DataViewRowState.CurrentRows);
            var templateColumn = templateColView[0];

            var newReportCol = new ImageComboBoxItem(string.Format("{0}<{1}>", CommonHelper.GetLocalName(templateColumn)
                                                        , dbTypeCaption[(DbType)templateColumn["FType"]]), templateColumn);
            this.cbbReportColumns.Items.Add(newReportCol, 1);

            var newStoreCol = new ImageComboBoxItem(string.Format("{0}<{1}>", CommonHelper.GetLocalName(linkColumn.Properties)
                                                    , colTypeCaption[storeColTypes[linkColumn.Id]]), linkColumn);
            this.cbbStoreColumns.Items.Add(newStoreCol, 2);

            mappingDRV.Delete();
            this.cbbMappingColumns.Items.Remove(this.cbbMappingColumns.SelectedItem);
        }

        /// <summary>
        /// Refuses to save with no mapping rows, marks only the dsMaster row of the selected
        /// template as active and every other row of this functional ID as inactive, then commits
        /// with AcceptChanges(true). Any exception is shown and the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (dsEntry.CurrentView.Count == 0)
                {
                    LtMessageBox.MessageError(Properties.Resources.BarcodeReportMappingForm_CanNotSave_NoRecord);
                    return;
                }

                Guid currSchemaId = (Guid)((DataRowView)((ImageComboBoxItem)this.cbbReportTemplates.SelectedItem).Value)["FRowID"];
                foreach (DataRowView dataRowView in dsMaster.CurrentView)
                {
                    dataRowView["FIsActive"] = ((Guid)dataRowView["FSchemaID"]) == currSchemaId;
                }

                dsMaster.AcceptChanges(true);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }

        }

        /// <summary>
        /// Cancels the pending changes on dsMaster and closes the dialog with Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            dsMaster.CancelChanges();
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #endregion

    }
}
