/**
 * 一个网络包: 包头字段 + 包体
 * 包头: magic(4) version(1) serialno(4) servantname(4) checksum(4) flag(2) size(1, 0xFF 时后接 uint16)
 */
public class CDataPackage
{
    public CBytesBuffer buffer = new CBytesBuffer();
    public uint magic;
    public byte version;
    public uint serialno;
    public uint servantname;    // 协议号
    public uint checksum;
    public ushort flag;         // 非 0 表示后面还有分包
    public uint size;           // 包体长度
}
