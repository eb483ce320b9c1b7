using System;
using System.IO;
using System.Text;

namespace MakeCatalogue
{
    /// <summary>
    /// One fixed-width little-endian record, written field by field in the reader's order.
    /// Strings are Latin-1, padded with NULs to their width.
    /// </summary>
    internal sealed class Record
    {
        private readonly MemoryStream _stream = new MemoryStream();
        private readonly BinaryWriter _w;

        public Record()
        {
            _w = new BinaryWriter(_stream);
        }

        public Record U8(int v) { _w.Write((byte)v); return this; }

        public Record U16(int v) { _w.Write((ushort)v); return this; }

        public Record I16(int v) { _w.Write((short)v); return this; }

        public Record F32(double v) { _w.Write((float)v); return this; }

        public Record F64(double v) { _w.Write(v); return this; }

        public Record Zeros(int count) { _w.Write(new byte[count]); return this; }

        /// <summary>Writes count doubles from values, zero past its end.</summary>
        public Record F64s(double[] values, int count)
        {
            for (int i = 0; i < count; i++)
            {
                _w.Write(values != null && i < values.Length ? values[i] : 0.0);
            }
            return this;
        }

        public Record Str(string s, int width)
        {
            var bytes = Encoding.Latin1.GetBytes(s ?? "");
            if (bytes.Length > width)
            {
                throw new ArgumentException($"\"{s}\" is longer than {width} bytes");
            }
            _w.Write(bytes);
            return Zeros(width - bytes.Length);
        }

        /// <summary>The record's bytes; throws unless it is exactly length bytes long.</summary>
        public byte[] Bytes(int length)
        {
            _w.Flush();
            if (_stream.Length != length)
            {
                throw new InvalidOperationException($"record is {_stream.Length} bytes, expected {length}");
            }
            return _stream.ToArray();
        }
    }
}
