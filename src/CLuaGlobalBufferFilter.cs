/*
 * Exposes byte buffers to Lua through integer handles and a global table of read and write
 * functions. Buffers live in two static dictionaries, one from handle to buffer and one from
 * buffer to handle, which add fills and remove empties. Lua passes the handle as the first
 * argument, and get_lua_bytesBuffer turns it back into the buffer. Register must run on a Lua
 * state before scripts can call any of these functions. A separate push/pop stack lets C# code
 * register a buffer and later release the most recently pushed one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaInterface;

public class CLuaGlobalBufferFilter
{
    /// <summary>
    /// Map from handle to buffer. Every registered buffer appears here and in mBackMapBytesBuffer
    /// under the same handle, and add and remove keep the two maps in step.
    /// </summary>
    private static Dictionary<int, CBytesBuffer> mMapBytesBuffer = new Dictionary<int, CBytesBuffer>();
    /// <summary>
    /// Reverse map that lets add return the existing handle instead of registering the same buffer
    /// twice.
    /// </summary>
    private static Dictionary<CBytesBuffer, int> mBackMapBytesBuffer = new Dictionary<CBytesBuffer, int>();

    /// <summary>
    /// Handles registered through push, in push order; pop releases the last one.
    /// </summary>
    private static List<int> mStackBufferFilter = new List<int>();
    
    /// <summary>
    /// Last handle given out. add increments it before use, so handles start at 1 and a removed
    /// handle's number is not issued again.
    /// </summary>
    private static int mGlobalIndex = 0;

    #region filter 

    /// <summary>
    /// Tag byte that writenumber writes before a number and readnumber reads back. The enum starts
    /// at 1, so the tags run from 1 to 5 and a zero byte matches no case.
    /// </summary>
    enum NumberType
    {
        BIT_0 = 1,
        BIT_1,
        BIT_2,
        BIT_4,
        BIT_8
    }

    /// <summary>
    /// Two-column table of function and Lua name. Register walks it row by row, so a new Lua
    /// function only needs a row here.
    /// </summary>
    private static object[,] sub = new object[,]
    {
        {new LuaCSFunction(CLuaGlobalBufferFilter.readuint8),      "readuint8"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.writeuint8),     "writeuint8"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.readuint16),     "readuint16"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.writeuint16),    "writeuint16"},


        {new LuaCSFunction(CLuaGlobalBufferFilter.readuint32),     "readuint32"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.writeuint32),    "writeuint32"},


        {new LuaCSFunction(CLuaGlobalBufferFilter.readuint64),     "readuint64"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.writeuint64),    "writeuint64"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.readstring),     "readstring"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.writestring),    "writestring"},


        {new LuaCSFunction(CLuaGlobalBufferFilter.readsize),       "readsize"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.writesize),      "writesize"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.readnumber),     "readnumber"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.writenumber),    "writenumber"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.readbytes),      "readbytes"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.writebytes),     "writebytes"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.get_buffer_size),"get_buffer_size"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.createBytesBuffer),      "createBytesBuffer"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.packBytesBuffer),     "packBytesBuffer"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.clearBytesBuffer),    "clearBytesBuffer"},

        {new LuaCSFunction(CLuaGlobalBufferFilter.freeBytes),    "freeBytes"},

    };

    public static void Register(IntPtr L)
    {
        // Current stack height, clamped at zero. The new table will sit at top + 1, which is the
        // slot each function is stored into.
        int top = LuaDLL.lua_gettop(L);
        top = top < 0 ? 0 : top;
        LuaDLL.lua_newtable(L);
        {

            LuaCSFunction func;
            string funcname;

            // sub.Length counts both columns of a two-dimensional array, so half of it is the row
            // count, 21 here.
            for (int i = 0; i < sub.Length / 2; ++i)
            {
                func = (LuaCSFunction)sub[i, 0];
                funcname = sub[i, 1].ToString();
                // Each function is pushed with no upvalues, and lua_setfield pops it into the
                // table under its name.
                LuaDLL.lua_pushstdcallcfunction(L, func, 0);
                LuaDLL.lua_setfield(L, top + 1, funcname);

            }

        }
        // Pops the table into the global "CLuaGlobalBufferFilter", so Lua calls look like
        // CLuaGlobalBufferFilter.readuint8(handle).
        LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "CLuaGlobalBufferFilter");

    }

    /// <summary>
    /// Returns null for an unknown handle rather than throwing; callers that go through
    /// get_lua_bytesBuffer get an exception instead.
    /// </summary>
    public static CBytesBuffer getBytesBuffer(int index)
    {
        if (mMapBytesBuffer.ContainsKey(index))
        {
            return mMapBytesBuffer[index];
        }
        return null;
    }

    /// <summary>
    /// Resolves the handle at stack slot index, slot 1 by default, which is where every Lua
    /// function here takes its buffer. A non-number or unknown handle throws; the message shows the
    /// slot for a non-number and -1 for a number that isn't registered.
    /// </summary>
    private static CBytesBuffer get_lua_bytesBuffer(IntPtr L, int index = 1)
    {
        if (LuaDLL.lua_isnumber(L, index))
        {
            // The Lua number is truncated to int, so 3.7 looks up handle 3.
            int pread = (int)LuaDLL.lua_tonumber(L, index);

            CBytesBuffer cb = getBytesBuffer(pread);
            if (cb != null)
            {
                return cb;
            }
            index = -1;

        }
        throw new System.Exception("CLuaGlobalBufferFilter:get_lua_bytesBuffer(); Dictionary not contain such  CBytesBuffer :" + index);
    }


    #endregion filter

    /// <summary>
    /// Registers the buffer, or reuses its handle if it is already registered, and records that
    /// handle on the stack. Returns the new stack depth, not the handle, so getTopValue is needed
    /// to learn the handle.
    /// </summary>
    public static int push(CBytesBuffer cbbuffer)
    {
        int index = add(cbbuffer);
        mStackBufferFilter.Add(index);

        return mStackBufferFilter.Count;
    }

    /// <summary>
    /// Peeks at the most recent handle without removing it; -1 means the stack is empty.
    /// </summary>
    public static int getTopValue()
    {
        if (mStackBufferFilter.Count <= 0)
        {
            return -1;
        }
        return mStackBufferFilter[mStackBufferFilter.Count-1];
        
    }

    /// <summary>
    /// Unregisters the top handle and drops it from the stack. Returns its former position (depth
    /// minus one), or -1 when the stack is empty. If the same buffer was pushed twice, both entries
    /// hold the same handle, and the first pop already unregisters it for the other.
    /// </summary>
    public static int pop()
    {
        if (mStackBufferFilter.Count <= 0)
        {
            return -1;
        }
        int getindex = mStackBufferFilter.Count-1;

        remove(mStackBufferFilter[getindex]);
        
        mStackBufferFilter.RemoveAt(getindex);

        return getindex;
    }

    /// <summary>
    /// Removes a handle from both maps. An unknown handle is ignored, so repeated calls do nothing.
    /// </summary>
    public static void remove(int index)
    {
        if (mMapBytesBuffer.ContainsKey(index))
        {
            CBytesBuffer cbbuffer = mMapBytesBuffer[index];
            if (mBackMapBytesBuffer.ContainsKey(cbbuffer))
            {
                mBackMapBytesBuffer.Remove(cbbuffer);
            }
            mMapBytesBuffer.Remove(index);
        }
    }

    /// <summary>
    /// Throws on null. A buffer already in the reverse map gets its existing handle back; otherwise
    /// the counter is bumped and the new handle is stored in both maps.
    /// </summary>
    public static int add(CBytesBuffer cbbuffer)
    {
        if (cbbuffer == null)
        {
            throw new System.Exception("CLuaGlobalBufferFilter:add(); Param CBytesBuffer is null");
        }
        if (mBackMapBytesBuffer.ContainsKey(cbbuffer))
        {
            return mBackMapBytesBuffer[cbbuffer];
        }
        ++mGlobalIndex;
        mMapBytesBuffer.Add(mGlobalIndex, cbbuffer);

        mBackMapBytesBuffer.Add(cbbuffer,mGlobalIndex);
        return mGlobalIndex;
    }

    /// <summary>
    /// C# entry point. The Lua overload below does the same and pushes the handle instead of
    /// returning it.
    /// </summary>
    public static int createBytesBuffer(int nLen)
    {
        CBytesBuffer cbytes = new CBytesBuffer(nLen);
        return add(cbytes);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int createBytesBuffer(IntPtr L)
    {
        // The length comes from argument 1, truncated to int; a missing argument reads as 0
        // through lua_tonumber.
        int length = (int)LuaDLL.lua_tonumber(L, 1);
        CBytesBuffer cbytes = new CBytesBuffer(length);
        int index = add(cbytes);

        LuaDLL.lua_pushnumber(L, index);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int packBytesBuffer(IntPtr L)
    {
        // Uses getBytesBuffer directly, so an unknown handle yields null here rather than the
        // descriptive exception get_lua_bytesBuffer throws; clearBytesBuffer behaves the same way.
        int index = (int)LuaDLL.lua_tonumber(L, 1);
        CBytesBuffer cbb = getBytesBuffer(index);

        cbb.pack();

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int clearBytesBuffer(IntPtr L)
    {
        int index = (int)LuaDLL.lua_tonumber(L, 1);
        CBytesBuffer cbb = getBytesBuffer(index);

        cbb.clear();

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int readuint8(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        byte read = 0;
        cb.read(out read);

        LuaDLL.lua_pushnumber(L, read);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int writeuint8(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        // The value is taken from the top of the stack, so Lua calls this as writeuint8(handle,
        // value), and the value must fit in 0 to 255 before the cast.
        byte write = (byte)LuaDLL.lua_tonumber(L, -1);


        cb.write(write);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int readuint16(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        byte[] read;
        cb.read(out read, 2);

        // BitConverter uses the machine's byte order, and writeuint16 encodes the same way, so a
        // value round-trips on one machine.
        ushort pVal = BitConverter.ToUInt16(read, 0);
        LuaDLL.lua_pushnumber(L, pVal);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int writeuint16(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        // Same (handle, value) argument order as writeuint8; the value is cast to 16 bits and
        // written as two bytes.
        ushort write = (ushort)LuaDLL.lua_tonumber(L, -1);
        cb.write(BitConverter.GetBytes(write), 2);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int readuint32(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);


        byte[] read;
        cb.read(out read, 4);
        uint pVal = BitConverter.ToUInt32(read, 0);
        LuaDLL.lua_pushnumber(L, pVal);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int writeuint32(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);


        uint write = (uint)LuaDLL.lua_tonumber(L, -1);
        cb.write(BitConverter.GetBytes(write), 4);

        return 0;
    }


    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int readuint64(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        byte[] read;
        cb.read(out read, 8);

        ulong pVal = BitConverter.ToUInt64(read,0);

        // 64-bit values travel as decimal text because a Lua number is a double and loses
        // exactness above 2^53. For example, 18446744073709551615 is pushed as that exact string.
        string temp = Convert.ToString(pVal);
        LuaDLL.lua_pushstring(L, temp);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int writeuint64(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        string write = LuaDLL.lua_tostring(L, -1);

        // Convert.ToUInt64 throws on text that isn't an unsigned decimal in range, such as "-1" or
        // "abc".
        ulong pVal = Convert.ToUInt64(write);

        cb.write(BitConverter.GetBytes(pVal), 8);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int readnumber(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        // When getSize reports less than one byte, this yields 0 without consuming a tag byte.
        if (cb.getSize() < 1)
        {
            LuaDLL.lua_pushnumber(L, 0);
            return 1;
        }

        byte numType = 0;
        cb.read(out numType);

        // The tag picks how many value bytes follow: tag 1 means zero, 2 means one byte, 3 two
        // bytes, 4 four bytes and 5 eight bytes. For example, tag 3 followed by 2C 01 reads as 300
        // on a little-endian machine.
        switch ((NumberType)numType)
        {
            case NumberType.BIT_0:
                LuaDLL.lua_pushnumber(L, 0);
                break;
            case NumberType.BIT_1:
                {
                    byte pVal;
                    cb.read(out pVal);

                    LuaDLL.lua_pushnumber(L, pVal);
                }
                break;
            case NumberType.BIT_2:
                {
                    byte[] data;
                    cb.read(out data,2);

                    LuaDLL.lua_pushnumber(L, BitConverter.ToUInt16(data,0));
                }
                break;
            case NumberType.BIT_4:
                {
                    byte[] data;
                    cb.read(out data,4);


                    LuaDLL.lua_pushnumber(L, BitConverter.ToUInt32(data,0));
                }
                break;
            case NumberType.BIT_8:
                {
                    byte[] data;
                    cb.read(out data,8);

                    // Like the other cases, this pushes the value as a Lua number.
                    LuaDLL.lua_pushnumber(L, BitConverter.ToUInt64(data, 0));
                }
                break;
            default:
                // An unrecognized tag pushes the string "0", not a number, after consuming only
                // the tag byte.
                LuaDLL.lua_pushstring(L, Convert.ToString(0));
                break;

        }

        return 1;

    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int writenumber(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        // Argument 2 is the value, truncated to an unsigned 64-bit integer.
        ulong pVal = (ulong)LuaDLL.lua_tonumber(L, 2);
        // Picks the smallest width that holds the value: 0 writes only the tag; 255 gets tag 2 and
        // one byte; 300 gets tag 3 and two bytes; 70000 gets tag 4 and four bytes; 2^32 and above
        // get tag 5 and eight bytes.
        if (pVal == 0)
        {
            byte nums = (byte)NumberType.BIT_0;
            return cb.write(nums);
        }
        else if (pVal < 256)
        {
            byte nums = (byte)NumberType.BIT_1;
            cb.write(nums);

            // GetBytes on a ulong always gives eight bytes; the length argument asks for only as
            // many as the chosen width.
            cb.write(BitConverter.GetBytes(pVal),1);
        }
        else if (pVal < 65536)
        {
            byte nums = (byte)NumberType.BIT_2;
            cb.write(nums);

            cb.write(BitConverter.GetBytes(pVal), 2);
        }
        else if (pVal < 4294967296)
        {
            byte nums = (byte)NumberType.BIT_4;
            cb.write(nums);

            cb.write(BitConverter.GetBytes(pVal), 4);
        }
        else
        {
            byte nums = (byte)NumberType.BIT_8;
            cb.write(nums);

            cb.write(BitConverter.GetBytes(pVal), 8);
        }

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int readstring(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        // The length prefix is read with CBufferFilter.readsize, then exactly that many bytes are
        // decoded as UTF-8; a null read gives an empty string.
        int pSzie = CBufferFilter.readsize(cb);

        byte[] rtString;
        cb.read(out rtString, pSzie);

        string pString = string.Empty;
        if (rtString != null)
        {
            pString = Encoding.UTF8.GetString(rtString);
        }
        LuaDLL.lua_pushstring(L, pString);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int writestring(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);


        // A nil argument is written as an empty string.
        string pString = LuaDLL.lua_isnil(L, 2) ? string.Empty : LuaDLL.lua_tostring(L, 2);
        byte[] buffer = System.Text.Encoding.UTF8.GetBytes(pString);

        // The prefix counts UTF-8 bytes, not characters: "é" is one character but two bytes.
        int BufferLen = buffer.Length;

        CBufferFilter.writesize(cb, BufferLen);


        cb.write(buffer, BufferLen);

        return 0;
    }

    /// <summary>
    /// Decodes the variable-width size that writesize produces. A single byte below 255 is the size
    /// itself; 255 means a 16-bit size follows; a 16-bit value of 65535 means a 32-bit size
    /// follows. For example, bytes FF 2C 01 give 300 on a little-endian machine.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int readsize(IntPtr L)
    {
        UInt32 size = 0;

        byte temp = 0;
        byte[] buf;

        CBytesBuffer cb = get_lua_bytesBuffer(L);

        cb.read(out temp);

        size = temp;
        if (size >= 255)
        {
            cb.read(out buf, 2);

            ushort at = BitConverter.ToUInt16(buf, 0);
            size = at;
            if (size >= 65535)
            {
                cb.read(out buf, 4);
                size = BitConverter.ToUInt32(buf, 0);
            }
        }
        LuaDLL.lua_pushnumber(L, size);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int writesize(IntPtr L)
    {

        CBytesBuffer cb = get_lua_bytesBuffer(L);

        int Buffersize = (int)LuaDLL.lua_tonumber(L, -1);

        // A size of 254 takes one byte, and 300 takes a 255 byte plus two bytes. Sizes of 65535
        // and above take three 255 bytes plus four bytes; the second and third 255 form the 65535
        // marker that readsize checks.
        if (Buffersize < 255)
        {
            return cb.write((byte)Buffersize);
        }
        else if (Buffersize < 65535)
        {
            cb.write((byte)255);
            cb.write(BitConverter.GetBytes((ushort)Buffersize),2);
        }
        else
        {
            cb.write(new byte[]{255,255,255},3);
            cb.write(BitConverter.GetBytes((uint)Buffersize), 4);
        }
        return 0;
    }

    /// <summary>
    /// Builds the same prefix bytes as writesize without writing them, giving 1, 3 or 7 bytes. A
    /// negative size returns null.
    /// </summary>
    public static byte[] getSize(int size)
    {
        byte[] buf = null;
        if (size < 0)
        {
            size = 0;
        }
        else if (size < 255)
        {
            buf = new byte[1];
            buf[0] = (byte)size;
        }
        else if (size < 65535)
        {
            buf = new byte[3];
            byte[] temp = BitConverter.GetBytes((ushort)size);
            buf[0] = 255;
            buf[1] = temp[0];
            buf[2] = temp[1];
        }
        else
        {
            byte[] temp = BitConverter.GetBytes((uint)size);
            buf = new byte[7];
            buf[0] = 255;
            buf[1] = 255;
            buf[2] = 255;
            buf[3] = temp[0];
            buf[4] = temp[1];
            buf[5] = temp[2];
            buf[6] = temp[3];
        }
        return buf;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int freeBytes(IntPtr L)
    {
        // get_lua_bytesBuffer throws for an unknown handle, so freeing the same handle twice
        // raises on the second call.
        CBytesBuffer buf = get_lua_bytesBuffer(L);

        if (buf != null)
        {
            // The contents are cleared first; then the handle is dropped from both maps and can't
            // be used afterwards.
            buf.clear();

            if (mBackMapBytesBuffer.ContainsKey(buf))
            {
                int index = mBackMapBytesBuffer[buf];
                remove(index);
            }
        }

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int writebytes(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        // Argument 2 is a second buffer handle, not a value, and that buffer's whole raw data is
        // appended to the first buffer.
        int HashCode = (int)LuaDLL.lua_tonumber(L, 2);

        CBytesBuffer cbwrite = getBytesBuffer(HashCode);

        byte[] bf = cbwrite.getRawData();

        cb.write(bf, bf.Length);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int readbytes(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);

        // Argument 2 here is a byte count. That many bytes are copied into a new buffer, which
        // stays registered until freeBytes or remove drops it.
        int HashCode = (int)LuaDLL.lua_tonumber(L, 2);


        byte[] rtByte = null;
        cb.read( out rtByte, HashCode);

        CBytesBuffer cbwrite = new CBytesBuffer();

        cbwrite.write(rtByte, HashCode);
        int newIndex = add(cbwrite);
        // Two values are pushed, but the function returns 1, so Lua receives only the top one: the
        // new handle.
        LuaDLL.luanet_newudata(L, 0);
        LuaDLL.lua_pushnumber(L, newIndex);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_buffer_size(IntPtr L)
    {
        CBytesBuffer cb = get_lua_bytesBuffer(L);
        LuaDLL.lua_pushnumber(L, cb.DataSize);
        return 1;
    }
}
