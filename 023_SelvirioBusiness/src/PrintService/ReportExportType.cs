namespace Selvirio.Business.PrintService
{
    /// <summary>
    /// Pdf is zero, so an unset export type means Pdf.
    /// </summary>
    public enum ReportExportType
    {
        /// <summary>
        /// 可移植文档格式
        /// </summary>
        Pdf = 0,

        /// <summary>
        /// 联合图象专家组
        /// </summary>
        Jpeg = 1,

        /// <summary>
        /// 标签图象文件格式
        /// </summary>
        Tiff = 2
    }
}
