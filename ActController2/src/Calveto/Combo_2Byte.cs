/*
 * Combo2Byte adds a combo box value table to the two-byte Int2Byte parameter, and each ComboBoxSrc
 * entry pairs a Value string with the Display text shown for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
	/// <summary>
	/// ComboBox用パラメータデータ2バイト用
	/// </summary>
	[Serializable]
	public class Combo2Byte : Int2Byte
	{
		/// <summary>
		/// ComboBoxの値表示テーブル
		/// </summary>
		[Browsable(false)]
		[XmlElement(typeof(ComboBoxSrc))]
		public List<ComboBoxSrc> ComboTable;

		public Combo2Byte() { }
	}

	[Serializable]
	public class ComboBoxSrc
	{
		public string Value
		{ get; set; }
		public string Display
		{ get; set; }

		public ComboBoxSrc() { }
	}
}
