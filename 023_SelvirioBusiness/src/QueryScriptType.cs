namespace Selvirio.Business
{
    /// <summary>
    /// How a barcode query's "QueryScriptValue" argument is read (written from its callers: 030 LoginForm
    /// sends SQLText with SQL text; 001 StandardPhysicalCount2 sends the same kind of query as 2).
    /// </summary>
    public enum QueryScriptType : int
    {
        SQLText = 2
    }

    /// <summary>
    /// The name 001's stock-transfer screen gives the same argument value ("QueryScriptType").
    /// </summary>
    public static class BarcodeQueryType
    {
        public const int Sql = (int)QueryScriptType.SQLText;
    }
}
