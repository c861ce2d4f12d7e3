/*
 * A growable byte queue. Writes append at m_write; reads and popBytes advance m_read; the unread
 * data lies between the two. reserve makes room by sliding that data to the front or reallocating,
 * so positions in m_data change across writes.
 */
using System;

/**
 * 字节缓冲: 尾部写入, 头部读出 (读过的字节丢弃).
 * 以对象身份作字典键, 故不重载 Equals.
 */
public class CBytesBuffer
{
    byte[] m_data;
    int m_read = 0;     // 读指针
    int m_write = 0;    // 写指针

    public CBytesBuffer() : this(256)
    {
    }

    public CBytesBuffer(int capacity)
    {
        // A non-positive capacity falls back to 16, so copying an empty buffer still gets a usable
        // array.
        m_data = new byte[capacity > 0 ? capacity : 16];
    }

    // 复制另一缓冲中未读的数据
    public CBytesBuffer(CBytesBuffer copy) : this(copy.getSize())
    {
        write(copy.m_data, copy.m_read, copy.getSize());
    }

    // 未读字节数
    public int getSize() { return m_write - m_read; }
    public int Length { get { return getSize(); } }
    public int DataSize { get { return getSize(); } }

    // 从读指针起的未读数据 (拷贝)
    public byte[] Buffer { get { return getRawData(); } }

    public byte[] getRawData()
    {
        byte[] ret = new byte[getSize()];
        Array.Copy(m_data, m_read, ret, 0, ret.Length);
        return ret;
    }

    // 返回值为 0 (Lua 调用直接把它作为返回值个数)
    public int write(byte b)
    {
        reserve(1);
        m_data[m_write++] = b;
        return 0;
    }

    public int write(byte[] data, int len)
    {
        return write(data, 0, len);
    }

    int write(byte[] data, int offset, int len)
    {
        if (data == null || len <= 0)
            return 0;
        // len is clipped to what data holds after offset, so asking for too many bytes writes only
        // the available ones.
        len = Math.Min(len, data.Length - offset);
        reserve(len);
        Array.Copy(data, offset, m_data, m_write, len);
        m_write += len;
        return 0;
    }

    // 读一个字节, 无数据时 b = 0 并返回 false
    public bool read(out byte b)
    {
        if (getSize() < 1)
        {
            b = 0;
            return false;
        }
        b = m_data[m_read++];
        return true;
    }

    // 读 len 个字节, 数据不足时 data = null 且不消耗
    public bool read(out byte[] data, int len)
    {
        if (len < 0 || len > getSize())
        {
            data = null;
            return false;
        }
        data = new byte[len];
        Array.Copy(m_data, m_read, data, 0, len);
        m_read += len;
        return true;
    }

    // 丢弃头部 n 个字节
    public void popBytes(int n)
    {
        // n is clamped to the unread count, and once everything is consumed both pointers return
        // to 0 so later writes start at the front.
        m_read += Math.Max(0, Math.Min(n, getSize()));
        if (m_read == m_write)
            m_read = m_write = 0;
    }

    // 整理: 丢掉已读部分, 容量收缩到数据大小
    public void pack()
    {
        // The new array is at least 16 bytes, so packing an empty buffer still leaves room to
        // write.
        byte[] data = new byte[Math.Max(getSize(), 16)];
        Array.Copy(m_data, m_read, data, 0, getSize());
        m_write = getSize();
        m_read = 0;
        m_data = data;
    }

    public void clear()
    {
        m_read = 0;
        m_write = 0;
    }

    void reserve(int len)
    {
        if (m_write + len <= m_data.Length)
            return;
        int size = getSize();
        // For example, at capacity 256 with 50 unread bytes, a 10-byte write needs 60, which fits
        // in 128, so the data slides to index 0. With 200 unread, the array grows to max(512, 210)
        // = 512.
        if (size + len <= m_data.Length / 2)
        {
            // 前移即可
            Array.Copy(m_data, m_read, m_data, 0, size);
        }
        else
        {
            byte[] data = new byte[Math.Max(m_data.Length * 2, size + len)];
            Array.Copy(m_data, m_read, data, 0, size);
            m_data = data;
        }
        m_read = 0;
        m_write = size;
    }
}
