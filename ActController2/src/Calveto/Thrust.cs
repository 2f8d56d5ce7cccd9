/*
 * Checks a step's two-byte thrust value and accepts zero even outside Min and Max. A zero thrust
 * is also what makes JxcStep blank its threshold and push speed columns.
 */
using System;

namespace ActController2.Calveto
{
    /// <summary>
    /// 押し当て推力はゼロのときにエラーにしない仕様
    /// </summary>
    [Serializable]
    public class Thrust : IntStep2Byte
    {
        public override StatusType EditStatus
        {
            get
            {
                // 未入力
                if (string.IsNullOrEmpty(StrEdit))
                {
                    return StatusType.NotNumericError;
                }
                // The checks run in order: empty text, then the limits, which zero skips, then the
                // text comparison. So Edit 0 with Min 20 and equal StrCtrl and StrEdit gives
                // NotChanged.
                if (Min > Edit && Edit != 0)
                {
                    return StatusType.LowerLimitError;
                }
                if (Max < Edit && Edit != 0)
                {
                    return StatusType.UpperLimitError;
                }
                if (StrCtrl != StrEdit)
                {
                    return StatusType.Update;
                }
                return StatusType.NotChanged;
            }
        }
    }
}
