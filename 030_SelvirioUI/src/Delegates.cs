using Selvirio.Business;
using Selvirio.Business.Terminals;
using Furious.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// Declared in Selvirio.UI, so code in this namespace binds Action and Func to these, even with
    /// using System present.
    /// </summary>
    public delegate void Action<T>(T t1);

    public delegate void Action<T, T1>(T t1, T1 t2);

    public delegate void Action<T, T1, T2>(T t1, T1 t2, T2 t3);

    /// <summary>
    /// 业务发生时的回调.
    /// </summary>
    /// <param name="barcodeContext"></param>
    /// <param name="isTrans">关联事务否:根据barcode(门店到门店/或仓库到仓库)的的情况自动判定</param>
    public delegate void AfterAddbarcodeCallback(OperationResponse barcodeContext, bool isTrans);

    public delegate void AfterRemoveBarcodeCallback(OperationResponse barcodeContext);

    /// <summary>
    /// 业务发生时的回调.
    /// </summary>
    /// <param name="oldValue"></param>
    public delegate void BarcodeContextChangedCallback(OperationResponse oldValue);

    /// <summary>
    /// 业务发生时的回调
    /// </summary>
    /// <param name="oldValue"></param>
    public delegate void BarcodeDataChangedCallback(IgnoreCaseHashtable oldValue);

    /// <summary>
    /// 业务发生时的回调.
    /// </summary>
    /// <param name="currBarcodeContext"></param>
    /// <param name="srcBarcodeContext"></param>
    /// <param name="isTrans"></param>
    /// <param name="cancel"></param>
    public delegate void BeforeAddBarcodeCallback(OperationResponse currBarcodeContext, OperationResponse srcBarcodeContext, bool isTrans, ref bool cancel);

    public delegate void BeforeRemoveBarcodeCallback(OperationResponse barcodeContext);

    /// <summary>
    /// 页面初始化时Editor项的构成信息
    /// </summary>
    public struct BuildEditRowInfo
    {
        /// <summary>
        /// A struct: assigning or passing it copies every field, so changing a copy leaves the
        /// original untouched.
        /// </summary>
        public string Title;
        public InputType InputType;
        public int MaxWidth;
        public int MaxHeight;
        public EditorInfo Tag;
    }

    public delegate TResult Func<TResult>();

    public delegate TResult Func<T, TResult>(T t1);

    public delegate TResult Func<T, T1, TResult>(T t1, T1 t2);

    public delegate TResult Func<T, T1, T2, TResult>(T t1, T1 t2, T2 t3);

    /// <summary>
    /// cancel is passed by ref, so an assignment made by a handler is seen by the caller.
    /// </summary>
    public delegate void ManagerStatusChangingEventHandler(int oldStatus, int currStatus, ref bool cancel);
}
