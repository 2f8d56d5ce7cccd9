/*
 * Tree nodes for a command list. Each node subclass builds its label from a resource text plus the
 * hex function code and stores a new matching TestCommand in Tag; DefaultTitle casts Tag back to
 * build a summary from that command's name and formatted address, length or data. The base node
 * reports FunctionCode None and SortIndex 0. DragDropInfo only wraps a node reference. NodeSorter
 * orders nodes by SortIndex and then by Text.
 */
using ActController2.Serial.Protocol;
using CommsTest.Calveto;
using System.Collections;
using System.Windows.Forms;
using static ActController2.Serial.Protocol.JxcSerialProtocol;

namespace CommsTest.Ctrl
{
    // -------------------------------------------------------------------
    // 親クラス
    // -------------------------------------------------------------------
    public class CommsTestTreeViewNode : TreeNode
    {
        // ソートインデックス
        public virtual int SortIndex { get; set; } = 0;

        // ファンクションコード
        public virtual FunctionCode FunctionCode => FunctionCode.None;

        // デフォルトのコマンド名
        public virtual string DefaultTitle => $"{((TestCommand)Tag).CommandName} ({((TestCommand)Tag).FormattedAddress} / {((TestCommand)Tag).FormattedLength})";
    }

    // -------------------------------------------------------------------
    // CommsTestTreeView用Node(FC01)
    // -------------------------------------------------------------------
    public class CommsTestTreeViewNodeReadCoils : CommsTestTreeViewNode
    {
        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.ReadCoils;

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public CommsTestTreeViewNodeReadCoils()
        {
            // The label is the resource text followed by the function code as two uppercase hex
            // digits; a code of 15 becomes "(0Fh)".
            Text = Properties.Resources.ModbusTextFc01 + "(" + ((int)FunctionCode).ToString("X2") + "h)";
            // Tag must remain a TestCommand: DefaultTitle casts it, so a Tag of another type makes
            // that cast throw InvalidCastException.
            Tag = new TestCommandReadCoils();
        }
    }

    // -------------------------------------------------------------------
    // CommsTestTreeView用Node(FC02)
    // -------------------------------------------------------------------
    public class CommsTestTreeViewNodeReadInputDiscretes : CommsTestTreeViewNode
    {
        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.ReadInputDiscretes;

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public CommsTestTreeViewNodeReadInputDiscretes()
        {
            // Same pattern as the FC01 node, with the FC02 resource and command.
            Text = Properties.Resources.ModbusTextFc02 + "(" + ((int)FunctionCode).ToString("X2") + "h)";
            Tag = new TestCommandReadInputDiscretes();
        }
    }

    // -------------------------------------------------------------------
    // CommsTestTreeView用Node(FC03)
    // -------------------------------------------------------------------
    public class CommsTestTreeViewNodeReadMultipleRegisters : CommsTestTreeViewNode
    {
        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.ReadMultipleRegisters;

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public CommsTestTreeViewNodeReadMultipleRegisters()
        {
            // Same pattern again for FC03; the title uses the base format of address and length.
            Text = Properties.Resources.ModbusTextFc03 + "(" + ((int)FunctionCode).ToString("X2") + "h)";
            Tag = new TestCommandReadMultipleRegisters();
        }
    }

    // -------------------------------------------------------------------
    // CommsTestTreeView用Node(FC05)
    // -------------------------------------------------------------------
    public class CommsTestTreeViewNodeWriteCoil : CommsTestTreeViewNode
    {
        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.WriteCoil;

        // デフォルトのコマンド名
        public override string DefaultTitle => $"{((TestCommandWriteCoil)Tag).CommandName} ({((TestCommandWriteCoil)Tag).FormattedAddress} => {((TestCommandWriteCoil)Tag).FormattedData})";

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public CommsTestTreeViewNodeWriteCoil()
        {
            // This node's DefaultTitle casts Tag to TestCommandWriteCoil and shows the address and
            // ON/OFF (or nothing) in place of a length, so Tag must keep that type.
            Text = Properties.Resources.ModbusTextFc05 + "(" + ((int)FunctionCode).ToString("X2") + "h)";
            Tag = new TestCommandWriteCoil();
        }
    }

    // -------------------------------------------------------------------
    // CommsTestTreeView用Node(FC08)
    // -------------------------------------------------------------------
    public class CommsTestTreeViewNodeDiagnostics : CommsTestTreeViewNode
    {
        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.Diagnostics;

