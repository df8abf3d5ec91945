// Written for the build: what RoleManagerUserFrame and RoleManagerFuncFrame (written from RoleManagerForm, their
// caller) share — a check list of all candidates (users, permission schemas); a checked candidate has a row in the
// role's child source (dsRoleMapping, dsPermission), which RoleManagerForm saves with the role.
using System;
using System.Data;
using System.Windows.Forms;
using Furious.Data;

namespace Selvirio.UI
{
    public abstract class RoleMappingFrameBase : FrameBase
    {
        private readonly CheckedListBox lstCandidates = new CheckedListBox();
        private bool isFilling;

        protected RoleMappingFrameBase()
        {
            lstCandidates.Dock = DockStyle.Fill;
            lstCandidates.CheckOnClick = true;
            lstCandidates.FormattingEnabled = true;
            lstCandidates.Format += (sender, e) => e.Value = GetCandidateCaption((DataRow)e.ListItem);
            lstCandidates.ItemCheck += OnItemCheck;
            Controls.Add(lstCandidates);
        }

        /// <summary>The key of the role's child source in Properties.</summary>
        protected abstract string MappingSourceKey { get; }

        /// <summary>The column of a mapping row that holds the candidate's FRowID.</summary>
        protected abstract string MappingColumn { get; }

        protected abstract DataTable LoadCandidates();

        protected abstract string GetCandidateCaption(DataRow candidate);

        /// <summary>Fills a new mapping row (its FRowID, FRoleID and MappingColumn are set already).</summary>
        protected virtual void FillMapping(DataRowView mapping, DataRow candidate)
        {
        }

        protected SmartSource MappingSource
        {
            get { return (SmartSource)Properties[MappingSourceKey]; }
        }

        private DataRow Role
        {
            get { return Current as DataRow ?? (Current as DataRowView)?.Row; }
        }

        public override bool HasChanged
        {
            get { return base.HasChanged || MappingSource.HasChanged; }
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            FillCandidates();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            FillCandidates();
        }

        private void FillCandidates()
        {
            isFilling = true;
            try
            {
                lstCandidates.Items.Clear();
                foreach (DataRow candidate in LoadCandidates().Rows)
                {
                    lstCandidates.Items.Add(candidate, FindMapping(candidate["FRowID"]) != null);
                }
            }
            finally
            {
                isFilling = false;
            }
        }

        private DataRowView FindMapping(object candidateId)
        {
            foreach (DataRowView mapping in MappingSource.CurrentView)
            {
                if (Equals(mapping[MappingColumn], candidateId) && Equals(mapping["FRoleID"], Role["FRowID"]))
                {
                    return mapping;
                }
            }
            return null;
        }

        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (isFilling || Role == null)
            {
                return;
            }
            DataRow candidate = (DataRow)lstCandidates.Items[e.Index];
            DataRowView mapping = FindMapping(candidate["FRowID"]);
            if (e.NewValue == CheckState.Checked && mapping == null)
            {
                mapping = MappingSource.AddNew();
                mapping["FRowID"] = Guid.NewGuid();
                mapping["FRoleID"] = Role["FRowID"];
                mapping[MappingColumn] = candidate["FRowID"];
                FillMapping(mapping, candidate);
                mapping.EndEdit();
            }
            else if (e.NewValue != CheckState.Checked && mapping != null)
            {
                mapping.Delete();
            }
            FrameContainer.ReBuildActions();
        }
    }
}
