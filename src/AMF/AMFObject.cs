using System.Collections;

namespace AMF
{
    /// <summary>
    /// An AMF3 object read without a registered class: its members by name. ClassName is the
    /// trait's class name, empty for an anonymous object; a non-empty one is written back as that
    /// class.
    /// </summary>
    public class AMFObject : Hashtable
    {
        public string ClassName = string.Empty;

        public AMFObject()
        {
        }

        public AMFObject(string className)
        {
            ClassName = className ?? string.Empty;
        }
    }
}
