namespace Selvirio.UI
{
    /// <summary>
    /// Written for the build from its caller (SourceTableForm keys an image per kind, "MetadataSubNode" + number):
    /// the kinds of metadata sub nodes.
    /// </summary>
    internal enum MetadataSubNode
    {
        Manage,
        BusinessReport,
        View,
        ViewQuery
    }
}
