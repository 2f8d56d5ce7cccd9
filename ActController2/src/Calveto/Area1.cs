/*
 * Checks the first area value of a step, a four-byte field, and accepts zero even when zero lies
 * outside Min and Max.
 */
using System;

namespace ActController2.Calveto
{
    [Serializable]
    public class Area1 : IntStep4Byte
    {
        /// <summary>
        /// 領域１はゼロで目標値エラーにしない
        /// </summary>
        public override StatusType EditStatus
        {
            get
            {
                // 未入力
                if (string.IsNullOrEmpty(StrEdit))
                {
                    return StatusType.NotNumericError;
                }
                // Zero skips both limit checks. For example, Edit 0 with Min 10 goes on to the
                // StrCtrl/StrEdit comparison and gives Update or NotChanged instead of
                // LowerLimitError.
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
