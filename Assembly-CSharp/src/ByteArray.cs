/*
 * Growable byte buffer that the network code fills with received bytes and reads packets from.
 * WriteBytes appends at the end; ReadInt reads a big-endian int at Postion and moves past it.
 * Buffer is a copy of every byte held, Length their count.
 */
using System;

public class ByteArray
{
    private byte[] data = new byte[0];
    private int length;

    public int Postion { get; set; }

    public int Length
    {
        get { return length; }
    }

    public byte[] Buffer
    {
        get
        {
            byte[] copy = new byte[length];
            System.Buffer.BlockCopy(data, 0, copy, 0, length);
            return copy;
        }
    }

    public void WriteBytes(byte[] buf)
    {
        WriteBytes(buf, 0, buf.Length);
    }

    public void WriteBytes(byte[] buf, int offset, int count)
    {
        if (length + count > data.Length)
        {
            Array.Resize(ref data, Math.Max(length + count, data.Length * 2));
        }
        System.Buffer.BlockCopy(buf, offset, data, length, count);
        length += count;
    }

    public int ReadInt()
    {
        if (Postion + 4 > length)
        {
            throw new IndexOutOfRangeException("ReadInt past the end of the buffer");
        }
        int value = (data[Postion] << 24) | (data[Postion + 1] << 16) | (data[Postion + 2] << 8) | data[Postion + 3];
        Postion += 4;
        return value;
    }
}
