/*
 * Limits the designer's sizing handles for the expression panel, so it can be moved and stretched
 * horizontally but not resized vertically.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace Selvirio.UI.AdvancedQuery
{
	/// <summary>
	/// 用于QueryExpressionPanel的设计时行为
	/// </summary>
	public class ExpressionEditorPanelDesigner: ControlDesigner
	{
		private const SelectionRules rules = SelectionRules.Visible | 
			SelectionRules.Moveable | 
			SelectionRules.LeftSizeable | 
			SelectionRules.RightSizeable;
		public override SelectionRules SelectionRules
		{
			get {return rules;}
		}
	}
}
