/*
 * A four-byte step value that adds nothing to IntStep4Byte.
 */
using System;

namespace ActController2.Calveto
{ 
    [Serializable]
    public class Position : IntStep4Byte
    {
    }
}
