using Furious.Common;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// PublicTemplate is zero, so an unset template type reads as public.
    /// </summary>
    public enum ReportTemplateType:int
    {
        PublicTemplate = 0,
        PrivateTemplate = 1,
        Barcode = 2,
        StiDotmatrixReport = 3,
        // The names the print-preview callers use for the published (schema-mapped) template.
        Normal = PublicTemplate,
        Simple = PublicTemplate,
        ServerTemplate = PublicTemplate
    }
}
