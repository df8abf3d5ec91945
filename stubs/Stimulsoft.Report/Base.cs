// Stand-in for Stimulsoft.Base: the service base class, the attributes report components carry and the
// double-precision rectangle. Attributes only describe components to the designer; nothing reads them here.
using System;
using System.Collections.ObjectModel;

namespace Stimulsoft.Base
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiOrderAttribute : Attribute
    {
        public StiOrderAttribute(int position)
        {
            Position = position;
        }

        public int Position { get; private set; }
    }
}

namespace Stimulsoft.Base.Services
{
    /// <summary>A service the engine or designer can be given (report components are services).</summary>
    public abstract class StiService
    {
    }

    public class StiServiceContainer : Collection<StiService>
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StiToolboxAttribute : Attribute
    {
        public StiToolboxAttribute(bool visibility)
        {
            Visibility = visibility;
        }

        public bool Visibility { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StiServiceBitmapAttribute : Attribute
    {
        public StiServiceBitmapAttribute(Type type, string bitmapName)
        {
            Type = type;
            BitmapName = bitmapName;
        }

        public Type Type { get; private set; }

        public string BitmapName { get; private set; }
    }
}

namespace Stimulsoft.Base.Localization
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiCategoryAttribute : Attribute
    {
        public StiCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }
}

namespace Stimulsoft.Base.Serializing
{
    [Flags]
    public enum StiSerializeTypes
    {
        SerializeToCode = 1,
        SerializeToDesigner = 2,
        SerializeToSaveLoad = 4,
        SerializeToAll = SerializeToCode | SerializeToDesigner | SerializeToSaveLoad
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiSerializableAttribute : Attribute
    {
        public StiSerializableAttribute() : this(StiSerializeTypes.SerializeToAll)
        {
        }

        public StiSerializableAttribute(StiSerializeTypes serializeType)
        {
            SerializeType = serializeType;
        }

        public StiSerializeTypes SerializeType { get; private set; }
    }
}

namespace Stimulsoft.Base.Drawing
{
    public struct RectangleD
    {
        public static readonly RectangleD Empty = new RectangleD();

        public RectangleD(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double Left { get { return X; } }

        public double Top { get { return Y; } }
    }
}
