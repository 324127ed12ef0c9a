/*
 * Keeps one TCP client connection and turns its byte stream into whole packets for the main
 * thread. ConnectAsync opens an IPv4 socket and starts a three-second connect timeout.
 * OnConnectCallBack and OnRecvCallBack run on socket callback threads; they append received bytes
 * to byteArray, and SplitPackets cuts those bytes into packets queued in pkgMgr. Update reads
 * UnityEngine.Time, so it runs on the main thread, where it advances the timer, passes at most one
 * queued packet to the INetCallback, and reports status changes that other threads flagged in
 * syncStatusToMainThread. SendData puts a 16-byte PkgHeadCS header in front of a body and sends it
 * asynchronously.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.IO.Compression;


public class NetConnector
{
	public NetConnector(INetCallback callback)
	{
		this.netCallback = callback;
		// Field initializers run before this body, so the receive buffer gets recvBufferSize bytes
		// (8388608). Every BeginReceive reuses this one buffer.
		this.recvBuffer = new byte[this.recvBufferSize];
		this.byteArray = new ByteArray();
		this.pkgMgr = new PkgMgr();
	}

	~NetConnector()
	{
		this.netCallback = null;
		this.connectTimeoutTimer = null;
		this.Close();
	}

	public void Close()
	{
		// The finally runs even if Socket.Close throws, so afterwards socket is null and the
		// status is DISCONNECTED. Close pushes no status itself; callers raise
		// syncStatusToMainThread when Update should report it.
		try
		{
			if (this.socket != null)
			{
				this.socket.Close();
			}
		}
		finally
		{
			this.socket = null;
			this.connectionStatus = NetConnectionStatus.NET_CONNECTION_STATUS_DISCONNECTED;
		}
	}

	public void Update()
	{
		if (this.connectTimeoutTimer != null)
		{
			this.connectTimeoutTimer.Update(UnityEngine.Time.deltaTime);
		}
		if (this.netCallback != null)
		{
			int pkgCount = this.pkgMgr.GetPkgCount();
			// Delivery is capped at one packet per call, so five packets split from one read reach
			// the callback over five calls of Update.
			if (pkgCount >= 1)
			{
				pkgCount = 1;
			}
			for (int i = 0; i < pkgCount; i++)
			{
				ByteArray pkg = new ByteArray();
				try
				{
					// PopPkg runs even when PeekPkg throws, so a packet that cannot be read still
					// leaves the queue instead of blocking it on every call.
					this.pkgMgr.PeekPkg(pkg);
				}
				catch (Exception ex)
				{
					DebugLog.LogError("connector 抛出异常 " + ex);
				}
				this.pkgMgr.PopPkg();
				try
				{
					this.netCallback.OnRecv(this, pkg.Buffer);
				}
				catch (Exception ex)
				{
					DebugLog.LogError("connector OnRecv 抛出异常 " + ex);
				}
			}
		}
		// Callback threads only raise this flag, and the current status goes to OnStatus here. If
		// several changes happen between two calls, only the latest one is reported.
		if (this.syncStatusToMainThread)
		{
			this.syncStatusToMainThread = false;
			if (this.netCallback != null)
			{
				this.netCallback.OnStatus(this, this.connectionStatus);
			}
		}
	}

	public bool ConnectAsync(string host = "", int port = 0)
	{
		if (this.connectionStatus == NetConnectionStatus.NET_CONNECTION_STATUS_CONNECTING)
		{
			return true;
		}
		this.Close();
		// When called with the defaults, the previous host and port are kept, so a reconnect
		// repeats the last target. Both must be given for either to change.
		if (host != "" && port != 0)
		{
			this.hostIP = host;
			this.hostPort = port;
		}
		this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		try
		{
			// The timer exists before BeginConnect, so a connect that hangs is closed by
			// OnConnectTimeout after connectTimeoutTime (3) seconds.
			this.connectTimeoutTimer = new UpdateTimer(this.connectTimeoutTime);
			this.connectTimeoutTimer.tick += this.OnConnectTimeout;
			this.connectTimeoutTimer.parameter1 = this;
			this.connectTimeoutTimer.Start();
			this.connectionStatus = NetConnectionStatus.NET_CONNECTION_STATUS_CONNECTING;
			this.socket.BeginConnect(this.hostIP, this.hostPort, new AsyncCallback(this.OnConnectCallBack), this);
		}
		catch (Exception ex)
		{
			// A failure raised synchronously here is reported to the callback at once on the
			// calling thread. Failures on callback threads go through syncStatusToMainThread
			// instead.
			DebugLog.LogError("connector ConnectAsync 抛出异常 " + ex);
			this.connectTimeoutTimer.Stop();
			this.connectTimeoutTimer.tick -= this.OnConnectTimeout;
			this.connectTimeoutTimer = null;
			this.connectionStatus = NetConnectionStatus.NET_CONNECTION_STATUS_DISCONNECTED;
			if (this.netCallback != null)
			{
				this.netCallback.OnStatus(this, this.connectionStatus);
			}
			return false;
		}
		return true;
	}

	private void OnConnectTimeout(object sender)
	{
		// After the timer is dropped, Close nulls socket, so a late OnConnectCallBack finds no
		// socket and skips EndConnect. The flag then makes Update report DISCONNECTED.
		this.connectTimeoutTimer.tick -= this.OnConnectTimeout;
		this.connectTimeoutTimer.Stop();
		this.connectTimeoutTimer = null;
		this.Close();
		this.syncStatusToMainThread = true;
	}

	private void OnConnectCallBack(IAsyncResult asyncResult)
	{
		NetConnector netConnector = (NetConnector)asyncResult.AsyncState;
		// The timeout is removed before the result is examined, so a connect that finishes in time
		// can no longer be closed by OnConnectTimeout.
		if (netConnector.connectTimeoutTimer != null)
		{
			netConnector.connectTimeoutTimer.tick -= this.OnConnectTimeout;
			netConnector.connectTimeoutTimer.Stop();
			netConnector.connectTimeoutTimer = null;
		}
		try
		{
			if (netConnector.socket != null)
			{
				netConnector.socket.EndConnect(asyncResult);
				netConnector.connectionStatus = NetConnectionStatus.NET_CONNECTION_STATUS_CONNECTED;
				netConnector.syncStatusToMainThread = true;
				netConnector.socket.BeginReceive(this.recvBuffer, 0, this.recvBufferSize, SocketFlags.None, new AsyncCallback(this.OnRecvCallBack), this);
			}
		}
		catch (Exception ex)
		{
			netConnector.connectionStatus = NetConnectionStatus.NET_CONNECTION_STATUS_DISCONNECTED;
			netConnector.syncStatusToMainThread = true;
			DebugLog.LogError("connector OnConnectCallBack 抛出异常 " + ex);
		}
	}

	private void OnRecvCallBack(IAsyncResult asyncResult)
	{
		NetConnector netConnector = (NetConnector)asyncResult.AsyncState;
		// Once Close has run, the callback exits here without re-arming the receive and without
		// raising the status flag.
		if (netConnector == null || netConnector.socket == null || !netConnector.socket.Connected)
		{
			return;
		}
		try
		{
			int received = netConnector.socket.EndReceive(asyncResult);
			// EndReceive returning zero bytes means the peer closed the connection.
			if (received == 0)
			{
				this.Close();
				netConnector.syncStatusToMainThread = true;
			}
			else
			{
				// The bytes are copied out because the BeginReceive below overwrites recvBuffer.
				byte[] data = new byte[received];
				Buffer.BlockCopy(this.recvBuffer, 0, data, 0, received);
				this.byteArray.WriteBytes(data);
				this.SplitPackets();
				netConnector.socket.BeginReceive(this.recvBuffer, 0, this.recvBufferSize, SocketFlags.None, new AsyncCallback(this.OnRecvCallBack), this);
			}
		}
		catch (ObjectDisposedException ex)
		{
			DebugLog.LogError("connector OnRecvCallBack ObjectDisposedException 抛出异常 " + ex);
			this.Close();
			netConnector.syncStatusToMainThread = true;
		}
		catch (Exception ex)
		{
			DebugLog.LogError("connector OnRecvCallBack 抛出异常 " + ex);
			this.Close();
			netConnector.syncStatusToMainThread = true;
		}
	}

	/// <summary>
	/// Cuts every whole packet out of byteArray through recursion and keeps a partial tail for the
	/// next read. Example: with 40 bytes buffered and a leading length of 24, a 16-byte header and
	/// an 8-byte body are queued, and the remaining 16 bytes become the new byteArray for the
	/// recursive call. A length below 16 throws, and that exception reaches OnRecvCallBack's catch,
	/// which closes the connection.
	/// </summary>
	public void SplitPackets()
	{
		if (this.byteArray.Length < 4)
		{
			return;
		}
		this.pkgDataSize = this.byteArray.ReadInt();
		if (this.pkgDataSize < new PkgHeadCS().GetPkgHeadLength())
		{
			throw new InvalidDataException("invalid packet length " + this.pkgDataSize);
		}
		if (this.pkgDataSize > this.byteArray.Length)
		{
			// Resetting Postion undoes the ReadInt, so the same length is read again once more
			// bytes arrive.
			this.byteArray.Postion = 0;
			return;
		}
		PkgHeadCS pkgHeadCS = new PkgHeadCS();
		MemoryStream st = new MemoryStream(this.byteArray.Buffer);
		NetConnector.BytesToStruct(ref pkgHeadCS, st);
		pkgHeadCS.ToHostOrder();
		ByteArray pkg = new ByteArray();
		int pkgHeadLength = pkgHeadCS.GetPkgHeadLength();
		MemoryStream memoryStream = new MemoryStream();
		// The header is written back in host order, so NetHandler.OnRecv can parse the queued
		// packet with BytesToStruct and no byte swap.
		NetConnector.StructToBytes(pkgHeadCS, memoryStream);
		pkg.WriteBytes(memoryStream.GetBuffer(), 0, pkgHeadLength);
		pkg.WriteBytes(this.byteArray.Buffer, pkgHeadLength, this.pkgDataSize - pkgHeadLength);
		// The -4 matches the four bytes ReadInt consumed, so Postion lands on the first byte after
		// this packet (24 in the example).
		this.byteArray.Postion += this.pkgDataSize - 4;
		ByteArray rest = new ByteArray();
		// The leftover bytes move to a new ByteArray, so the next packet again starts at offset 0,
		// where the header parsing above reads it.
		rest.WriteBytes(this.byteArray.Buffer, this.byteArray.Postion, this.byteArray.Buffer.Length - this.byteArray.Postion);
		this.byteArray = rest;
		this.pkgMgr.AddPkg(pkg);
		this.SplitPackets();
	}

	public bool SendData(int id, MemoryStream protoStream)
	{
		if (this.connectionStatus != NetConnectionStatus.NET_CONNECTION_STATUS_CONNECTED)
		{
			return false;
		}
		try
		{
			PkgHeadCS pkgHeadCS = new PkgHeadCS
			{
				m_iCmd = id,
				m_uDataLen = (uint)protoStream.Length
			};
			// The total length counts both header and body, so a 10-byte body gives 26.
			pkgHeadCS.m_uTotalLen = (uint)pkgHeadCS.GetPkgHeadLength() + (uint)protoStream.Length;
			pkgHeadCS.m_uFlags = 0u;
			// On a little-endian host, this swap followed by BinaryWriter's little-endian writes
			// puts each field on the wire in big-endian order. SplitPackets reverses this with
			// ToHostOrder.
			pkgHeadCS.ToNetworkOrder();
			MemoryStream memoryStream = new MemoryStream();
			NetConnector.StructToBytes(pkgHeadCS, memoryStream);
			memoryStream.Write(protoStream.ToArray(), 0, (int)protoStream.Length);
			this.socket.BeginSend(memoryStream.ToArray(), 0, (int)memoryStream.Length, SocketFlags.None, new AsyncCallback(this.OnSendCallBack), this);
		}
		catch (Exception ex)
		{
			DebugLog.LogError("connector SendData 抛出异常 " + ex);
			this.Close();
			return false;
		}
		return true;
	}

	private void OnSendCallBack(IAsyncResult asyncResult)
	{
		NetConnector netConnector = (NetConnector)asyncResult.AsyncState;
		try
		{
			// A send that reports zero bytes or throws is treated as a lost connection: the socket
			// is closed and Update reports DISCONNECTED.
			if (netConnector.socket != null && netConnector.socket.EndSend(asyncResult) <= 0)
			{
				this.Close();
				netConnector.syncStatusToMainThread = true;
			}
		}
		catch (Exception ex)
		{
			DebugLog.LogError("connector SendData 抛出异常 " + ex);
			this.Close();
			netConnector.syncStatusToMainThread = true;
		}
	}

	/// <summary>
	/// Writes 16 bytes in the order TotalLen, Cmd, DataLen, Flags, using BinaryWriter's
	/// little-endian encoding. The caller handles byte order through PkgHeadCS.
	/// </summary>
	public static void StructToBytes(PkgHeadCS stHead, MemoryStream stStream)
	{
		BinaryWriter binaryWriter = new BinaryWriter(stStream);
		binaryWriter.Write(stHead.m_uTotalLen);
		binaryWriter.Write(stHead.m_iCmd);
		binaryWriter.Write(stHead.m_uDataLen);
		binaryWriter.Write(stHead.m_uFlags);
	}

	/// <summary>
	/// Reads 16 bytes from the stream's current position in the same field order. A shorter stream
	/// throws EndOfStreamException.
	/// </summary>
	public static void BytesToStruct(ref PkgHeadCS stHead, MemoryStream stStream)
	{
		BinaryReader binaryReader = new BinaryReader(stStream);
		stHead.m_uTotalLen = binaryReader.ReadUInt32();
		stHead.m_iCmd = binaryReader.ReadInt32();
		stHead.m_uDataLen = binaryReader.ReadUInt32();
		stHead.m_uFlags = binaryReader.ReadUInt32();
	}

	public Socket Socket
	{
		get
		{
			return this.socket;
		}
	}

	public string HostIP
	{
		get
		{
			return this.hostIP;
		}
	}

	public int HostPort
	{
		get
		{
			return this.hostPort;
		}
	}

	private Socket socket;

	private string hostIP = "";

	private int hostPort;

	private NetConnectionStatus connectionStatus;

	private bool syncStatusToMainThread;

	private INetCallback netCallback;

	private UpdateTimer connectTimeoutTimer;

	private float connectTimeoutTime = 3f;

	private int recvBufferSize = 8388608;

	private byte[] recvBuffer;

	private ByteArray byteArray;

	/// <summary>
	/// Packets are added on the receive thread by SplitPackets and taken out on the main thread by
	/// Update.
	/// </summary>
	private PkgMgr pkgMgr;

	/// <summary>
	/// Total length of the packet at the head of byteArray, header included.
	/// </summary>
	private int pkgDataSize;
}

/*
 * Declares the three connection states and the callback contract through which a NetConnector
 * reports status changes and passes on received bytes.
 */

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
