/*
 * Declares the three connection states and the callback contract through which a NetConnector
 * reports status changes and passes on received bytes.
 */
using System.Net.Sockets;
using System.IO.Compression;

/// <summary>
/// 网络连接状态
/// </summary>
public enum NetConnectionStatus
{
    /// <summary>
    /// 连接关闭
    /// </summary>
    NET_CONNECTION_STATUS_DISCONNECTED,
    /// <summary>
    /// 连接中
    /// </summary>
    NET_CONNECTION_STATUS_CONNECTING,
    /// <summary>
    /// 已连接
    /// </summary>
    NET_CONNECTION_STATUS_CONNECTED,
}


/// <summary>
/// 网络回调接口
/// </summary>
public interface INetCallback
{
    /// <summary>
    /// DISCONNECTED is the first member, value 0, and therefore the enum's default.
    /// </summary>
    void OnStatus(NetConnector connector, NetConnectionStatus state);
    void OnRecv(NetConnector connector, byte[] buffer);
}
