using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mac
{
    /// <summary>
    /// Byte lists as text for logs and views; a null list gives an empty string.
    /// </summary>
    public static class ListAccess
    {
        /// <summary>Count bytes from index as two hex digits each, e.g. (03 10 00, 1, 1, "") gives "10".</summary>
        public static string ListToHexString(List<byte> list, int index, int count, string separator)
        {
            if (list == null || index >= list.Count)
            {
                return string.Empty;
            }
            return string.Join(separator, list.Skip(index).Take(count).Select(b => b.ToString("X2")));
        }

        public static string ListToHexString(List<byte> list, string separator)
        {
            return ListToHexString(list, 0, list?.Count ?? 0, separator);
        }

        /// <summary>Printable ASCII as it is, any other byte as '.'.</summary>
        public static string ListToAsciiString(List<byte> list, string separator)
        {
            return string.Join(separator, (list ?? new List<byte>()).Select(b => 0x20 <= b && b < 0x7F ? ((char)b).ToString() : "."));
        }
    }
}
