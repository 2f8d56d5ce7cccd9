namespace ActController2.Calveto
{
    /// <summary>
    /// 必須設定
    /// </summary>
    public enum Requireds
    {
        /// <summary>
        /// 常にパラメータ編集に表示する
        /// </summary>
        AlwaysShow = 0,
        /// <summary>
        /// M-AXでは必ず設定の必要な項目
        /// </summary>
        Required = 1,
        /// <summary>
        /// M-AXでは不要な項目で編集可能
        /// </summary>
        NotRequired = 2
    }

    /// <summary>
    /// アトリビュート
    /// </summary>
    public enum Attributes
    {
        /// <summary>
        /// 書き込み可能（default）読み込み可能
        /// </summary>
        ReadWrite = 1,
        /// <summary>
        /// 読み込み専用
        /// </summary>
        ReadOnly = 2,
        /// <summary>
        /// 設定不可の固定値
        /// </summary>
        FixedValue = 3,
        /// <summary>
        /// ユーザに見せない
        /// </summary>
        Hide = 4,
        /// <summary>
        /// 使用不可
        /// </summary>
        NotAvailable = 5
    }

    /// <summary>
    /// 入力エラー
    /// </summary>
    /// <remarks>
    /// EcError等から独立させて呼び出し側から利用する。
    /// </remarks>
    public enum EditStatus
    {
        /// <summary>
        /// 未定義
        /// </summary>
        Undef = 0,
        /// <summary>
        /// 変更なし
        /// </summary>
        NotChanged = 1,
        /// <summary>
        /// 上限値エラー
        /// </summary>
        UpperLimitError = 2,
        /// <summary>
        /// 下限値エラー
        /// </summary>
        LowerLimitError = 3,
        /// <summary>
        /// 数値入力のみに制限しているのに数値ではない入力があった
        /// </summary>
        NotNumericError = 4,
        /// <summary>
        /// 通信処理成功した後に変更が確定した
        /// </summary>
        Update = 5
    }

    /// <summary>
	/// 利用言語
	/// </summary>
    public enum Language
    {
        /// <summary>
        /// Enum names are used as language codes.
        /// </summary>
        en,
        ja
    }
}
