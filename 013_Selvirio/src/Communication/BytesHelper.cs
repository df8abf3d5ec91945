namespace Selvirio.Communication
{
    using System.CodeDom.Compiler;
    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public sealed class BytesHelper
    {
        public static void write(IceInternal.BasicStream os__, byte[] v__)
        {
            os__.writeByteSeq(v__);
        }

        public static byte[] read(IceInternal.BasicStream is__)
        {
            byte[] v__;
            v__ = is__.readByteSeq();
            return v__;
        }
    }
}
