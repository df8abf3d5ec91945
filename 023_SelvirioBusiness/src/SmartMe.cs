using System.Data;

namespace Selvirio.Business
{
    public delegate void ActionHandler(object sender,ActionEventArgs e);

    public interface IAdapterCreator
    {
        void CreateAdapter();
    }

    public interface IBarcodeFormHelper : IFormHelper
    {
        bool SpliteRecord(DataRowView record);

        bool UpdateSelectRecord(DataRowView rowView, string fieldName, object value);

        void CopyRowFromQuery(DataRowView rowView, DataRowView queryRow);
    }

    public enum AdapterType
    {
        AssemblyType,
        RemoteProxy,
        PythonFile
    }


    public enum ClientType
    {
        Desktop = 1,

        DesktopExtends = 4,

        DesktopTypes = 15,

        Compact = 16,

        CompactTypes = 240,
    }
}