        // デフォルトのコマンド名
        public override string DefaultTitle => $"{((TestCommandDiagnostics)Tag).CommandName} (Data: {((TestCommandDiagnostics)Tag).FormattedData}h)";

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public CommsTestTreeViewNodeDiagnostics()
        {
            // DefaultTitle casts Tag to TestCommandDiagnostics and appends "h" to FormattedData,
            // so Tag must stay of that type.
            Text = Properties.Resources.ModbusTextFc08 + "(" + ((int)FunctionCode).ToString("X2") + "h)";
            Tag = new TestCommandDiagnostics();
        }
    }

    // -------------------------------------------------------------------
    // CommsTestTreeView用Node(FC0F)
    // -------------------------------------------------------------------
    public class CommsTestTreeViewNodeForceMultipleCoils : CommsTestTreeViewNode
    {
        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.ForceMultipleCoils;

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public CommsTestTreeViewNodeForceMultipleCoils()
        {
            // FC0F uses the base title format, so its length text comes from the command's DataNum
            // byte.
            Text = Properties.Resources.ModbusTextFc0F + "(" + ((int)FunctionCode).ToString("X2") + "h)";
            Tag = new TestCommandForceMultipleCoils();
        }
    }

    // -------------------------------------------------------------------
    // CommsTestTreeView用Node(FC10)
    // -------------------------------------------------------------------
    public class CommsTestTreeViewNodeWriteMultipleRegisters : CommsTestTreeViewNode
    {
        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.WriteMultipleRegisters;

        // デフォルトのコマンド名
        public override string DefaultTitle => $"{((TestCommandWriteMultipleRegisters)Tag).CommandName} ({((TestCommandWriteMultipleRegisters)Tag).FormattedAddress} / {((TestCommandWriteMultipleRegisters)Tag).FormattedLength})";

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public CommsTestTreeViewNodeWriteMultipleRegisters()
        {
            // DefaultTitle casts Tag to TestCommandWriteMultipleRegisters, so Tag must stay of
            // that type.
            Text = Properties.Resources.ModbusTextFc10 + "(" + ((int)FunctionCode).ToString("X2") + "h)";
            Tag = new TestCommandWriteMultipleRegisters();
        }
    }

    // -------------------------------------------------------------------
    // CommsTestTreeView用Node(Original)
    // -------------------------------------------------------------------
    public class CommsTestTreeViewNodeOriginal : CommsTestTreeViewNode
    {
        // ファンクションコード
        public override FunctionCode FunctionCode => FunctionCode.None;

        // デフォルトのコマンド名
        public override string DefaultTitle => $"{((TestCommandOriginal)Tag).CommandName} (Data: {((TestCommandOriginal)Tag).FormattedData})";

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public CommsTestTreeViewNodeOriginal()
        {
            // No function code is formatted here: the label ends in "(-)" and FunctionCode stays
            // None.
            Text = Properties.Resources.ModbusTextOriginal + "(-)";
            Tag = new TestCommandOriginal();
        }
    }

    // -------------------------------------------------------------------
    // ドラッグ＆ドロップ用情報クラス
    // -------------------------------------------------------------------
    public class DragDropInfo
    {
        // コントロール
        public CommsTestTreeViewNode Control { get; private set; }

        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public DragDropInfo(CommsTestTreeViewNode control)
        {
            // Only the reference is kept; the node itself is not copied.
            Control = control;
        }
    }

    // -------------------------------------------------------------------
    // Node用ソートクラス
    // -------------------------------------------------------------------
    public class NodeSorter : IComparer
    {
        //----------------------------------------------
        // 内部メソッド
        //----------------------------------------------
        public int Compare(object x, object y)
        {
            // A lower SortIndex sorts first: indices 2 and 5 give 2 - 5 = -3, so x comes before y.
            CommsTestTreeViewNode tx = x as CommsTestTreeViewNode;
            CommsTestTreeViewNode ty = y as CommsTestTreeViewNode;
            if (ty.SortIndex != tx.SortIndex)
            {
                return tx.SortIndex - ty.SortIndex;
            }
            // Equal indices fall back to string.Compare on the node text, which compares using the
            // current culture.
            return (string.Compare(tx.Text, ty.Text));
        }
    }
}
