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

        /// <summary>
        /// Mask of the desktop bits: 15 is 1|2|4|8, so it holds Desktop (1) and DesktopExtends (4).
        /// </summary>
        DesktopTypes = 15,

        Compact = 16,

        /// <summary>
        /// The Windows CE client's menu (030 MainForm): the compact root, whose functions load through the
        /// compact load adapters (T_LoadAdapter.FAdapterType 2) that window registers.
        /// </summary>
        Windows = Compact,

        /// <summary>
        /// Mask of the compact bits: 240 is 16|32|64|128, so it holds Compact (16). It shares no
        /// bit with DesktopTypes or SelvirioWeb (256).
        /// </summary>
        CompactTypes = 240,

        /// <summary>
        /// The desktop ERP client (030 AppClient MainForm) by its other name: Desktop.
        /// </summary>
        SelvirioErp = Desktop,

        /// <summary>
        /// The handheld client by its other name: Compact.
        /// </summary>
        SelvirioPhone = Compact,

        /// <summary>
        /// The web client: a bit of its own, outside the desktop and compact types.
        /// </summary>
        SelvirioWeb = 256,
    }

    /// <summary>
    /// The client bits of a function group's FType (T_FunctionalNode), the same bits as ClientType.
    /// </summary>
    public enum SelvirioFuncType
    {
        /// <summary>
        /// Same value as Compact, 16, so it falls inside CompactTypes.
        /// </summary>
        SelvirioFuncTypePhoneClient = ClientType.SelvirioPhone,
    }
}
