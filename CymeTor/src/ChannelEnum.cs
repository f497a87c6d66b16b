/*
 * Lists three channel kinds, with short aliases Ipc, Tcp and Http sharing their values.
 */
namespace CymeTor
{
    /// <summary>
    /// 供外部使用
    /// </summary>
    public enum ChannelEnum
    {
        IpcChannel = 0,
        TcpChannel = 1,
        HttpChannel = 2,
        Ipc = IpcChannel, Tcp = TcpChannel, Http = HttpChannel
    }
}
