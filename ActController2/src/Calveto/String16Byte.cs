/*
 * A text parameter fixed at 16 bytes and decoded by StrParam.
 */
using System;

namespace ActController2.Calveto
{
	[Serializable]
	public class String16Byte : StrParam
	{
		public override int Byte => 16;
	}
}
