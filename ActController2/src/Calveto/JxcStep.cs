/*
 * Holds one step of a slave's step data as twelve typed parameter objects loaded from an XML
 * template in the Sys folder. Each parameter is exposed as a string column, and the length-based
 * parameters also get an inch column. Getters return empty text while Move's edit value has no
 * display entry, and Threshold and PushSpeed also return empty while Thrust.Edit is not positive.
 * Setters pass through whenever the parameter exists. Assigning StepNo renumbers every parameter,
 * which moves its word address, and defaults come either from the template or from the slave's
 * EEPROM.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using JXCController;
using Mac;
using JXCController.Calveto;

namespace ActController2.Calveto
{
    /// <summary>
    /// スレーブのステップデータを表現するクラス
    /// </summary>
    [Serializable]
    public class JxcStep
    {
        [Browsable(false)]
        [XmlAttribute("Version")]
        public string Version
        {
            // Read from an XML attribute on the root element rather than from a child element;
            // stays empty when the file has none.
            get;set;
        } = string.Empty;

        [Browsable(false)]
        public bool Visible
        {
            // Returns false when Move is null or its StrEdit matches no ComboTable entry. In that
            // case every value getter below, except EditMove and EditComment, returns empty text,
            // while the setters still write.
            get
            {
                if (Move == null)
                {
                    return false;
                }
                if (Move.StrEditDisp == string.Empty)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// The header ends in a line break, like the two-line name/unit headers of the other
        /// columns.
        /// </summary>
        [Browsable(true)]
        [DisplayName("No.\r\n")]
        public int StepNo
        {
            get
            {
                // Move's number stands for the whole step; a missing Move also reads as 0, which
                // is a real step number too.
                return Move?.StepNo ?? 0;
            }
            set
            {
                // 関連付けられている全てのStepBaseのStepNoを変更する
                foreach (StepBase item in Items)
                {
                    item.StepNo = value;
                }
            }
        }
        /// <summary>
        /// Browsable(false) keeps the parameter objects out of attribute-driven UI; the Edit string
        /// properties are the visible columns.
        /// </summary>
        [Browsable(false)]
        [XmlElement(Type = typeof(Move))]
        public Move Move { get; set; }
        [Browsable(true)]
        [DisplayName("動作方法\r\n")]
        public string EditMove
        {
            // Unlike the value columns, the operation text shows whether or not Visible is true,
            // so an operation can be chosen on a blank step.
            get
            {
                if (Move != null)
                {
                    return Move.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (Move != null)
                {
                    Move.StrEdit = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(Speed))]
        public Speed Speed { get; set; }
        /// <summary>
        /// Reads are blank while Visible is false, but writes still reach Speed.StrEdit; every
        /// value column below follows this pattern.
        /// </summary>
        [Browsable(true)]
        [DisplayName("速度\r\nmm/s")]
        public string EditSpeed
        {
            get
            {
                if (Visible && Speed != null)
                {
                    return Speed.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (Speed != null)
                {
                    Speed.StrEdit = value;
                }
            }
        }
        [Browsable(true)]
        public string EditSpeedInch
        {
            // Goes through StrEditInch instead of StrEdit, with the same Visible gate and null
            // handling as EditSpeed.
            get
            {
                if (Visible && Speed != null)
                {
                    return Speed.StrEditInch;
                }
                return string.Empty;
            }
            set
            {
                if (Speed != null)
                {
                    Speed.StrEditInch = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(Position))]
        public Position Position { get; set; }
        [Browsable(true)]
        [DisplayName("位置\r\nmm")]
        public string EditPosition
        {
            get
            {
                if (Visible && Position != null)
                {
                    return Position.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (Position != null)
                {
                    Position.StrEdit = value;
                }
            }
        }
        [Browsable(true)]
        public string EditPositionInch
        {
            get
            {
                if (Visible && Position != null)
                {
                    return Position.StrEditInch;
                }
                return string.Empty;
            }
            set
            {
                if (Position != null)
                {
                    Position.StrEditInch = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(Accel))]
        public Accel Accel { get; set; }
        [Browsable(true)]
        [DisplayName("加速度\r\nmm/s^2")]
        public string EditAccel
        {
            get
            {
                if (Visible && Accel != null)
                {
                    return Accel.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (Accel != null)
                {
                    Accel.StrEdit = value;
                }
            }
        }
        [Browsable(true)]
        public string EditAccelInch
        {
            get
            {
                if (Visible && Accel != null)
                {
                    return Accel.StrEditInch;
                }
                return string.Empty;
            }
            set
            {
                if (Accel != null)
                {
                    Accel.StrEditInch = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(Decel))]
        public Decel Decel { get; set; }
        [Browsable(true)]
        [DisplayName("減速度\r\nmm/s^2")]
        public string EditDecel
        {
            get
            {
                if (Visible && Decel != null)
                {
                    return Decel.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (Decel != null)
                {
                    Decel.StrEdit = value;
                }
            }
        }
        [Browsable(true)]
        public string EditDecelInch
        {
            get
            {
                if (Visible && Decel != null)
                {
                    return Decel.StrEditInch;
                }
                return string.Empty;
            }
            set
            {
                if (Decel != null)
                {
                    Decel.StrEditInch = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(Thrust))]
        public Thrust Thrust { get; set; }
        /// <summary>
        /// Its edit value gates EditThreshold and EditPushSpeed; Thrust's own EditStatus accepts
        /// zero outside its limits.
        /// </summary>
        [Browsable(true)]
        [DisplayName("押当推力\r\n%")]
        public string EditThrust
        {
            get
            {
                if (Visible && Thrust != null)
                {
                    return Thrust.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (Thrust != null)
                {
                    Thrust.StrEdit = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(Threshold))]
        public Threshold Threshold { get; set; }
        [Browsable(true)]
        [DisplayName("しきい値\r\n%")]
        public string EditThreshold
        {
            get
            {
                // Thrust.Edit is read without a null check, so Thrust must exist whenever Visible
                // and Threshold hold. A zero or negative thrust blanks this column.
                if (Visible && Threshold != null && Thrust.Edit > 0)
                {
                    return Threshold.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (Threshold != null)
                {
                    Threshold.StrEdit = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(PushSpeed))]
        public PushSpeed PushSpeed { get; set; }
        [Browsable(true)]
        [DisplayName("押当速度\r\nmm/s")]
        public string EditPushSpeed
        {
            get
            {
                // Uses the same thrust gate as EditThreshold, so with a thrust of 0 the push speed
                // shows empty.
                if (Visible && PushSpeed != null && Thrust.Edit > 0)
                {
                    return PushSpeed.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (PushSpeed != null)
                {
                    PushSpeed.StrEdit = value;
                }
            }
        }
        [Browsable(true)]
        public string EditPushSpeedInch
        {
            get
            {
                // Only Visible and PushSpeed are tested here, so the inch push speed shows even
                // when Thrust.Edit is 0.
                if (Visible && PushSpeed != null)
                {
                    return PushSpeed.StrEditInch;
                }
                return string.Empty;
            }
            set
            {
                if (PushSpeed != null)
                {
                    PushSpeed.StrEditInch = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(PosThrust))]
        public PosThrust PosThrust { get; set; }
        [Browsable(true)]
        [DisplayName("位置決推力\r\n%")]
        public string EditPosThrust
        {
            get
            {
                if (Visible && PosThrust != null)
                {
                    return PosThrust.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (PosThrust != null)
                {
                    PosThrust.StrEdit = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(Area1))]
        public Area1 Area1 { get; set; }
        /// <summary>
        /// Area1 and Area2 accept zero in their EditStatus even outside Min and Max.
        /// </summary>
        [Browsable(true)]
        [DisplayName("エリア1\r\nmm")]
        public string EditArea1
        {
            get
            {
                if (Visible && Area1 != null)
                {
                    return Area1.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (Area1 != null)
                {
                    Area1.StrEdit = value;
                }
            }
        }
        [Browsable(true)]
        public string EditArea1Inch
        {
            get
            {
                if (Visible && Area1 != null)
                {
                    return Area1.StrEditInch;
                }
                return string.Empty;
            }
            set
            {
                if (Area1 != null)
                {
                    Area1.StrEditInch = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(Area2))]
        public Area2 Area2 { get; set; }
        [Browsable(true)]
        [DisplayName("エリア2\r\nmm")]
        public string EditArea2
        {
            get
            {
                if (Visible && Area2 != null)
                {
                    return Area2.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (Area2 != null)
                {
                    Area2.StrEdit = value;
                }
            }
        }
        [Browsable(true)]
        public string EditArea2Inch
        {
            get
            {
                if (Visible && Area2 != null)
                {
                    return Area2.StrEditInch;
                }
                return string.Empty;
            }
            set
            {
                if (Area2 != null)
                {
                    Area2.StrEditInch = value;
                }
            }
        }

        [Browsable(false)]
        [XmlElement(Type = typeof(PosWidth))]
        public PosWidth PosWidth { get; set; }
        [Browsable(true)]
        [DisplayName("位置決幅\r\nmm")]
        public string EditPosWidth
        {
            get
            {
                if (Visible && PosWidth != null)
                {
                    return PosWidth.StrEdit;
                }
                return string.Empty;
            }
            set
            {
                if (PosWidth != null)
                {
                    PosWidth.StrEdit = value;
                }
            }
        }
        [Browsable(true)]
        public string EditPosWidthInch
        {
            get
            {
                if (Visible && PosWidth != null)
                {
                    return PosWidth.StrEditInch;
                }
                return string.Empty;
            }
            set
            {
                if (PosWidth != null)
                {
                    PosWidth.StrEditInch = value;
                }
            }
        }

        /// <summary>
        /// Plain text kept only on this object. It is not in Items, so address selection, byte
        /// output and EEPROM defaults never touch it.
        /// </summary>
        [Browsable(true)]
        [DisplayName("コメント\r\n")]
        public string EditComment { get; set; }

        /// <summary>
        /// Builds a new list on every read, in the fixed order Move to PosWidth, and lists null
        /// parameters as null entries. JxcSteps relies on Items[0] being Move when it computes byte
        /// offsets, and on this order when it selects and packs parameters.
        /// </summary>
        public List<StepBase> Items => new List<StepBase>() { Move, Speed, Position, Accel, Decel, Thrust, Threshold, PushSpeed, PosThrust, Area1, Area2, PosWidth };

        /// <summary>
        /// 項目の現在値をデフォルトにする
        /// 速度、加速度、減速度、押当推力、押当しきい値、押当速度、位置決推力、エリア1、エリア2、位置決幅は、
        /// スレーブのEEPROM ８９～１０１の値をデフォルトにする。
        /// </summary>
        public void SetDefault(Slave controller = null)
        {
            // A missing controller or a SlaveId of 0 falls back to the template defaults;
            // otherwise every parameter must be non-null.
            if(controller is null || controller.SlaveId == 0)
            {
                // With no arguments, C# binds this call to the private parameterless overload
                // because it needs no default-filled parameter, so it does not recurse.
                SetDefault();
            }
            else
            {
                // Move and Position always take the template default. The other ten read EEPROM
                // addresses 89 to 95 with a count of 1 through Required.MakeWord, or addresses 96,
                // 98 and 100 with a count of 2 through MakeDWord. Each result is multiplied by the
                // parameter's Shift and formatted with the pattern from GetDoubleFmt.
                Move.StrEdit = Move.StrDefault;
                Speed.StrEdit = string.Format(Speed.GetDoubleFmt(Speed.Shift), (Required.MakeWord(controller.ReadEeprom(89, 1)) * Speed.Shift));
                Position.StrEdit = Position.StrDefault;
                Accel.StrEdit = string.Format(Accel.GetDoubleFmt(Accel.Shift), (Required.MakeWord(controller.ReadEeprom(90, 1)) * Accel.Shift));
                Decel.StrEdit = string.Format(Decel.GetDoubleFmt(Decel.Shift), (Required.MakeWord(controller.ReadEeprom(91, 1)) * Decel.Shift));
                Thrust.StrEdit = string.Format(Thrust.GetDoubleFmt(Thrust.Shift), (Required.MakeWord(controller.ReadEeprom(92, 1)) * Thrust.Shift));
                Threshold.StrEdit = string.Format(Threshold.GetDoubleFmt(Threshold.Shift), (Required.MakeWord(controller.ReadEeprom(93, 1)) * Threshold.Shift));
                PushSpeed.StrEdit = string.Format(PushSpeed.GetDoubleFmt(PushSpeed.Shift), (Required.MakeWord(controller.ReadEeprom(94, 1)) * PushSpeed.Shift));
                PosThrust.StrEdit = string.Format(PosThrust.GetDoubleFmt(PosThrust.Shift), (Required.MakeWord(controller.ReadEeprom(95, 1)) * PosThrust.Shift));
                Area1.StrEdit = string.Format(Area1.GetDoubleFmt(Area1.Shift), (Required.MakeDWord(controller.ReadEeprom(96, 2)) * Area1.Shift));
                Area2.StrEdit = string.Format(Area1.GetDoubleFmt(Area2.Shift), (Required.MakeDWord(controller.ReadEeprom(98, 2)) * Area2.Shift));
                PosWidth.StrEdit = string.Format(PosWidth.GetDoubleFmt(PosWidth.Shift), (Required.MakeDWord(controller.ReadEeprom(100, 2)) * PosWidth.Shift));
            }
            // Runs on both paths, so every reset also empties the comment.
            ClearComment();
        }
        /// <summary>
        /// 項目の現在値をデフォルトにする
        /// </summary>
        private void SetDefault()
        {
            Move.StrEdit = Move.StrDefault;
            Speed.StrEdit = Speed.StrDefault;
            Position.StrEdit = Position.StrDefault;
            Accel.StrEdit = Accel.StrDefault;
            Decel.StrEdit = Decel.StrDefault;
            Thrust.StrEdit = Thrust.StrDefault;
            Threshold.StrEdit = Threshold.StrDefault;
            PushSpeed.StrEdit = PushSpeed.StrDefault;
            PosThrust.StrEdit = PosThrust.StrDefault;
            Area1.StrEdit = Area1.StrDefault;
            Area2.StrEdit = Area2.StrDefault;
            PosWidth.StrEdit = PosWidth.StrDefault;
            ClearComment();
        }
        public void ClearComment()
        {
            EditComment = string.Empty;
        }

        /// <summary>
        /// オブジェクトに含まれているパラメータのダンプ
        /// </summary>
        public void Dump()
        {
            // Writes each parameter's ToString to the console in Items order; a null parameter
            // throws here.
            foreach (var item in Items)
            {
                Console.WriteLine(item.ToString());
            }
        }

        /// <summary>
        /// Sysフォルダのファイルからステップデータを読み込む
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>読み込んだステップデータ、読み込めなかった場合はnull</returns>
        public static JxcStep Deserialize(string fileName)
        {
            // Returns null when neither path exists or when the XML fails to deserialize.
            JxcStep step = null;

            // XMLファイルを読み込み
            XmlSerializer serializer = new XmlSerializer(typeof(JxcStep));

            // Relative paths, so they resolve against the process's current directory.
            string filePath = @"Sys\" + fileName;

            // カルチャフォルダ上のファイルを優先する
            string filePathCulture = @"Sys\" + CultureInfo.CurrentUICulture.Name + @"\" + fileName;
            // With a UI culture named ja-JP, Sys\ja-JP\fileName wins, and Sys\fileName is used
            // only when that file is absent.
            if (File.Exists(filePathCulture))
            {
                filePath = filePathCulture;
            }

            if (File.Exists(filePath))
            {
                // Opening the stream sits outside the try, so file access errors reach the caller;
                // only deserialization errors are caught.
                using (FileStream fs = new System.IO.FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        // Any exception while parsing leaves step null, so callers see the same
                        // result as for a missing file.
                        step = (JxcStep)serializer.Deserialize(fs);
                    }
                    catch (Exception)
                    {

                    }
                }
                if (step != null)
                {
                    // デフォルト値をテキストへ記録
                    foreach (var item in step.Items)
                    {
                        item.StrEdit = item.StrDefault;
                    }
                }
            }
            return step;
        }
    }
}
