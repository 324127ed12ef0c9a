/*
 * Keeps incoming ByteArray packets in a first-in, first-out list behind one lock object, so one
 * thread can add packets while another reads the count, copies the head packet out and then
 * removes it.
 */
using System;
using System.Collections.Generic;
public class PkgMgr
{
    List<ByteArray> packets;
    public PkgMgr()
    {
        packets = new List<ByteArray>();
        lockObjectPackets = new object();
    }
    object lockObjectPackets;
    public void AddPkg(ByteArray stByteArray)
    {
        lock (lockObjectPackets)
        {
            packets.Add(stByteArray);
        }
    }
    public int GetPkgCount()
    {
        int iRet;
        lock (lockObjectPackets)
        {
            iRet = packets.Count;
        }
        return iRet;
    }
    /// <summary>
    /// Throws if the list is empty, so check GetPkgCount first; it leaves the packet in place, so
    /// PopPkg must follow once the copy is handled.
    /// </summary>
    public void PeekPkg(ByteArray stByteArray)
    {
        lock (lockObjectPackets)
        {
            stByteArray.WriteBytes(packets[0].Buffer, 0, packets[0].Buffer.Length);
        }
    }
    public void PopPkg()
    {
        lock (lockObjectPackets)
        {
            packets.RemoveAt(0);
        }
    }
    public void ClearPkg()
    {
        lock (lockObjectPackets)
        {
            packets.Clear();
        }
    }
}
