using System;

namespace ActController2.Calveto
{
    [Serializable]
    public class Decel : IntStep2Byte
    {
    }
}
