/*
 * Binds a functional node's owner, icon, three names and nav-bar flag to the designer's editors.
 * On initialization the icon combo is filled from the "ImageSource" rows, with each key looked up
 * in the shared "ImageList" collection. Each time a record is shown, the owner combo is rebuilt
 * from "ErpSource" and locked unless the row is new.
 */
using System;

using System.Data;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

using Microsoft.Practices.Unity;

using Selvirio;
using Selvirio.Business;
using Furious.Data;
using Furious.Proxys;

namespace Selvirio.UI
{
    public partial class FunctionalNodeFrame : FrameBase
    {
        private ISingleDbAccess dbAccess;

        public FunctionalNodeFrame() { InitializeComponent(); }
        public ISingleDbAccess DbAccess
        {
            get
            {
                // Double-checked lock, so concurrent first reads resolve the proxy through the
                // container only once.
                if (dbAccess == null)
                {
                    lock (this)
                    {
                        if (dbAccess == null)
                        {
                            dbAccess = ContainerAdapter.Resolve<IProxyFactory>().ResolveProxy<ISingleDbAccess>();
                        }
                    }
                }
                return dbAccess;
            }
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();

            ImageCollection images = (ImageCollection)Properties["ImageList"];
            SmartSource ss = (SmartSource)Properties["ImageSource"];

            cbbOwnerID.Properties.SmallImages = images;
            cbbImages.Properties.SmallImages = images;

            string key;
            int imageIndex;
            ImageComboBoxItem item;

            foreach (DataRowView view in ss.CurrentView)
            {
                key = view["FImageKey"].ToString();
                // Turns the row's image key into that image's position in the shared collection,
                // which is what the combo item needs to draw its icon.
                imageIndex = images.Images.IndexOf(images.Images[key]);
                item = new ImageComboBoxItem(key, view["FRowID"], imageIndex);

                cbbImages.Properties.Items.Add(item);
            }
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();

            this.RegisterEditor("FOwnerID", "FOwnerID", "EditValue", cbbOwnerID);
            this.RegisterEditor("FImageID", "FImageID", "EditValue", cbbImages);
            
            this.RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            this.RegisterEditor("FChtName", "FChtName", "EditValue", txtChtName);
            this.RegisterEditor("FName", "FEnName", "EditValue", txtName);
            this.RegisterEditor("FShowInNavBar", "FShowInNavBar", "EditValue", chkShowInNavBar);
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);

            // This runs for every record shown, so old owner items are cleared first; otherwise
            // they would pile up.
            cbbOwnerID.Properties.Items.Clear();

            // Only Added or Detached rows (not yet saved) may change owner; Unchanged, Modified or
            // Deleted rows get a read-only combo.
            cbbOwnerID.Properties.ReadOnly = ((DataRow)Current).RowState == DataRowState.Added || ((DataRow)Current).RowState == DataRowState.Detached ? false : true;

            SmartSource ss = (SmartSource)Properties["ErpSource"];

            // With an FOwnerID set, the list is narrowed by the filter IHelper builds from that id
            // and the FRowID column; with DBNull, the whole current view is used.
            DataView dv = this.Properties["FOwnerID"] != DBNull.Value ? new DataView(ss.CurrentTable, ContainerAdapter.Resolve<IHelper>().GetAvailableOwnerFilter(ss.CurrentTable, (Guid)this.Properties["FOwnerID"], "FRowID"), string.Empty, DataViewRowState.CurrentRows) : ss.CurrentView;

            ImageComboBoxItem item;
            foreach (DataRowView view in dv)
            {
                // Every owner entry shows image 3 of the shared list.
                item = new ImageComboBoxItem(view["FName"].ToString(), view["FRowID"], 3);
                cbbOwnerID.Properties.Items.Add(item);
            }
        }

    }
}
