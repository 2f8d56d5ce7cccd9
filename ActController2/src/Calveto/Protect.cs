/*
 * Holds the global protection state: the user type, the protect code of the controller buffer, and
 * the combo list of the three user types. The code maps to a single flag, and IsControllerAdmit
 * allows an operation only when that flag is included in the mask passed in.
 */
using System;
using System.Collections.Generic;
using ActController2.Properties;

namespace ActController2.Calveto
{
	public static class Protect
	{
		public static readonly List<DataSource> ComboDataSource =
				new List<DataSource>
				{
					new DataSource() { User = UserType.User, Text = Resources.ProtectrNormal },
					new DataSource() { User = UserType.Administrator, Text = Resources.ProtectAdministrator },
					new DataSource() { User = UserType.Maker, Text = Resources.ProtectMaker }
				};

		[Flags]
		public enum ProtectFlg
		{
			Protect1Flag = 0x1,
			Protect2Flag = 0x2,
			Protect3Flag = 0x4,
			Protect100Flag = 0x8,
			Protect200Flag = 0x10,
			/// <summary>
			/// The masks nest: User covers all five flags, Admin drops Protect1 and Protect2, and
			/// Maker keeps only Protect100 and Protect200.
			/// </summary>
			User = Protect1Flag | Protect2Flag | Protect3Flag | Protect100Flag | Protect200Flag,
			Admin = Protect3Flag | Protect100Flag | Protect200Flag,
			Maker = Protect100Flag | Protect200Flag
		}

		public enum ProtectCode
		{
			Undefined = 0,
			Protect1 = 1,
			Protect2 = 2,
			Protect3 = 3,
			Protect100 = 100,
			Protect200 = 200
		}

		public enum UserType
		{
			User = 0,
			Administrator = 1,
			Maker = 2
		}

		public class DataSource
		{
			public UserType User { set; get; }
			public string Text { set; get; }
		}

		public static ProtectCode CurrentControllerBufferProtectCode { private set; get; } = ProtectCode.Protect1;

		public static ProtectFlg CurrentControllerBufferProtectMode
		{
			get
			{
				// Undefined and any code not listed fall back to Protect1Flag.
				ProtectFlg flg = ProtectFlg.Protect1Flag;
				switch(CurrentControllerBufferProtectCode)
				{
				case ProtectCode.Protect1: flg = ProtectFlg.Protect1Flag; break;
				case ProtectCode.Protect2: flg = ProtectFlg.Protect2Flag; break;
				case ProtectCode.Protect3: flg = ProtectFlg.Protect3Flag; break;
				case ProtectCode.Protect100: flg = ProtectFlg.Protect100Flag; break;
				case ProtectCode.Protect200: flg = ProtectFlg.Protect200Flag; break;
				}
				return flg;
			}
		}

		public static UserType User { set; get; } = UserType.User;

		public static void SetCurrentControllerBufferProtectCode(ProtectCode protect)
		{
			CurrentControllerBufferProtectCode = protect;
		}

		public static bool IsControllerAdmit(ProtectFlg flg)
		{
			// True when the current flag bit is set in flg. For example, Protect3 with Admin gives
			// 0x4 & 0x1C = 0x4, which is admitted, while Protect2 with Admin gives 0, which is
			// refused.
			if ((CurrentControllerBufferProtectMode & flg) == CurrentControllerBufferProtectMode)
				return true;
			else
				return false;
		}
	}
}
