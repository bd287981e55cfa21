/*
 * Turns native memory into managed objects of a type chosen at run time. Most types are copied
 * into a byte array and read with struct marshaling, while LicenseInfoItemStruct is filled from
 * consecutive null-terminated ANSI strings. Both list readers send each item through the
 * ref-length ReadStruct, and that ref length lets the string path report how many bytes it
 * consumed.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Services.VnaApiWrapper
{
    public static class PtrReaders
    {
        /// <summary>
        /// dataLen is the number of bytes to copy, and for LicenseInfoItemStruct it is overwritten
        /// with the bytes actually consumed. buffer must hold at least dataLen bytes.
        /// </summary>
        public static object ReadStruct(IntPtr ptr, ref int dataLen, Type type, byte[] buffer)
        {
            if (type.IsEnum)
            {
                // The enum is read as a 4-byte uint and then converted to the requested enum type.
                uint value = (uint)ReadStruct(ptr, ref dataLen, typeof(uint), buffer);
                return Enum.ToObject(type, value);
            }
            else if (type == typeof(string))
            {
                Marshal.Copy(ptr, buffer, 0, dataLen);
                // Each byte becomes one char with no encoding applied, so any null bytes within
                // dataLen stay in the string.
                var chars = buffer.Select(b => (char)b).ToArray();
                var value = new string(chars);
                return value;
            }
            else if (type == typeof(LicenseInfoItemStruct))
            {
                // The whole buffer is copied because the total length of the strings is known only
                // after they are parsed.
                Marshal.Copy(ptr, buffer, 0, buffer.Count());
                return (LicenseInfoItemStruct)ReadStringStruct(buffer, type, ref dataLen);
            }
            Marshal.Copy(ptr, buffer, 0, dataLen);
            return ReadStruct(buffer, type);
        }

        public static object ReadStruct(IntPtr ptr, int dataLen, Type type)
        {
            return ReadStruct(ptr, ref dataLen, type, new byte[dataLen]);
        }

        public static object ReadStruct(byte[] buff, Type type)
        {
            var handle = GCHandle.Alloc(buff, GCHandleType.Pinned);
            var pointer = handle.AddrOfPinnedObject();
            var obj = Marshal.PtrToStructure(pointer, type);
            handle.Free();

            return obj;
        }

        public static object ReadStringStruct(byte[] buff, Type type, ref int dataLen)
        {
            // pin the buffer pointer
            var handle = GCHandle.Alloc(buff, GCHandleType.Pinned);
            var pointer = handle.AddrOfPinnedObject();

            var fields = type.GetFields();
            var item = Activator.CreateInstance(type);
            // The reset lets dataLen end as the sum of each string's length plus its terminator.
            // For example, fields "ab" and "c" give 3 + 2 = 5.
            dataLen = 0;
            foreach (var field in fields)
            {
                string st = Marshal.PtrToStringAnsi(pointer);
                field.SetValue(item, st);
                pointer += st.Length + 1;
                dataLen += (st.Length + 1);
            }

            handle.Free();

            return item;
        }

        public static List<T> ReadList<T>(IntPtr ptr, int dataLen)
        {
            var itemList = new List<T>();
            if (dataLen == 0 || ptr == IntPtr.Zero) return itemList;

            var itemSize = Marshal.SizeOf(typeof(T));
            var buffer = new byte[dataLen];
            // Items start at multiples of T's marshaled size, so dataLen is expected to be a whole
            // number of items.
            for (var i = 0; i < dataLen; i += itemSize)
            {
                var item = (T)ReadStruct(ptr + i, ref itemSize, typeof(T), buffer);
                itemList.Add(item);
            }

            return itemList;
        }

        public static List<object> ReadList(Type type, IntPtr ptr, int dataLen)
        {
            var itemList = new List<object>();
            var itemSize = Marshal.SizeOf(type);
            // itemSize is passed by ref, so for LicenseInfoItemStruct each step is the bytes that
            // item consumed rather than the marshaled size.
            for (var i = 0; i < dataLen; i += itemSize)
            {
                // The buffer is sized to the bytes that remain from this item to the end, which is
                // what the string-struct path copies in full.
                var buffer = new byte[dataLen - i];
                var item = ReadStruct(ptr + i, ref itemSize, type, buffer);
                itemList.Add(item);
            }
            return itemList;
        }

    }
}
