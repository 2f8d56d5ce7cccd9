/*
 * Holds one XML-loaded table of parameters and moves it to and from device-style address windows.
 * SelectParamBaseList picks the parameters whose word address lies in [wAddress, wAddress +
 * wLength) and whose No is positive. That selection then feeds packing the edit values into a byte
 * buffer and grouping parameters of one status into {start word, word count} runs. Only the
 * parameterless ToByteList packs the whole list unfiltered.
 */
using ActController2.Calveto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ParameterSetup.Calveto
{
	public class JxcParams
	{
		/// <summary>
		/// Each XmlElement maps an element name to a concrete ParamBase subclass, so the serializer
		/// builds the right type for each entry; a subclass not listed cannot be read or written
		/// through this list.
		/// </summary>
		[XmlElement(typeof(Int1ByteHi))]
		[XmlElement(typeof(Int1ByteLo))]
		[XmlElement(typeof(Int1ByteHi_4BitHi))]
		[XmlElement(typeof(Int1ByteHi_4BitLo))]
		[XmlElement(typeof(Combo1ByteHi))]
		[XmlElement(typeof(Combo1ByteLo))]
		[XmlElement(typeof(Combo1ByteHi_4BitLo))]
		[XmlElement(typeof(Combo1ByteLo_4BitHi))]
		[XmlElement(typeof(Combo1ByteLo_4BitLo))]
		[XmlElement(typeof(Combo2Byte))]
		[XmlElement(typeof(UnitCode))]
		[XmlElement(typeof(ProtectCode))]
		[XmlElement(typeof(Int2Byte))]
		[XmlElement(typeof(Int4Byte))]
		[XmlElement(typeof(Long8Byte))]
		[XmlElement(typeof(Model))]
		public List<ParamBase> Params;

		public void Dump()
		{
			foreach (ParamBase param in this.Params)
			{
				Console.WriteLine(param.ToString());
			}
		}

		/// <summary>
		/// Edit text goes back to the default and controller text is emptied, for every parameter
		/// the window selects.
		/// </summary>
		public void SetDefaultValueToList(uint wAddress, uint wLength)
		{
			List<ParamBase> list = this.SelectParamBaseList(wAddress, wLength);
			foreach (ParamBase item in list)
			{
				item.StrEdit = item.StrDefault;
				item.StrCtrl = string.Empty;
			}
		}

		public List<byte> ToByteList()
		{
			return this.ToByteList(this.Params, 0u);
		}

		/// <summary>
		/// The window is in words; shifting left by one doubles it to the byte address the buffer
		/// starts at, e.g. word 16 starts at byte 32.
		/// </summary>
		public List<byte> ToByteList(uint wAddress, uint wLength)
		{
			List<ParamBase> paramBaseList = this.SelectParamBaseList(wAddress, wLength);
			return this.ToByteList(paramBaseList, wAddress << 1);
		}

		/// <summary>
		/// Parameters are written in list order, padding with zeros until the buffer length equals
		/// each one's ByteAddress minus bAddress; the list must be sorted by ByteAddress for bytes
		/// to land at their offsets.
		/// </summary>
		public List<byte> ToByteList(List<ParamBase> baseList, uint bAddress)
		{
			List<byte> list = new List<byte>();
			int i = 0;
			while (i < baseList.Count)
			{
				while (list.Count < baseList[i].ByteAddress - bAddress)
				{
					list.Add(0);
				}

				// A high-nibble parameter shares one byte with the next entry: its upper four bits
				// and the next entry's lower four bits are merged, and the next entry is consumed
				// here, so such an entry needs a following one.
				if (baseList[i].GetType() == typeof(Int1ByteHi_4BitHi) || baseList[i].GetType() == typeof(Combo1ByteHi_4BitHi) || baseList[i].GetType() == typeof(Int1ByteLo_4BitHi) || baseList[i].GetType() == typeof(Combo1ByteLo_4BitHi))
				{
					list.Add((byte)(((baseList[i].EditToByteList()[0] & 240) | (baseList[i + 1].EditToByteList()[0] & 15)) & 0xFF));
					i++;
				}
				else
				{
					list.AddRange(baseList[i].EditToByteList());
				}

				i++;
			}

			return list;
		}

		public List<ParamBase> SelectParamBaseList(uint wAddress, uint wLength, ParamBase.StatusType status = ParamBase.StatusType.Undef)
		{
			// Undef means no status filter.
			if (status == ParamBase.StatusType.Undef)
			{
				return this.Params.FindAll((ParamBase item) => wAddress <= item.WordAddressDec && item.WordAddressDec < wAddress + wLength && item.No > 0);
			}

			return this.Params.FindAll((ParamBase item) => wAddress <= item.WordAddressDec && item.WordAddressDec < wAddress + wLength && item.EditStatus == status && item.No > 0);
		}

		public List<uint[]> GetUpdatedList(uint wAddress, uint wLength)
		{
			return this.GetListByStatus(wAddress, wLength, ParamBase.StatusType.Update);
		}

		public List<uint[]> GetErrorList(uint wAddress, uint wLength)
		{
			List<uint[]> list = new List<uint[]>();
			list.AddRange(this.GetListByStatus(wAddress, wLength, ParamBase.StatusType.UpperLimitError));
			list.AddRange(this.GetListByStatus(wAddress, wLength, ParamBase.StatusType.LowerLimitError));
			list.AddRange(this.GetListByStatus(wAddress, wLength, ParamBase.StatusType.WriteError));
			return list;
		}

		/// <summary>
		/// Adjacent or overlapping parameters form one run; e.g. 2-byte, 1-word entries at words
		/// 10, 11 and 13 give {10, 2} and {13, 1}.
		/// </summary>
		public List<uint[]> GetListByStatus(uint wAddress, uint wLength, ParamBase.StatusType status)
		{
			List<uint[]> list = new List<uint[]>();
			List<ParamBase> selected = this.SelectParamBaseList(wAddress, wLength, status);
			// The sentinel has No 0, and the run loop stops at any entry whose No isn't positive,
			// so it closes the last run; with no real matches the count stays 1 and the result is
			// empty.
			selected.Add(new ParamBase
			{
				No = 0,
				WordAddressDec = 0u
			});
			if (selected.Count > 1)
			{
				int next;
				for (int i = 0; i < selected.Count - 1; i = next)
				{
					int runLength = 0;
					uint wordAddressDec = selected[i + runLength].WordAddressDec;
					int byteCount = selected[i + runLength].Byte;
					// The byte limit is tested before a parameter is added, so a run can pass 127
					// bytes by one parameter's size.
					while (selected[i + runLength].WordAddressDec + selected[i + runLength].Word >= selected[i + runLength + 1].WordAddressDec && selected[i + runLength + 1].No > 0 && byteCount <= 127)
					{
						byteCount += selected[i + runLength + 1].Byte;
						runLength++;
						if (i + runLength >= selected.Count - 1)
						{
							break;
						}
					}

					// Bytes become words rounding up, so 3 bytes count as 2 words.
					list.Add(new uint[2]
					{
						(ushort)wordAddressDec,
						(byte)(((byteCount + 1) >> 1) & 0xFF)
					});
					next = i + runLength + 1;
				}
			}

			return list;
		}
	}
}
