/*
 * Declares the members called on objects that AppExpendLoader registers for the "cooperationApp"
 * key: source functional lists, capability flags, WinForms UI factories and per-function settings.
 */
namespace LabelCloud.Business.AppPlugs
{
    using Selvirio.Common;

    using System.Collections.Generic;
    using System.Windows.Forms;

    public interface ICooperationAppExpend
    {
        IList<IgnoreCaseHashtable> GetParterSourceFunctional();

        bool GetIsSuportEditSource();

        bool GetIsSuportNewSource();

        /// <summary>
        /// Both factories return System.Windows.Forms types, so implementers depend on WinForms.
        /// </summary>
        Form CreateSourceWizardForm();

        bool GetIsSuportAutoPostExconfig();

        UserControl CreateAutoPostExconfigControl();

        IgnoreCaseHashtable GetFunctionalSetting(string funcNum);

        // 获取主机端指定功能的执行方式
        string GetMyLabelFunctionalRunType(string funcNum);

        // 获取主机端指定功能的权限配置
        IgnoreCaseHashtable GetMyLabelFunctionalPermiession(string funcNum);

        // 获取供应端指定功能的执行方式
        string GetSupplierFunctionalRunType(string funcNum);

        // 获取供应端指定功能的权限配置
        IgnoreCaseHashtable GetSupplierFunctionalPermiession(string funcNum);
    }
}
