/*
 * Holds the ordered rows of the advanced query and mirrors that order in a host control. Rows are
 * built by CreateQueryItemPanel, placed by Add and taken out by Remove, and each step raises its
 * own event carrying the row in an ItemPanelEventArges. Add and Remove keep every listed row's
 * SequenceValue equal to its one-based position and suspend the host's layout while they work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Selvirio.UI.AdvancedQuery
{
    public class ItemPanelEventArges : EventArgs
    {
        private readonly AdvancedQueryItemPanel itemPanel;

        public AdvancedQueryItemPanel ItemPanel
        {
            get { return itemPanel; }
        }

        public ItemPanelEventArges(AdvancedQueryItemPanel itemPanel)
        {
            this.itemPanel = itemPanel;
        }
    }

    public class AdvancedQueryItemPanelCollection : List<AdvancedQueryItemPanel>
    {
        public event EventHandler<ItemPanelEventArges> OnCreateQueryItemPanel;
        public event EventHandler<ItemPanelEventArges> OnAddQueryItemPanel;
        public event EventHandler<ItemPanelEventArges> OnRemoveQueryItemPanel;

        private readonly QueryFieldCollection queryFields;
        private readonly Control container;

        public AdvancedQueryItemPanelCollection(QueryFieldCollection queryFields, Control container)
        {
            this.queryFields = queryFields;
            this.container = container;
        }

        public QueryFieldCollection QueryFields
        {
            get { return queryFields; }
        }

        public AdvancedQueryItemPanel CreateQueryItemPanel()
        {
            // The new row is neither listed nor on the host yet, so the caller still has to pass
            // it to Add.
            AdvancedQueryItemPanel itemPanel = new AdvancedQueryItemPanel(this);
            itemPanel.Dock = DockStyle.Top;
            if (OnCreateQueryItemPanel != null) OnCreateQueryItemPanel(this, new ItemPanelEventArges(itemPanel));
            return itemPanel;
        }

        public new void Add(AdvancedQueryItemPanel itemPanel)
        {
            lock (this)
            {
                container.SuspendLayout();
                try
                {
                    // Numbered before base.Add, so with two rows already present the new one gets
                    // 3.
                    itemPanel.SequenceValue = Count + 1;
                    itemPanel.Parent = container;
                    // Top-docked controls are laid out from the back of the z-order, so bringing
                    // the newest row to the front places it below the earlier rows, matching its
                    // number.
                    itemPanel.BringToFront();
                    base.Add(itemPanel);
                    if (OnAddQueryItemPanel != null) OnAddQueryItemPanel(this, new ItemPanelEventArges(itemPanel));
                }
                finally
                {
                    // Runs even if an event handler throws, so the host's layout is always
                    // resumed.
                    container.ResumeLayout();
                }
            }
        }

        public new void Remove(AdvancedQueryItemPanel itemPanel)
        {
            lock (this)
            {
                container.SuspendLayout();
                try
                {
                    // The index is read before Dispose, which also takes the panel off the host; a
                    // panel not in the list is still disposed, but no event is raised.
                    int findIndex = IndexOf(itemPanel);
                    itemPanel.Dispose();
                    if (findIndex >= 0)
                    {
                        base.Remove(itemPanel);
                        // Only the rows after the removed one change: removing row 2 of 4
                        // renumbers the old rows 3 and 4 to 2 and 3.
                        for (int index = findIndex; index < Count; index++)
                        {
                            this[index].SequenceValue = index + 1;
                        }
                        if (OnRemoveQueryItemPanel != null) OnRemoveQueryItemPanel(this, new ItemPanelEventArges(itemPanel));
                    }
                }
                finally
                {
                    container.ResumeLayout();
                }
            }
        }
    }
}
