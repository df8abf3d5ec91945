// Stand-in for ZeroC Ice's Identity, Current, OperationMode and FormatType.
using System.Collections.Generic;

namespace Ice
{
    public class Identity
    {
        public string name;
        public string category;

        public Identity()
        {
            name = "";
            category = "";
        }

        public Identity(string name, string category)
        {
            this.name = name ?? "";
            this.category = category ?? "";
        }

        public override bool Equals(object other)
        {
            var o = other as Identity;
            return o != null && o.name == name && o.category == category;
        }

        public override int GetHashCode()
        {
            return (name ?? "").GetHashCode() * 31 + (category ?? "").GetHashCode();
        }

        public static void write__(IceInternal.BasicStream os__, Identity v__)
        {
            os__.writeString(v__ == null ? "" : v__.name);
            os__.writeString(v__ == null ? "" : v__.category);
        }

        public static Identity read__(IceInternal.BasicStream is__)
        {
            var name = is__.readString();
            return new Identity(name, is__.readString());
        }
    }

    /// <summary>What a servant learns about the request it is dispatching.</summary>
    public sealed class Current
    {
        public ObjectAdapter adapter;
        public Connection con;
        public Identity id;
        public string facet;
        public string operation;
        public Dictionary<string, string> ctx;
        public int requestId;
    }

    /// <summary>
    /// Ice also defines Idempotent, which this stub lacks.
    /// </summary>
    public enum OperationMode
    {
        Normal,
        Nonmutating
    }

    /// <summary>
    /// Ice also has CompactFormat and SlicedFormat; only DefaultFormat exists here.
    /// </summary>
    public enum FormatType
    {
        DefaultFormat
    }
}
