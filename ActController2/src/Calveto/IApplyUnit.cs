namespace ActController2.Calveto
{
    /// <summary>
    /// 単位変更の反映
    /// </summary>
    public interface IApplyUnit
    {
        /// <summary>
        /// Called when the unit setting changes so displayed values can be redrawn.
        /// </summary>
        void OnUpdateUnit();
    }
}
