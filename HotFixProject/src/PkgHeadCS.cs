/*
 * Describes the 16-byte packet header, made of four 32-bit fields, and converts it between host
 * and network byte order.
 */
using System.Net;


public class PkgHeadCS
{
	public int GetPkgHeadLength()
	{
		return 16;
	}

	public void ToNetworkOrder()
	{
		// Unsigned fields pass through int for the swap, and the casts keep the bit pattern.
		this.m_uTotalLen = (uint)IPAddress.HostToNetworkOrder((int)this.m_uTotalLen);
		this.m_iCmd = IPAddress.HostToNetworkOrder(this.m_iCmd);
		this.m_uDataLen = (uint)IPAddress.HostToNetworkOrder((int)this.m_uDataLen);
		this.m_uFlags = (uint)IPAddress.HostToNetworkOrder((int)this.m_uFlags);
	}

	public void ToHostOrder()
	{
		// Reverses ToNetworkOrder; on a big-endian host both leave the values unchanged.
		this.m_uTotalLen = (uint)IPAddress.NetworkToHostOrder((int)this.m_uTotalLen);
		this.m_iCmd = IPAddress.NetworkToHostOrder(this.m_iCmd);
		this.m_uDataLen = (uint)IPAddress.NetworkToHostOrder((int)this.m_uDataLen);
		this.m_uFlags = (uint)IPAddress.NetworkToHostOrder((int)this.m_uFlags);
	}

	/// <summary>
	/// Header plus body length; m_uDataLen holds the body length alone.
	/// </summary>
	public uint m_uTotalLen;

	public int m_iCmd;

	public uint m_uDataLen;

	public uint m_uFlags;
}
