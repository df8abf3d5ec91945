// Written for the build from its callers (SmartSourceForm, which puts its sources, images and itself into every
// frame's Properties, and the frames SourceFrame, SourceColumnsFrame, TagColumnsFrame, SourceRelationFrame):
// the shared access to those properties and to the focused source's row.
using System.Data;
using DevExpress.Utils;
using Furious.Data;

namespace Selvirio.UI
{
    public class SmartSourceBaseFrame : FrameBase
    {
        public ImageCollection Images
        {
            get { return GetProperitesObject<ImageCollection>("SmallImages"); }
        }

        /// <summary>The index of the keyed image (-1 when absent).</summary>
        public int GetImage(string key)
        {
            return Images.Images.IndexOf(Images.Images[key]);
        }

        /// <summary>T_SmartSource rows (SmartSourceForm's dsMaster).</summary>
        public SmartSource SourceSource
        {
            get { return GetProperitesObject<SmartSource>("SourceSource"); }
        }

        /// <summary>T_SmartSource_Column rows of the current source.</summary>
        public SmartSource ColumnSource
        {
            get { return GetProperitesObject<SmartSource>("ColumnSource"); }
        }

        /// <summary>T_SmartSource_Relation rows of the current (child) source.</summary>
        public SmartSource RelationSource
        {
            get { return GetProperitesObject<SmartSource>("RelationSource"); }
        }

        /// <summary>V_Erp: the owner levels (ERP types and accounts).</summary>
        public SmartSource ErpSource
        {
            get { return GetProperitesObject<SmartSource>("ErpSource"); }
        }

        public SmartSourceForm OwnerForm
        {
            get { return GetProperitesObject<SmartSourceForm>("OwnerForm"); }
        }

        /// <summary>The source's row the focused tree node carries.</summary>
        public DataRow CurrentRow
        {
            get { return Current as DataRow ?? (Current as DataRowView)?.Row; }
        }
    }
}
