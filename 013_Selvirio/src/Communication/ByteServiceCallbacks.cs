namespace Selvirio.Communication
{
    [System.CodeDom.Compiler.GeneratedCode("slice2cs", "3.6.1")]
    public delegate void Callback_ByteServiceCenter_Cast();

    [System.CodeDom.Compiler.GeneratedCode("slice2cs", "3.6.1")]
    public delegate void Callback_ByteServiceCenter_CastFor();

    [System.CodeDom.Compiler.GeneratedCode("slice2cs", "3.6.1")]
    public delegate void Callback_ByteServiceCenter_Forward(byte[] ret__);

    [System.CodeDom.Compiler.GeneratedCode("slice2cs", "3.6.1")]
    public delegate void Callback_ByteServiceCenter_ForwardOneway();

    [System.CodeDom.Compiler.GeneratedCode("slice2cs", "3.6.1")]
    public delegate void Callback_ByteServiceCenter_Register();

    [System.CodeDom.Compiler.GeneratedCode("slice2cs", "3.6.1")]
    public delegate void Callback_ByteServiceCenter_Unregister();

    [System.CodeDom.Compiler.GeneratedCode("slice2cs", "3.6.1")]
    public delegate void Callback_ByteServicePortal_Invoke(byte[] ret__);

    [System.CodeDom.Compiler.GeneratedCode("slice2cs", "3.6.1")]
    public delegate void Callback_ByteServicePortal_InvokeOneway();
}
