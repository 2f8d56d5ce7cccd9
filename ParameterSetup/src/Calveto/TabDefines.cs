/*
 * Holds the parameter tabs of an XML definition and works across all of them: loading the
 * definition, moving values between parameters and byte buffers for a word window, and recomputing
 * integer limits from other parameters. Each tab owns a JxcParams list, and AllParam flattens
 * these in tab order. Lookups by address therefore search every tab and take the first match.
 * Limits are computed from the current Edit or Ctrl of referenced parameters, never from their
 * limits. So the order parameters are visited in does not matter, but SetLimitValue has to run
 * again after those values change.
 */
using ActController2.Calveto;
using ParameterSetup.Ctrl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ParameterSetup.Calveto
{
    /// <summary>
    /// Root element of the definition file.
    /// </summary>
    [Serializable]
    public class TabDefines
    {
        [XmlAttribute("Version")]
        [Browsable(false)]
        public string Version { get; set; } = string.Empty;

        [XmlElement()]
        public List<ParameterTabPage> TabList { get; set; } = new List<ParameterTabPage>();

        /// <summary>
        /// Built anew on each get, so adding to or removing from the returned list changes no tab.
        /// </summary>
        private List<ParamBase> AllParam
        {
            get
            {
                List<ParamBase> paramList = new List<ParamBase>();
                foreach (ParameterTabPage item in this.TabList)
                {
                    paramList.AddRange(item.ParamList.Params);
                }

                return paramList;
            }
        }

        /// <summary>
        /// Returns a new instance instead of filling this one. A copy under Sys/&lt;current UI
        /// culture name&gt; wins over the one directly under Sys. If neither exists, or reading
        /// throws before the result is assigned, null is returned, because every exception is
        /// discarded.
        /// </summary>
        public TabDefines Deserialize(string fileName)
        {
            TabDefines tabDefines = null;
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(TabDefines));
                string path = Path.Combine("Sys", fileName);
                string culturePath = Path.Combine("Sys", CultureInfo.CurrentUICulture.Name, fileName);
                if (File.Exists(culturePath))
                {
                    path = culturePath;
                }

                if (File.Exists(path))
                {
                    using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        tabDefines = (TabDefines)xmlSerializer.Deserialize(fs);
                    }

                    // Loaded parameters start with their edit text equal to the default.
                    foreach (ParameterTabPage tab in tabDefines.TabList)
                    {
                        foreach (ParamBase item in tab.ParamList.Params)
                        {
                            item.StrEdit = item.StrDefault;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return tabDefines;
        }

        /// <summary>
        /// Only a tab that holds the whole window contributes, so a window crossing a tab boundary
        /// yields no bytes. The tab's own selection drops parameters whose No isn't positive.
        /// </summary>
        public List<byte> ToByteList(uint wAddress, uint wLength)
        {
            List<byte> byteList = new List<byte>();
            foreach (ParameterTabPage tab in this.TabList)
            {
                // E.g. a tab at word 0 with length 100 holds window 90/10 but not 95/10.
                if (tab.WordAddressDec <= wAddress && wAddress + wLength <= tab.WordAddressDec + tab.WordLength)
                {
                    List<ParamBase> paramBaseList = tab.ParamList.SelectParamBaseList(wAddress, wLength, ParamBase.StatusType.Undef);
                    byteList.AddRange(tab.ParamList.ToByteList(paramBaseList, wAddress << 1));
                }
            }

            return byteList;
        }

        /// <summary>
        /// Uses the same whole-window containment test as ToByteList before clearing controller
        /// text.
        /// </summary>
        public void ClearCtrlValue(uint wAddress, uint wLength)
        {
            List<ParamBase> list = new List<ParamBase>();
            foreach (ParameterTabPage tab in this.TabList)
            {
                if (tab.WordAddressDec <= wAddress && wAddress + wLength <= tab.WordAddressDec + tab.WordLength)
                {
                    list.AddRange(tab.ParamList.SelectParamBaseList(wAddress, wLength));
                }
            }

            foreach (ParamBase item in list)
            {
                item.ClearStrCtrl();
            }
        }

        /// <summary>
        /// Both buffers must reach each selected parameter's offset plus its Byte count. Unlike the
        /// byte writers, selection here spans every tab and keeps parameters whose No isn't
        /// positive.
        /// </summary>
        public void SetValueToList(uint wAddress, uint wLength, List<byte> editFrom, List<byte> ctrlFrom)
        {
            // Offsets into both buffers are measured from the byte address of wAddress, where the
            // buffers start.
            List<ParamBase> list = SelectParamBaseList(wAddress, wLength);
            uint startByte = wAddress << 1;
            foreach (ParamBase item in list)
            {
                // E.g. a parameter at byte 36 in a window starting at word 16 (byte 32) reads from
                // index 4.
                uint index = item.ByteAddress - startByte;
                // An edit out of range stays while the buffer holds the bytes it was stored as:
                // read back, they would give a value in range that the next write sends.
                if ((item.EditStatus != ParamBase.StatusType.UpperLimitError && item.EditStatus != ParamBase.StatusType.LowerLimitError)
                    || !item.EditToByteList().SequenceEqual(editFrom.GetRange((int)index, item.Byte)))
                {
                    item.ToStrEdit(editFrom, index);
                }
                // Controller text is refreshed whatever the edit status.
                item.ToStrCtrl(ctrlFrom, index);
            }
        }

        /// <summary>
        /// The default length of one word selects the parameters at a single address; No is not
        /// checked, unlike the per-tab selection.
        /// </summary>
        public List<ParamBase> SelectParamBaseList(uint wAddress, uint wLength = 1, ParamBase.StatusType status = ParamBase.StatusType.Undef)
        {
            if (status == ParamBase.StatusType.Undef)
            {
                return this.AllParam.FindAll((ParamBase item) => wAddress <= item.WordAddressDec && item.WordAddressDec < wAddress + wLength);
            }

            return this.AllParam.FindAll((ParamBase item) => wAddress <= item.WordAddressDec && item.WordAddressDec < wAddress + wLength && item.EditStatus == status);
        }

        /// <summary>
        /// Model entries get no limits; Long8Byte is computed in long, and every other parameter is
        /// cast to IntParam&lt;int&gt;.
        /// </summary>
        public void SetLimitValue()
        {
            List<ParamBase> all_params = this.AllParam.FindAll(delegate (ParamBase item)
            {
                Type type = item.GetType();
                return type != typeof(Model);
            });
            foreach (ParamBase item in all_params)
            {
                ParamBase param = item;
                // Continue keeps a long parameter from also going through the int path.
                if (item.GetType() == typeof(Long8Byte))
                {
                    this.SetMaxValue<long>(this.AllParam, ref param);
                    this.SetMinValue<long>(this.AllParam, ref param);
                    continue;
                }

                this.SetMaxValue<int>(this.AllParam, ref param);
                this.SetMinValue<int>(this.AllParam, ref param);
            }
        }

        /// <summary>
        /// Referenced parameters are found by the absolute value of the stored word address, and a
        /// negative stored address makes that term subtract. With an offset reference and a main
        /// reference that both resolve, Max = ±ref + ±ofs.Edit, where ref is Ctrl when IsRefEeprom
        /// is set and Edit otherwise. E.g. main at 32 (Edit 100) and offset stored as -33 (Edit 30)
        /// give 70.
        /// </summary>
        private void SetMaxValue<T>(List<ParamBase> paramList, ref ParamBase param)
        {
            if (((IntParam<T>)param).MaxRefOfsAddress != null)
            {
                int ofsSign = 1;
                if (((IntParam<T>)param).MaxRefOfsAddress.WordAddressDec < 0)
                {
                    ofsSign = -1;
                }

                int adrs = ofsSign * ((IntParam<T>)param).MaxRefOfsAddress.WordAddressDec;
                // An unresolved offset parameter leaves Max unchanged.
                ParamBase ofsParam = paramList.Find((ParamBase item) => item.WordAddressDec == adrs);
                if (ofsParam != null)
                {
                    ParamBase paramBase = null;
                    if (((IntParam<T>)param).MaxRefAddress != null)
                    {
                        int refSign = 1;
                        if (((IntParam<T>)param).MaxRefAddress.WordAddressDec < 0)
                        {
                            refSign = -1;
                        }

                        int refadrs = refSign * ((IntParam<T>)param).MaxRefAddress.WordAddressDec;
                        paramBase = paramList.Find((ParamBase item) => item.WordAddressDec == refadrs);
                        if (paramBase != null)
                        {
                            if (typeof(T) == typeof(long))
                            {
                                long refValue = ((IntParam<long>)paramBase).Edit;
                                if (((IntParam<T>)param).MaxRefAddress.IsRefEeprom)
                                {
                                    refValue = ((IntParam<long>)paramBase).Ctrl;
                                }

                                ((IntParam<long>)param).Max = refSign * refValue + ofsSign * ((IntParam<long>)ofsParam).Edit;
                            }
                            else
                            {
                                int refValue = ((IntParam<int>)paramBase).Edit;
                                if (((IntParam<T>)param).MaxRefAddress.IsRefEeprom)
                                {
                                    refValue = ((IntParam<int>)paramBase).Ctrl;
                                }

                                ((IntParam<int>)param).Max = refSign * refValue + ofsSign * ((IntParam<int>)ofsParam).Edit;
                            }
                        }
                    }

                    // When the main reference is absent or unresolved, its OffsetValue, or 0 if it
                    // is absent, stands in for it.
                    if (paramBase == null)
                    {
                        if (typeof(T) == typeof(long))
                        {
                            ((IntParam<long>)param).Max = ((((IntParam<long>)param).MaxRefAddress != null) ? ((IntParam<long>)param).MaxRefAddress.OffsetValue : 0) + ofsSign * ((IntParam<long>)ofsParam).Edit;
                        }
                        else
                        {
                            ((IntParam<int>)param).Max = ((((IntParam<int>)param).MaxRefAddress != null) ? ((IntParam<int>)param).MaxRefAddress.OffsetValue : 0) + ofsSign * ((IntParam<int>)ofsParam).Edit;
                        }
                    }
                }

                return;
            }

            // Without an offset reference, Max = OffsetValue ± ref.Edit. The main reference's
            // IsRefEeprom is not read on this path, and an unresolved reference leaves Max
            // unchanged. Neither reference set also leaves Max unchanged.
            if (((IntParam<T>)param).MaxRefAddress != null)
            {
                int refSign = 1;
                if (((IntParam<T>)param).MaxRefAddress.WordAddressDec < 0)
                {
                    refSign = -1;
                }

                int adrs = refSign * ((IntParam<T>)param).MaxRefAddress.WordAddressDec;
                ParamBase refParam = paramList.Find((ParamBase item) => item.WordAddressDec == adrs);
                if (refParam == null)
                {
                    return;
                }

                // Long parameters take no skip reference.
                if (typeof(T) == typeof(long))
                {
                    ((IntParam<long>)param).Max = ((IntParam<long>)param).MaxRefAddress.OffsetValue + refSign * ((IntParam<long>)refParam).Edit;
                    return;
                }

                // A skip reference with a positive address whose value is zero (Ctrl if
                // IsRefEeprom, else Edit) drops OffsetValue. E.g. OffsetValue -1 and ref Edit 50
                // give 49, or 50 when the skip value is 0. A missing skip parameter keeps the
                // offset.
                bool offsetSkipped = false;
                int skipAddress = ((( ((IntParam<int>)param).SkipOffsetRefAddress != null) ? ((IntParam<int>)param).SkipOffsetRefAddress.WordAddressDec : (-1)));
                if (skipAddress > 0)
                {
                    ParamBase skipParam = paramList.Find((ParamBase item) => item.WordAddressDec == skipAddress);
                    if (skipParam != null && ((((IntParam<int>)param).SkipOffsetRefAddress.IsRefEeprom && ((IntParam<int>)skipParam).Ctrl == 0) || (!((IntParam<int>)param).SkipOffsetRefAddress.IsRefEeprom && ((IntParam<int>)skipParam).Edit == 0)))
                    {
                        offsetSkipped = true;
                        ((IntParam<int>)param).Max = refSign * ((IntParam<int>)refParam).Edit;
                    }
                }

                if (!offsetSkipped)
                {
                    ((IntParam<int>)param).Max = ((IntParam<int>)param).MaxRefAddress.OffsetValue + refSign * ((IntParam<int>)refParam).Edit;
                }
            }
        }

        /// <summary>
        /// Mirrors SetMaxValue for Min, except that when both references resolve the main reference
        /// always contributes its Edit; IsRefEeprom is read only for the skip reference.
        /// </summary>
        private void SetMinValue<T>(List<ParamBase> all_params, ref ParamBase param)
        {
            if (((IntParam<T>)param).MinRefOfsAddress != null)
            {
                int ofsSign = 1;
                if (((IntParam<T>)param).MinRefOfsAddress.WordAddressDec < 0)
                {
                    ofsSign = -1;
                }

                int adrs = ofsSign * ((IntParam<T>)param).MinRefOfsAddress.WordAddressDec;
                ParamBase ofsParam = all_params.Find((ParamBase item) => item.WordAddressDec == adrs);
                if (ofsParam != null)
                {
                    ParamBase paramBase = null;
                    if (((IntParam<T>)param).MinRefAddress != null)
                    {
                        int refSign = 1;
                        if (((IntParam<T>)param).MinRefAddress.WordAddressDec < 0)
                        {
                            refSign = -1;
                        }

                        int refadrs = refSign * ((IntParam<T>)param).MinRefAddress.WordAddressDec;
                        paramBase = all_params.Find((ParamBase item) => item.WordAddressDec == refadrs);
                        if (paramBase != null)
                        {
                            if (typeof(T) == typeof(long))
                            {
                                ((IntParam<long>)param).Min = refSign * ((IntParam<long>)paramBase).Edit + ofsSign * ((IntParam<long>)ofsParam).Edit;
                            }
                            else
                            {
                                ((IntParam<int>)param).Min = refSign * ((IntParam<int>)paramBase).Edit + ofsSign * ((IntParam<int>)ofsParam).Edit;
                            }
                        }
                    }

                    if (paramBase == null)
                    {
                        if (typeof(T) == typeof(long))
                        {
                            ((IntParam<long>)param).Min = ((((IntParam<long>)param).MinRefAddress != null) ? ((IntParam<long>)param).MinRefAddress.OffsetValue : 0) + ofsSign * ((IntParam<long>)ofsParam).Edit;
                        }
                        else
                        {
                            ((IntParam<int>)param).Min = ((((IntParam<int>)param).MinRefAddress != null) ? ((IntParam<int>)param).MinRefAddress.OffsetValue : 0) + ofsSign * ((IntParam<int>)ofsParam).Edit;
                        }
                    }
                }

                return;
            }

            // Without an offset reference, Min = OffsetValue ± ref.Edit, and an unresolved
            // reference leaves Min unchanged.
            if (((IntParam<T>)param).MinRefAddress != null)
            {
                int refSign = 1;
                if (((IntParam<T>)param).MinRefAddress.WordAddressDec < 0)
                {
                    refSign = -1;
                }

                int adrs = refSign * ((IntParam<T>)param).MinRefAddress.WordAddressDec;
                ParamBase refParam = all_params.Find((ParamBase item) => item.WordAddressDec == adrs);
                if (refParam == null)
                {
                    return;
                }

                if (typeof(T) == typeof(long))
                {
                    ((IntParam<long>)param).Min = ((IntParam<long>)param).MinRefAddress.OffsetValue + refSign * ((IntParam<long>)refParam).Edit;
                    return;
                }

                // The same zero-valued skip rule as for Max drops OffsetValue from Min.
                bool offsetSkipped = false;
                int skipAddress = ((( ((IntParam<int>)param).SkipOffsetRefAddress != null) ? ((IntParam<int>)param).SkipOffsetRefAddress.WordAddressDec : (-1)));
                if (skipAddress > 0)
                {
                    ParamBase skipParam = all_params.Find((ParamBase item) => item.WordAddressDec == skipAddress);
                    if (skipParam != null && ((((IntParam<int>)param).SkipOffsetRefAddress.IsRefEeprom && ((IntParam<int>)skipParam).Ctrl == 0) || (!((IntParam<int>)param).SkipOffsetRefAddress.IsRefEeprom && ((IntParam<int>)skipParam).Edit == 0)))
                    {
                        offsetSkipped = true;
                        ((IntParam<int>)param).Min = refSign * ((IntParam<int>)refParam).Edit;
                    }
                }

                if (!offsetSkipped)
                {
                    ((IntParam<int>)param).Min = ((IntParam<int>)param).MinRefAddress.OffsetValue + refSign * ((IntParam<int>)refParam).Edit;
                }
            }
        }
    }
}
