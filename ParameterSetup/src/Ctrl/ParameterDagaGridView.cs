using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ActController2.Calveto;

namespace ParameterSetup.Ctrl
{
	/// <summary>
	/// Grid of parameters, one row each: No, name, setting (edit value; a choice list where the
	/// parameter has a ComboTable), unit, controller value and range. The cells are read from the
	/// parameters whenever the grid paints, and an edit is written to the row's StrEdit. Settings
	/// whose status is an error are shown red, changed ones blue.
	/// </summary>
	public class ParameterDagaGridView : DataGridView
	{
		public class SetInfoEventArgs : EventArgs
		{
			public string Title { get; set; }
			public string Info { get; set; }
			public string ImageRtf { get; set; } = string.Empty;
		}
		public delegate void SetInfoHandler(object sender, SetInfoEventArgs e);
		public delegate void SetProtectHandler(Protect.ProtectCode protect);

		/// <summary>Raised with the name and description of the selected parameter.</summary>
		public event SetInfoHandler SetInfoEvent;
		/// <summary>Raised when the protect code parameter is edited, with its new value.</summary>
		public event SetProtectHandler SetProtectEvent;

		private enum GridCol { No, Name, Edit, Unit, Ctrl, Range }

		public List<ParamBase> Params { get; }

		private bool isOffline = true;

		public ParameterDagaGridView(List<ParamBase> paramList)
		{
			this.Params = paramList;
			this.VirtualMode = true;
			this.AllowUserToAddRows = false;
			this.AllowUserToDeleteRows = false;
			this.AllowUserToResizeRows = false;
			this.RowHeadersVisible = false;
			this.MultiSelect = false;
			this.SelectionMode = DataGridViewSelectionMode.CellSelect;
			this.BackgroundColor = Color.White;
			this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			this.Columns.Add(GridCol.No.ToString(), Properties.Resources.GridHeaderNo);
			this.Columns.Add(GridCol.Name.ToString(), Properties.Resources.GridHeaderName);
			this.Columns.Add(GridCol.Edit.ToString(), Properties.Resources.GridHeaderEdit);
			this.Columns.Add(GridCol.Unit.ToString(), Properties.Resources.GridHeaderUnit);
			this.Columns.Add(GridCol.Ctrl.ToString(), Properties.Resources.GridHeaderCtrl);
			this.Columns.Add(GridCol.Range.ToString(), Properties.Resources.GridHeaderRange);
			int[] widths = { 40, 160, 100, 50, 90, 120 };
			foreach (DataGridViewColumn column in this.Columns)
			{
				column.Width = widths[column.Index];
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
				column.ReadOnly = column.Index != (int)GridCol.Edit;
			}
			this.Columns[(int)GridCol.Name].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.RowCount = paramList.Count;
			for (int i = 0; i < paramList.Count; i++)
			{
				List<ComboBoxSrc> table = ComboTable(paramList[i]);
				if (table != null)
				{
					var cell = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat, DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
					cell.Items.AddRange(table.Select(item => (object)item.Display).ToArray());
					this.Rows[i].Cells[(int)GridCol.Edit] = cell;
				}
			}
			this.SetProtectList();
		}

		/// <summary>The choices of a Combo* parameter (each has a ComboTable field), else null.</summary>
		private static List<ComboBoxSrc> ComboTable(ParamBase param)
		{
			return param.GetType().GetField("ComboTable")?.GetValue(param) as List<ComboBoxSrc>;
		}

		private static string ToDisplay(ParamBase param, string value)
		{
			return ComboTable(param)?.Find(item => item.Value == value)?.Display ?? value;
		}

		private static string FromDisplay(ParamBase param, string display)
		{
			return ComboTable(param)?.Find(item => item.Display == display)?.Value ?? display;
		}

