using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Mac
{
    public static class DeepCopyUtils
    {
        /// <summary>
        /// A copy of a [Serializable] object graph that shares nothing with the source.
        /// </summary>
        public static object DeepCopy(object source)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }
    }
}
