/*
 * Extends the low-nibble Int1ByteLo_4BitLo parameter with a value-to-display table, so combo
 * entries map onto values 0 to 15, hidden from property grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
	/// <summary>
	/// ComboBox用パラメータデータ1バイト用
	/// </summary>
	[Serializable]
	public class Combo1ByteLo_4BitLo : Int1ByteLo_4BitLo
	{
		/// <summary>
		/// ComboBoxの値表示テーブル
		/// </summary>
		[Browsable(false)]
		[XmlElement(typeof(ComboBoxSrc))]
		public List<ComboBoxSrc> ComboTable;

		public Combo1ByteLo_4BitLo() { }
	}
}
