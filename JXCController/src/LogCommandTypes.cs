/*
 * Two log command kinds, numbered 0 and 1 by declaration order.
 */
namespace JXCController
{
    public enum LogCommandTypes
    {
        CommandType0,
        CommandType1,
    }
}
