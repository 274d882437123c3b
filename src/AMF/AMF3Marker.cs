namespace AMF
{
    /// <summary>
    /// The AMF3 type markers that the reader and writer handle.
    /// </summary>
    internal static class AMF3Marker
    {
        public const byte Undefined = 0x00;
        public const byte Null = 0x01;
        public const byte False = 0x02;
        public const byte True = 0x03;
        public const byte Integer = 0x04;
        public const byte Double = 0x05;
        public const byte String = 0x06;
        public const byte Date = 0x08;
        public const byte Array = 0x09;
        public const byte Object = 0x0A;
        public const byte ByteArray = 0x0C;

        /// <summary>The range of an AMF3 integer (29 bits, signed).</summary>
        public const int IntegerMin = -(1 << 28);
        public const int IntegerMax = (1 << 28) - 1;
    }
}
