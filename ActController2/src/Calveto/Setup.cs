/*
 * Process-wide settings held in static auto-properties: the message and tooltip display switches
 * start as true, and TimeoutCount starts at 3.
 */
namespace ActController2.Calveto
{
    public static class Setup
    {
        public static bool IsShowUpDownloadMessage
        {
            set;
            get;
        } = true;

        public static bool IsShowToolTipHint
        {
            set;
            get;
        } = true;

        public static byte TimeoutCount
		{
			set;
			get;
		} = 3;

		public static bool IsShowFileBackupMessage
		{
			set;
			get;
		} = true;

		public static bool IsCommShowFileBackupMessage
		{
			set;
			get;
		} = true;
	}
}
