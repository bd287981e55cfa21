// The rules by which VnaApplication.Services.VnaApiWrapper turns native type names and bytes into
// VnaApiInterface values (TypeNameToCSType, PtrReaders), as VnaApiWrapper's property callback applies them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;
using Xunit;

namespace VnaApplication.Tests
{
    public class NativeValueReadersTests
    {
        /// <summary>
        /// Copies the bytes into unmanaged memory, runs the reader on that pointer, and frees the
        /// memory in finally even if the reader throws, so the reader must not keep the pointer.
        /// </summary>
        static T WithNative<T>(byte[] bytes, Func<IntPtr, T> read)
        {
            IntPtr ptr = Marshal.AllocHGlobal(bytes.Length);
            try
            {
                Marshal.Copy(bytes, 0, ptr, bytes.Length);
                return read(ptr);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Lays out one FrequencyStruct the way the native side would: the double value in bytes 0
        /// to 7 and the unit as an int from byte 8. The buffer is sized by Marshal.SizeOf, so any
        /// padding stays zero.
        /// </summary>
        static byte[] Frequency(double value, FrequencyUnitsEnum unit)
        {
            var bytes = new byte[Marshal.SizeOf(typeof(FrequencyStruct))];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            BitConverter.GetBytes((int)unit).CopyTo(bytes, 8);
            return bytes;
        }

        [Fact]
        public void Type_names_map_scalars_enums_structs_and_vector_elements()
        {
            // The names are C++ type names, so the enum, struct and class keywords are part of the
            // key.
            var names = new TypeNameToCSType();

            Assert.Equal(typeof(uint), names.GetTypeByName("unsigned int"));
            Assert.Equal(typeof(TRACE_DATA_FORMAT), names.GetTypeByName("enum TRACE_DATA_FORMAT"));
            Assert.Equal(typeof(MarkerPointStruct), names.GetTypeByName("struct MarkerPointSt"));
            // For a std::vector name, GetListTypeByName returns the element type, Frequency,
            // rather than a list type.
            Assert.Equal(typeof(FrequencyStruct),
                names.GetListTypeByName("class std::vector<class Frequency,class std::allocator<class Frequency> >"));
            Assert.Null(names.GetTypeByName("class Unknown"));
            // A plain scalar name is not a vector, so it has no list element type.
            Assert.Null(names.GetListTypeByName("double"));
        }

        [Fact]
        public void ReadStruct_reads_an_enum_from_four_bytes_and_a_string_byte_by_byte()
        {
            // The four bytes of 12u are expected to read back as TRACE_DATA_FORMAT.SWR. The
            // string's three bytes carry no terminator, and the given length of 3 bounds the read.
            var format = WithNative(BitConverter.GetBytes(12u), p => PtrReaders.ReadStruct(p, 4, typeof(TRACE_DATA_FORMAT)));
            var text = WithNative(Encoding.ASCII.GetBytes("abc"), p => PtrReaders.ReadStruct(p, 3, typeof(string)));

            Assert.Equal(TRACE_DATA_FORMAT.SWR, format);
            Assert.Equal("abc", text);
        }

        [Fact]
        public void ReadList_steps_by_the_struct_size()
        {
            var bytes = Frequency(1e6, FrequencyUnitsEnum.HZ).Concat(Frequency(2.5, FrequencyUnitsEnum.GHZ)).ToArray();

            // ReadList is given the total byte length; stepping by the struct size over two
            // structs yields exactly two entries.
            var list = WithNative(bytes, p => PtrReaders.ReadList(typeof(FrequencyStruct), p, bytes.Length));

            Assert.Equal(new[] { 1e6, 2.5 }, list.Cast<FrequencyStruct>().Select(f => f.value));
            Assert.Equal(new[] { FrequencyUnitsEnum.HZ, FrequencyUnitsEnum.GHZ }, list.Cast<FrequencyStruct>().Select(f => f.unit).ToArray());
        }

        [Fact]
        public void ReadList_of_licence_records_steps_by_each_records_own_length()
        {
            int fields = typeof(LicenseInfoItemStruct).GetFields().Length;
            // Each licence record is written as one NUL-terminated string per field. The second
            // record's strings are longer than the first's, so a fixed stride would land in the
            // wrong place.
            var first = Enumerable.Range(0, fields).Select(i => i == 0 ? "FEATURE-A" : "x");
            var second = Enumerable.Range(0, fields).Select(i => i == 0 ? "B" : "long value " + i);
            var bytes = Encoding.ASCII.GetBytes(string.Concat(first.Concat(second).Select(s => s + "\0")));

            var list = WithNative(bytes, p => PtrReaders.ReadList<LicenseInfoItemStruct>(p, bytes.Length));

            Assert.Equal(new[] { "FEATURE-A", "B" }, list.Select(l => l.ActiveFeatures));
            // The last field of the second record is expected to land in VerifyString, so both
            // records were read through to their end.
            Assert.Equal("long value " + (fields - 1), list[1].VerifyString);
        }
    }
}
