namespace Selvirio.Communication
{
    using System.CodeDom.Compiler;
    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public sealed class StringsHelper
    {
        public static void write(IceInternal.BasicStream os__, string[] v__)
        {
            os__.writeStringSeq(v__);
        }

        public static string[] read(IceInternal.BasicStream is__)
        {
            string[] v__;
            v__ = is__.readStringSeq();
            return v__;
        }
    }
}
