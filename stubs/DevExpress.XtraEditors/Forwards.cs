// Stand-in for DevExpress's DevExpress.XtraEditors assembly: the editors a label function's config names by that
// assembly (TextEdit, SpinEdit, DateEdit) forwarded to the DevExpress stand-in (DevExpress.WinForms).
using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(DevExpress.XtraEditors.TextEdit))]
[assembly: TypeForwardedTo(typeof(DevExpress.XtraEditors.SpinEdit))]
[assembly: TypeForwardedTo(typeof(DevExpress.XtraEditors.DateEdit))]
