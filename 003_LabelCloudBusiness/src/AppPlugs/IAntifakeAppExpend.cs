/*
 * Declares the members called on objects that AppExpendLoader registers for the "antifakeApp" key;
 * most take a function number and return a string or an IgnoreCaseHashtable.
 */
namespace LabelCloud.Business.AppPlugs
{
    using Selvirio.Common;

    using System.Collections.Generic;

    public interface IAntifakeAppExpend
    {
        IList<IgnoreCaseHashtable> GetAntiFakeSourceFunctional();

        string GetAntiFakeFunctionRunType(string funcNum);

        string GetAntiFakeModuleKey();

        IgnoreCaseHashtable GetAntiFakePermission(string funcNum);
        
        IgnoreCaseHashtable GetFunctionalSetting(string funcNum);
    }
}
