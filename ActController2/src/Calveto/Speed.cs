/*
 * A two-byte step value that adds nothing to IntStep2Byte.
 */
using System;

namespace ActController2.Calveto
{
    [Serializable]
    public class Speed : IntStep2Byte
    {
    }
}
