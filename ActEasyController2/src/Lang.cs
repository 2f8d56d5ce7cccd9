namespace ActEasyController2.Dlg
{
    /// <summary>
    /// An entry of the language list: the name shown and the culture it selects.
    /// </summary>
    public class Lang
    {
        public string Name { get; set; }

        public string Culture { get; set; }
    }
}