		/// <summary>"min - max" in the display unit, for numeric parameters.</summary>
		private static string Range(ParamBase param)
		{
			double min, max;
			if (param is IntParam<int> intParam) { min = intParam.Min; max = intParam.Max; }
			else if (param is IntParam<long> longParam) { min = longParam.Min; max = longParam.Max; }
			else { return string.Empty; }
			if (ComboTable(param) != null) { return string.Empty; }
			if (Unit.IsInch && param.Unit.Contains("{Unit}"))
			{
				string fmt = param.GetDoubleFmtInch(param.Shift);
				return string.Format(fmt, param.ToInch(min * param.Shift)) + " - " + string.Format(fmt, param.ToInch(max * param.Shift));
			}
			string format = param.GetDoubleFmt(param.Shift);
			return string.Format(format, min * param.Shift) + " - " + string.Format(format, max * param.Shift);
		}

		protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
		{
			ParamBase param = this.Params[e.RowIndex];
			switch ((GridCol)e.ColumnIndex)
			{
				case GridCol.No: e.Value = param.No; break;
				case GridCol.Name: e.Value = param.Name; break;
				case GridCol.Edit: e.Value = ToDisplay(param, Unit.IsInch ? param.StrEditInch : param.StrEdit); break;
				case GridCol.Unit: e.Value = param.FormattedUnit; break;
				case GridCol.Ctrl: e.Value = ToDisplay(param, Unit.IsInch ? param.StrCtrlInch : param.StrCtrl); break;
				case GridCol.Range: e.Value = Range(param); break;
			}
			base.OnCellValueNeeded(e);
		}

		protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
		{
			if (e.ColumnIndex != (int)GridCol.Edit)
			{
				return;
			}
			ParamBase param = this.Params[e.RowIndex];
			string text = FromDisplay(param, e.Value?.ToString() ?? string.Empty).Trim();
			if (Unit.IsInch)
			{
				param.StrEditInch = text;
			}
			else
			{
				param.StrEdit = text;
			}
			if (param is ActController2.Calveto.ProtectCode protect && param.EditStatus != ParamBase.StatusType.NotNumericError)
			{
				this.SetProtectEvent?.Invoke((Protect.ProtectCode)protect.Edit);
			}
			base.OnCellValuePushed(e);
			this.InvalidateRow(e.RowIndex);
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			if (e.RowIndex >= 0 && e.ColumnIndex == (int)GridCol.Edit)
			{
				switch (this.Params[e.RowIndex].EditStatus)
				{
					case ParamBase.StatusType.UpperLimitError:
					case ParamBase.StatusType.LowerLimitError:
					case ParamBase.StatusType.NotNumericError:
						e.CellStyle.BackColor = Color.MistyRose;
						e.CellStyle.ForeColor = Color.Red;
						break;
					case ParamBase.StatusType.Update:
						e.CellStyle.ForeColor = Color.Blue;
						break;
				}
			}
		}

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			this.SetInfo();
		}

		/// <summary>Combo values not in the list show as blank instead of raising a dialog.</summary>
		protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
		{
			e.ThrowException = false;
		}

		/// <summary>
		/// Raises SetInfoEvent for the selected parameter (the first row when none is selected).
		/// </summary>
		public void SetInfo()
		{
			int row = this.CurrentCell?.RowIndex ?? 0;
			if (row < this.Params.Count)
			{
				ParamBase param = this.Params[row];
				this.SetInfoEvent?.Invoke(this, new SetInfoEventArgs { Title = param.Name, Info = param.FormattedInfo });
			}
		}

		/// <summary>
		/// Follows a change of setup (unit, messages): the values are shown again.
		/// </summary>
		public void UpdateSetup()
		{
			this.Invalidate();
		}

		/// <summary>
		/// Offline (no controller) the grid is read-only.
		/// </summary>
		public void SetReadOnly(bool isReadOnly)
		{
			this.isOffline = isReadOnly;
			this.SetProtectList();
		}

		/// <summary>
		/// The protect code parameter may be changed by an administrator or the maker only; the
		/// other settings by every user while a controller is connected.
		/// </summary>
		public void SetProtectList()
		{
			for (int i = 0; i < this.Params.Count; i++)
			{
				bool isProtected = this.Params[i] is ActController2.Calveto.ProtectCode && Protect.User == Protect.UserType.User;
				this.Rows[i].Cells[(int)GridCol.Edit].ReadOnly = this.isOffline || isProtected;
			}
		}
	}
}
