namespace Selvirio.AutoUpdate
{
    //自动更新服务端命令
    public enum AutoUpdateCommand : byte
    {
        //关闭连接
        Command_ShutDown = 0,

        //获得更新的文件列表 
        Command_GetUpdateInfos = 2,

        //获得文件
        Command_GetUpdateFile = 3,

        //是否可以进行更新
        Command_GetCanDownUpdate = 4,

        //是否可以提交更新
        Command_GetCanSumbitUpdate = 5,

        //提交更新
        Command_SumbitUpdate = 6,
    }
}
