/*
 * Encodes integers and length prefixes into a CBytesBuffer and decodes them back. readsize and
 * writesize build a variable-length prefix on top of the fixed-width helpers, so a reader must
 * call readsize wherever the writer called writesize.
 */
using System;

/**
 * CBytesBuffer 的数值读写; 字节序为本机序 (BitConverter), 与 CLuaGlobalBufferFilter 一致.
 * 数据不足时读出 0.
 */
public static class CBufferFilter
{
    public static byte readuint8(CBytesBuffer buf)
    {
        byte b;
        buf.read(out b);
        return b;
    }

    public static ushort readuint16(CBytesBuffer buf)
    {
        byte[] data;
        // On a short buffer, read returns false without consuming anything, so the result is 0 and
        // the bytes stay unread.
        return buf.read(out data, 2) ? BitConverter.ToUInt16(data, 0) : (ushort)0;
    }

    public static uint readuint32(CBytesBuffer buf)
    {
        byte[] data;
        return buf.read(out data, 4) ? BitConverter.ToUInt32(data, 0) : 0;
    }

    public static void writeuint8(CBytesBuffer buf, byte value)
    {
        buf.write(value);
    }

    public static void writeuint16(CBytesBuffer buf, ushort value)
    {
        buf.write(BitConverter.GetBytes(value), 2);
    }

    public static void writeuint32(CBytesBuffer buf, uint value)
    {
        buf.write(BitConverter.GetBytes(value), 4);
    }

    // 长度前缀: <255 一字节; <65535 为 FF + uint16; 否则 FF FF FF + uint32
    public static int readsize(CBytesBuffer buf)
    {
        uint size = readuint8(buf);
        // For example, 300 is written as FF followed by uint16 300, three bytes in all; here 255
        // is read, then 300, and decoding stops.
        if (size >= 255)
        {
            size = readuint16(buf);
            if (size >= 65535)
                size = readuint32(buf);
        }
        return (int)size;
    }

    public static void writesize(CBytesBuffer buf, int size)
    {
        if (size < 255)
        {
            writeuint8(buf, (byte)size);
        }
        else if (size < 65535)
        {
            // A size of exactly 255 also takes this branch, so a leading FF byte always means a
            // wider size follows.
            writeuint8(buf, 255);
            writeuint16(buf, (ushort)size);
        }
        else
        {
            buf.write(new byte[] { 255, 255, 255 }, 3);
            writeuint32(buf, (uint)size);
        }
    }
}
