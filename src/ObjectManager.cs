/*
 * Produces a deep copy of an object graph by binary-serializing it into memory and deserializing
 * it back.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class ObjectManager
{
    /// 保有Reference修正技能的深拷贝方法
    //http://msdn.microsoft.com/en-us/library/system.runtime.serialization.formatters.binary.binaryformatter_methods.aspx
    public static T DeepClone<T>(T obj)
    {
        using (var ms = new MemoryStream())
        {
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);
            // Rewinds the stream so deserialization reads from the start.
            ms.Position = 0;

            return (T)formatter.Deserialize(ms);
        }
    }
}
