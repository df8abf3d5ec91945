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
}
