/*
 * Encodes .NET values as one AMF3 message. WriteValue picks a marker from the value's kind,
 * checked in a fixed order, and recurses into members and items. Repeated strings, traits and
 * objects are sent once and later named by index. The tables behind this must number entries
 * exactly as AMF3Reader does when reading the same bytes. m_objectCount counts every complex value
 * in write order, dates included.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AMF
{
    /// <summary>
    /// Writes AMF3 values to a stream. Its string, object and trait tables last as long as the
    /// writer, so one writer writes one message. Whole numbers in the 29-bit range are written as
    /// integers, other numbers as doubles; enums as their number; a list or array as an array; a
    /// dictionary (an AMFObject too) as a dynamic object; any other object as an object of its
    /// class (its name from AMFClassRegistry) with its fields as members.
    /// </summary>
    public class AMF3Writer
    {
        private readonly Stream m_stream;
        private readonly Dictionary<string, int> m_strings = new Dictionary<string, int>();
        /// <summary>
        /// Keyed by identity rather than Equals, so only the same instance becomes a reference;
        /// equal but distinct objects are written in full.
        /// </summary>
        private readonly Dictionary<object, int> m_objects = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        /// <summary>
        /// Keyed by class name, dynamic flag and member names together, as WriteTraits builds the
        /// key.
        /// </summary>
        private readonly Dictionary<string, int> m_traits = new Dictionary<string, int>();
        /// <summary>
        /// Next object index, kept apart from m_objects.Count because dates take an index without
        /// entering m_objects.
        /// </summary>
        private int m_objectCount;

        public AMF3Writer(Stream stream)
        {
            m_stream = stream;
        }

        /// <summary>
        /// The bytes of one value.
        /// </summary>
        public static byte[] ToBytes(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new AMF3Writer(stream).WriteValue(value);
                return stream.ToArray();
            }
        }

        public void WriteValue(object value)
        {
            if (value == null)
            {
                m_stream.WriteByte(AMF3Marker.Null);
                return;
            }

            if (value is bool)
            {
                m_stream.WriteByte((bool)value ? AMF3Marker.True : AMF3Marker.False);
                return;
            }

            string text = value as string;
            // A char goes out as a one-character string.
            if (text != null || value is char)
            {
                m_stream.WriteByte(AMF3Marker.String);
                WriteString(text ?? value.ToString());
                return;
            }

            if (value is Enum)
            {
                WriteNumber(Convert.ToInt64(value));
                return;
            }

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    WriteNumber(Convert.ToInt64(value));
                    return;
                // UInt64 always goes out as a double, even when small, as do float and decimal.
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    m_stream.WriteByte(AMF3Marker.Double);
                    WriteDouble(Convert.ToDouble(value));
                    return;
                case TypeCode.DateTime:
                    m_stream.WriteByte(AMF3Marker.Date);
                    // Header 1 marks an inline date. The index is counted even though the date is
                    // never offered for reuse, so later reference indexes line up with the reader,
                    // which does add dates.
                    WriteU29(1);
                    m_objectCount++;
                    // Converted to UTC first (DateTime treats Unspecified as local) and sent as
                    // milliseconds since the Unix epoch.
                    WriteDouble((((DateTime)value).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
                    return;
            }

            // Checked before IList, which byte[] also implements, so it goes out as a byte array.
            byte[] bytes = value as byte[];
            if (bytes != null)
            {
                m_stream.WriteByte(AMF3Marker.ByteArray);
                if (WriteReference(value))
                    return;
                WriteU29((bytes.Length << 1) | 1);
                m_stream.Write(bytes, 0, bytes.Length);
                return;
            }

            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                m_stream.WriteByte(AMF3Marker.Object);
                if (WriteReference(value))
                    return;
                AMFObject amfObject = value as AMFObject;
                // A plain dictionary gets an empty class name. All entries go out as dynamic
                // members with ToString keys, ending with an empty name.
                WriteTraits(amfObject != null ? amfObject.ClassName : string.Empty, true, null);
                foreach (DictionaryEntry entry in dictionary)
                {
                    WriteString(entry.Key.ToString());
                    WriteValue(entry.Value);
                }
                WriteString(string.Empty);
                return;
            }

            // Checked after IDictionary, so a type that is both goes out as an object.
            IList list = value as IList;
            if (list != null)
            {
                m_stream.WriteByte(AMF3Marker.Array);
                if (WriteReference(value))
                    return;
                // Dense count in the header, then an empty name since no named entries are sent; 3
                // items give header 7.
                WriteU29((list.Count << 1) | 1);
                WriteString(string.Empty);
                foreach (object item in list)
                    WriteValue(item);
                return;
            }

            m_stream.WriteByte(AMF3Marker.Object);
            if (WriteReference(value))
                return;
            AMFClassInfo info = AMFClassInfo.Get(value.GetType());
            // The reader pairs values with memberNames by position, so info.fields must be in the
            // same order.
            WriteTraits(AMFClassRegistry.NameOf(info.type), false, info.memberNames);
            foreach (System.Reflection.FieldInfo field in info.fields)
                WriteValue(field.GetValue(value));
        }

        private void WriteNumber(long number)
        {
            // In range, the value is masked to 29 bits: -1 becomes 0x1FFFFFFF, which the reader
            // sign-extends back to -1. Outside the range it goes out as a double.
            if (number >= AMF3Marker.IntegerMin && number <= AMF3Marker.IntegerMax)
            {
                m_stream.WriteByte(AMF3Marker.Integer);
                WriteU29((int)number & 0x1FFFFFFF);
            }
            else
            {
                m_stream.WriteByte(AMF3Marker.Double);
                WriteDouble(number);
            }
        }

        /// <summary>
        /// Writes a reference to an object already written and returns true; otherwise enters it
        /// in the object table and returns false.
        /// </summary>
        private bool WriteReference(object value)
        {
            int index;
            if (m_objects.TryGetValue(value, out index))
            {
                WriteU29(index << 1);
                return true;
            }
            m_objects.Add(value, m_objectCount++);
            return false;
        }

        private void WriteTraits(string className, bool dynamic, List<string> members)
        {
            int count = members == null ? 0 : members.Count;
            string key = className + "\n" + dynamic + "\n" + (members == null ? string.Empty : string.Join("\n", members));
            int index;
            if (m_traits.TryGetValue(key, out index))
            {
                // Bit 0 set means not an object reference, bit 1 clear means a traits reference,
                // and the index starts at bit 2.
                WriteU29((index << 2) | 1);
                return;
            }
            m_traits.Add(key, m_traits.Count);
            // Inline traits set bits 0 and 1, leave bit 2 (externalizable) clear, use bit 3 for
            // dynamic and put the member count from bit 4. A dynamic object with no sealed members
            // gives 11.
            WriteU29((count << 4) | (dynamic ? 8 : 0) | 3);
            WriteString(className);
            for (int i = 0; i < count; i++)
                WriteString(members[i]);
        }

        private void WriteString(string value)
        {
            // Empty strings always go inline as header 1 and are never numbered, matching the
            // reader.
            if (value.Length == 0)
            {
                WriteU29(1);
                return;
            }
            int index;
            if (m_strings.TryGetValue(value, out index))
            {
                WriteU29(index << 1);
                return;
            }
            m_strings.Add(value, m_strings.Count);
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // The header holds the UTF-8 byte count, not the char count; "é" is 2 bytes, giving
            // header 5.
            WriteU29((bytes.Length << 1) | 1);
            m_stream.Write(bytes, 0, bytes.Length);
        }

        private void WriteU29(int value)
        {
            // Branches cover 7, 14, 21 or 29 bits, with the last byte of the four-byte form
            // carrying 8 bits; 0x1FFFFFFF gives FF FF FF FF.
            value &= 0x1FFFFFFF;
            if (value < 0x80)
            {
                m_stream.WriteByte((byte)value);
            }
            else if (value < 0x4000)
            {
                m_stream.WriteByte((byte)((value >> 7) | 0x80));
                m_stream.WriteByte((byte)(value & 0x7F));
            }
            else if (value < 0x200000)
            {
                m_stream.WriteByte((byte)((value >> 14) | 0x80));
                m_stream.WriteByte((byte)(((value >> 7) & 0x7F) | 0x80));
                m_stream.WriteByte((byte)(value & 0x7F));
            }
            else
            {
                m_stream.WriteByte((byte)((value >> 22) | 0x80));
                m_stream.WriteByte((byte)(((value >> 15) & 0x7F) | 0x80));
                m_stream.WriteByte((byte)(((value >> 8) & 0x7F) | 0x80));
                m_stream.WriteByte((byte)(value & 0xFF));
            }
        }

        private void WriteDouble(double value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            m_stream.Write(bytes, 0, bytes.Length);
        }
    }
}
