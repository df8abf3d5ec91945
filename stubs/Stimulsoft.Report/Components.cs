// Stand-in for Stimulsoft.Report.Components and Stimulsoft.Report.Events: the component classes a custom
// report component derives from. Render gives a rendered copy of the component with its text taken as is
// (expressions are not evaluated); Paint raises Painting and draws nothing of its own.
using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    public interface IStiShift
    {
    }

    public interface IStiGrowToHeight
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class StiContextToolAttribute : Attribute
    {
        public StiContextToolAttribute(Type contextTool)
        {
            ContextTool = contextTool;
        }

        public Type ContextTool { get; private set; }
    }

    public class StiPage
    {
        public StiPage()
        {
            Zoom = 1;
        }

        public double Zoom { get; set; }
    }

    public abstract class StiComponent : StiService
    {
        protected StiComponent(RectangleD rect)
        {
            ClientRectangle = rect;
            Page = new StiPage();
        }

        public RectangleD ClientRectangle { get; set; }

        public StiPage Page { get; set; }

        public bool IsRendered { get; private set; }

        public virtual string LocalizedCategory
        {
            get { return string.Empty; }
        }

        public virtual int ToolboxPosition
        {
            get { return 0; }
        }

        public event EventHandler<StiPaintEventArgs> Painting;

        /// <summary>Gives a rendered copy of this component.</summary>
        public virtual StiComponent Render()
        {
            var copy = (StiComponent)MemberwiseClone();
            copy.IsRendered = true;
            return copy;
        }

        public virtual void Paint(StiPaintEventArgs e)
        {
            InvokePainting(this, e);
        }

        protected void InvokePainting(StiComponent sender, StiPaintEventArgs e)
        {
            var handler = Painting;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Both arguments are ignored in this stub, which gives ClientRectangle as it is;
        /// Stimulsoft instead converts the rectangle to hundredths of an inch and scales it by the
        /// page's zoom when these flags ask for it.
        /// </summary>
        public RectangleD GetPaintRectangle(bool convertToHInches, bool convertByZoom)
        {
            return ClientRectangle;
        }
    }

    public class StiExpression
    {
        public StiExpression(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
    }

    public class StiText : StiComponent
    {
        public StiText(RectangleD rect, string text) : base(rect)
        {
            Text = new StiExpression(text);
        }

        public StiExpression Text { get; set; }

        /// <summary>The text's value once rendered.</summary>
        public string TextValue { get; set; }

        public override StiComponent Render()
        {
            var copy = (StiText)base.Render();
            copy.Text = new StiExpression(Text.Value);
            copy.TextValue = Text.Value;
            return copy;
        }
    }
}

namespace Stimulsoft.Report.Events
{
    public class StiPaintEventArgs : EventArgs
    {
        public StiPaintEventArgs(Graphics graphics, RectangleD clipRectangle)
        {
            Graphics = graphics;
            ClipRectangle = clipRectangle;
        }

        public Graphics Graphics { get; private set; }

        public RectangleD ClipRectangle { get; private set; }

        public bool Cancel { get; set; }
    }
}
