/*
 * Decodes one AMF3 message from a stream into .NET values. ReadValue reads a marker byte and hands
 * off to a reader for that type, and those readers call ReadValue again for nested values. A
 * string or a complex value (date, byte array, array, object) can be sent once and later named by
 * index. The reader therefore keeps tables that grow in the order values are met, and each one
 * must gain its entry at the same point the writer counted it. ReadU29 decodes every length, count
 * and reference header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AMF
{
    /// <summary>
    /// Reads AMF3 values from a stream. Its string, object and trait tables last as long as the
    /// reader, so one reader reads one message. Integers come back as int, doubles as double,
    /// dates as UTC DateTime, byte arrays as byte[], arrays as object[] (an array with named
    /// entries as an AMFObject), objects of a registered class as that class, other objects as
    /// AMFObject.
    /// </summary>
    public class AMF3Reader
    {
        /// <summary>
        /// Class traits as sent once: the class name, whether named members follow the sealed ones,
        /// and the sealed member names in send order. Later objects of the same shape name them by
        /// index.
        /// </summary>
        private class Traits
        {
            public string className;
            public bool dynamic;
            public string[] members;
        }

        private readonly Stream m_stream;
        /// <summary>
        /// Strings in order of first inline appearance; empty strings never enter it.
        /// </summary>
        private readonly List<string> m_strings = new List<string>();
        /// <summary>
        /// One table shared by dates, byte arrays, arrays and objects, so a reference index counts
        /// all of them together in reading order.
        /// </summary>
        private readonly List<object> m_objects = new List<object>();
        private readonly List<Traits> m_traits = new List<Traits>();

        public AMF3Reader(Stream stream)
        {
            m_stream = stream;
        }

        /// <summary>
        /// Reads the one value that the bytes hold.
        /// </summary>
        public static object FromBytes(byte[] bytes)
        {
            // The stream is read-only and disposed after the value; a fresh reader starts with
            // empty tables.
            using (MemoryStream stream = new MemoryStream(bytes, false))
            {
                return new AMF3Reader(stream).ReadValue();
            }
        }

        public object ReadValue()
        {
            byte marker = ReadByte();
            switch (marker)
            {
                case AMF3Marker.Undefined:
                case AMF3Marker.Null:
                    return null;
                case AMF3Marker.False:
                    return false;
                case AMF3Marker.True:
                    return true;
                case AMF3Marker.Integer:
                    {
                        // ReadU29 yields 0 to 0x1FFFFFFF. For example, 0x1FFFFFFF has bit 28 set
                        // and becomes 0x1FFFFFFF - 0x20000000 = -1, while 0x0FFFFFFF stays
                        // positive.
                        int value = ReadU29();
                        // Sign-extends the 29-bit value.
                        return (value & 0x10000000) != 0 ? value - 0x20000000 : value;
                    }
                case AMF3Marker.Double:
                    return ReadDouble();
                case AMF3Marker.String:
                    return ReadString();
                case AMF3Marker.Date:
                    return ReadDate();
                case AMF3Marker.Array:
                    return ReadArray();
                case AMF3Marker.Object:
                    return ReadObject();
                case AMF3Marker.ByteArray:
                    return ReadByteArray();
                default:
                    throw new NotSupportedException("AMF3 marker 0x" + marker.ToString("X2") + " is not read");
            }
        }

        private object ReadDate()
        {
            int header = ReadU29();
            // Header bit 0 clear means a reference whose index is in the remaining bits; set means
            // the value follows inline.
            if ((header & 1) == 0)
                return m_objects[header >> 1];

            // The value is a double count of milliseconds since the Unix epoch, read as UTC.
            DateTime date = DateTime.SpecifyKind(new DateTime(1970, 1, 1), DateTimeKind.Utc).AddMilliseconds(ReadDouble());
            m_objects.Add(date);
            return date;
        }

        private object ReadByteArray()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
                return m_objects[header >> 1];

            byte[] bytes = ReadBytes(header >> 1);
            m_objects.Add(bytes);
            return bytes;
        }

        private object ReadArray()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
                return m_objects[header >> 1];

            int denseCount = header >> 1;
            int index = m_objects.Count;
            // The slot is reserved before any child is read, so a child that refers back gets this
            // index. It is filled with the AMFObject or object[] as soon as the kind is known.
            m_objects.Add(null);

            AMFObject named = null;
            // Named entries come first, ended by an empty key. Any name makes the whole array an
            // AMFObject, and the dense items then go under integer keys 0 to denseCount - 1.
            string key = ReadString();
            while (key.Length > 0)
            {
                if (named == null)
                {
                    named = new AMFObject();
                    m_objects[index] = named;
                }
                named[key] = ReadValue();
                key = ReadString();
            }

            if (named != null)
            {
                for (int i = 0; i < denseCount; i++)
                    named[i] = ReadValue();
                return named;
            }

            object[] items = new object[denseCount];
            m_objects[index] = items;
            for (int i = 0; i < denseCount; i++)
                items[i] = ReadValue();
            return items;
        }

        private object ReadObject()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
                return m_objects[header >> 1];

            Traits traits;
            // Bit 1 clear means the traits were sent earlier, with their index from bit 2. For
            // inline traits, header 0x0B = 1011b means not externalizable, dynamic (bit 3), and 0
            // sealed members (bits 4 and up).
            if ((header & 2) == 0)
            {
                traits = m_traits[header >> 2];
            }
            else
            {
                if ((header & 4) != 0)
                    throw new NotSupportedException("AMF3 externalizable class " + ReadString() + " is not read");
                traits = new Traits();
                traits.dynamic = (header & 8) != 0;
                traits.className = ReadString();
                traits.members = new string[header >> 4];
                for (int i = 0; i < traits.members.Length; i++)
                    traits.members[i] = ReadString();
                m_traits.Add(traits);
            }

            Type type = AMFClassRegistry.Resolve(traits.className);
            if (type == null)
            {
                AMFObject result = new AMFObject(traits.className);
                // Added before members are read, so a member referring back to this object
                // resolves to it.
                m_objects.Add(result);
                foreach (string member in traits.members)
                    result[member] = ReadValue();
                if (traits.dynamic)
                {
                    for (string key = ReadString(); key.Length > 0; key = ReadString())
                        result[key] = ReadValue();
                }
                return result;
            }

            // While members are read, back-references resolve to this instance. Afterwards the
            // slot takes whatever Fill returns.
            object instance = AMFConvert.CreateInstance(type);
            int index = m_objects.Count;
            m_objects.Add(instance);
            AMFObject members = new AMFObject(traits.className);
            foreach (string member in traits.members)
                members[member] = ReadValue();
            if (traits.dynamic)
            {
                for (string key = ReadString(); key.Length > 0; key = ReadString())
                    members[key] = ReadValue();
            }
            instance = AMFConvert.Fill(members, instance);
            m_objects[index] = instance;
            return instance;
        }

        private string ReadString()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
                return m_strings[header >> 1];

            // The UTF-8 byte count sits above bit 0; header 11 means 5 bytes.
            int length = header >> 1;
            if (length == 0)
                return string.Empty;
            string value = Encoding.UTF8.GetString(ReadBytes(length));
            m_strings.Add(value);
            return value;
        }

        private int ReadU29()
        {
            int result = 0;
            // Up to three bytes carry 7 bits each, their high bit saying another byte follows;
            // 0x81 0x00 gives (1 << 7) | 0 = 128.
            for (int i = 0; i < 3; i++)
            {
                byte b = ReadByte();
                if ((b & 0x80) == 0)
                    return (result << 7) | b;
                result = (result << 7) | (b & 0x7F);
            }
            // A fourth byte carries all 8 bits, giving 3 × 7 + 8 = 29 bits.
            return (result << 8) | ReadByte();
        }

        private double ReadDouble()
        {
            byte[] bytes = ReadBytes(8);
            // The double is sent big-endian, so bytes are reversed on little-endian machines
            // before BitConverter reads them.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return BitConverter.ToDouble(bytes, 0);
        }

        private byte ReadByte()
        {
            int b = m_stream.ReadByte();
            if (b < 0)
                throw new EndOfStreamException("AMF3 value ends early");
            return (byte)b;
        }

        private byte[] ReadBytes(int count)
        {
            byte[] bytes = new byte[count];
            int read = 0;
            // Stream.Read may return fewer bytes than asked, so it loops until count bytes are in
            // or the stream ends.
            while (read < count)
            {
                int n = m_stream.Read(bytes, read, count - read);
                if (n <= 0)
                    throw new EndOfStreamException("AMF3 value ends early");
                read += n;
            }
            return bytes;
        }
    }
}
