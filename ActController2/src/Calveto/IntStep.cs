/*
 * Adds step addressing to an integer parameter. Each parameter carries a base word address, which
 * can be set as hex text or as a number, plus a step number. Its word address is the step number
 * times 0x10 plus that base, so each step falls in its own 16-word block.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
    /// <summary>
    /// 整数型のステップパラメータ用基底クラス
    /// ワードアドレスは、ステップ番号 × 0x10 + 基点ワードアドレスで求める
    /// </summary>
    [Serializable]
    public class IntStep<T> : IntParam<T>
    {
        [Browsable(false)]
        public string BaseWordAddress
        {
            get
            {
                // Formats as at least four uppercase hex digits, e.g. 1024 gives "0400".
                return BaseWordAddressDec.ToString("X4");
            }
            set
            {
                // Parses hex text such as "0400" to 1024; text that is not hex throws from
                // Convert.ToInt32.
                BaseWordAddressDec = Convert.ToInt32(value, 16);
            }
        }
        [Browsable(false)]
        public int BaseWordAddressDec { get; set; }
        public int StepNo { get; set; }

        public override uint WordAddressDec
        {
            get
            {
                // For example, StepNo 3 with a base of 0x400 gives 0x430.
                return (uint)(StepNo * 0x10 + BaseWordAddressDec);
            }
        }
    }
}
