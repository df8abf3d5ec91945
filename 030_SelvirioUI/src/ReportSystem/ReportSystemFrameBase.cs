/*
 * Exposes a report-design frame's shared objects (image collection, several SmartSource data
 * sources and the selected tree node) as typed, read-only properties. Each property calls the
 * inherited GetProperitesObject helper with a fixed string key on every read, and nothing is
 * cached here.
 */
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using Furious.Data;

namespace Selvirio.UI.ReportSystem
{
	public partial class ReportSystemFrameBase : FrameBase
	{
		public ReportSystemFrameBase()
		{
			InitializeComponent();
		}

		public ImageCollection Images
		{
			get { return GetProperitesObject<ImageCollection>("Images"); }
		}

		public int GetImageIndex(string key)
		{
			// Resolves the key to an image first, then returns that image's position in the same
			// collection.
			return Images.Images.IndexOf(Images.Images[key]);
		}
		
		public SmartSource ConfigSource
		{
			get { return GetProperitesObject<SmartSource>("ConfigSource"); }
		}
	
		public TreeListNode CurrentNode
		{
			get { return GetProperitesObject<TreeListNode>("CurrentNode"); }
		}
	
		public SmartSource EnumParam
		{
			get { return GetProperitesObject<SmartSource>("EnumParam"); }
		}

		public SmartSource PythonParam
		{
			get { return GetProperitesObject<SmartSource>("PythonParam"); }
		}

		public SmartSource MetaParam
		{
			get { return GetProperitesObject<SmartSource>("MetaParam"); }
		}

		public SmartSource MetaParamColumns
		{
			get { return GetProperitesObject<SmartSource>("MetaParamColumns"); }
		}

		public SmartSource ColumnSource { 
			get { return GetProperitesObject<SmartSource>("ColumnSource"); } 
		}

		internal ReportDesignForm.NodeType CurrentType
		{
			// Requires CurrentNode to be set and its "FType" cell to hold a value that can be cast
			// to NodeType.
			get { return (ReportDesignForm.NodeType)CurrentNode["FType"]; }
		}

		public SmartSource ParamSource
		{
			get { return GetProperitesObject<SmartSource>("ParamSource"); }
		}

	}
}
