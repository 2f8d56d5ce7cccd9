/*
 * Shows tagged markup as formatted rich text by translating it into RTF whenever HtmlText is set.
 * The setter escapes RTF special characters and wraps the text in a group with line breaks turned
 * into paragraph marks. It then replaces decoration tags, Font tags and Img tags in that order,
 * and finally turns each character above 127 into a Unicode escape before assigning Rtf. Font tags
 * add entries to a colour table inserted right after the header. Img tags become embedded metafile
 * pictures loaded from files under ImageRootFolder, and converted images are kept in a list that
 * later assignments reuse.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Linq;
using System.IO;
using static ActController2.Ctrl.HtmlTextBox;

namespace ActController2.Ctrl
{
	[ToolboxBitmap(typeof(RichTextBox))]
	public class HtmlTextBox : RichTextBox, ISupportInitialize
	{
		#region 定数
		const string BoldTagName = "b";
		const string UnderLineTagName = "u";
		const string ItaricTagName = "i";        
		const string StrikeTagName = "s";
		const string UpperTagName = "Sup";
		const string LowerTagName = "Sub";
		const string FontTagName = "Font";
		const string ImgTagName = "Img";
		const string ColorAttributeName = "Color";
		const string SizeAttributeName = "Size";
		const string SrcAttributeName = "Src";
		const string WidthAttributeName = "Width";
		const string HeightAttributeName = "Height";
		const string CenterTagName = "Center";
		const string RightTagName = "Right";
		/// <summary>
		/// Also serves as the anchor ReplaceFont searches for when it inserts the colour table, so
		/// it has to stay at the start of the generated text.
		/// </summary>
		const string rtfHeaderString = @"\rtf1\ansi";
		#endregion

		private string _htmlText = null;

		[Description("コントロールに関連付けられたタグ付きテキストです。")]
		[Category("表示")]
		[Localizable(true)]
		public string HtmlText
		{
			get { return this._htmlText; }
			set
			{
				this.Rtf = "";
				this._htmlText = value;
				// Backslashes are escaped before braces, because escaping braces first would have
				// their new backslashes doubled. Example: a{b} becomes a\{b\} after the header,
				// and ReplaceCrlf then wraps the whole string in an outer group.
				var rtf = this.ReplaceCrlf($@"{rtfHeaderString}{(value ?? "").Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}")}");
				rtf = ReplaceTextDecorations(rtf);
				// The default size is the control font size truncated to a whole number, and the
				// default colour is ForeColor; both are used for Font tags that lack a Size or
				// Color attribute.
				rtf = ReplaceFont(rtf, (int)Font.Size, ForeColor);
				// imageDictionary persists across assignments, so tags converted earlier are
				// substituted from it without reading the file again.
				rtf = ReplaceImg(rtf, imageDictionary, ImageRootFolder);

				// This runs last so that every RTF control word produced above is plain ASCII, and
				// only characters from the markup itself are escaped.
				this.Rtf = ReplaceTextToUnicode(rtf);
				this.SelectAll();
				// Selecting all text first applies this left indent to every paragraph, not just
				// the one at the caret.
				this.SelectionIndent = 5;
			}
		}

		/// <summary>
		/// Each character above 127 is replaced everywhere in the string at once, so a later repeat
		/// of the same character finds nothing left to replace.
		/// </summary>
		private string ReplaceTextToUnicode(string value)
		{
			var chars = value.ToCharArray();
			var result = value;
			for (int i = 0; i < chars.Length; i++)
			{
				if (127<chars[i])
				{
                    result = result.Replace(chars[i].ToString(), ConvertCharToUnicodeRtf(chars[i]));
                }
            }
			return result;
        }
        private string ConvertCharToUnicodeRtf(char value)
        {
            string head = @"\uc1\u";
            var number = (Int32)value;
            return head + number + @" ?";
        }

        /// <summary>
        /// Text, Lines and MaxLength are hidden from the designer and redeclared as plain
        /// auto-properties, so assigning them stores a value without changing the displayed
        /// content.
        /// </summary>
        [Browsable(false)]
		public override string Text { get; set; }
		[Browsable(false)]
		public string[] Lines { get; set; }
        [Browsable(false)]
		public int MaxLength { get; set; }
        /// <summary>
        /// Joined in front of each Img Src value with a backslash to build the file path that is
        /// checked and loaded.
        /// </summary>
        [Description("画像データのルートフォルダです。実行ファイルからの相対パスで入力してください。")]
        [Category("表示")]
        [DefaultValue("Sys")]
        public string ImageRootFolder { get; set; } = "Sys";

        public HtmlTextBox()
			: base()
		{
            this.imageDictionary = new List<ImgRtfConverter>();
		}

        /// <summary>
        /// Holds a tag-and-RTF pair for each image converted so far. It only grows, and ReplaceImg
        /// reads it first on each HtmlText assignment.
        /// </summary>
        private List<ImgRtfConverter> imageDictionary;

        #region ISupportInitialize メンバ
		/// <summary>
		/// Both members are empty, so designer initialization needs no deferred work.
		/// </summary>
		public void BeginInit()
		{
		}
		public void EndInit()
		{
		}
		#endregion

		#region ヘルパ
		/// <summary>
		/// Returns the name as given plus its lower and upper case forms, with duplicates removed.
		/// For Sup that is Sup, sup and SUP, so a spelling such as sUp is not matched; a null name
		/// yields one empty string.
		/// </summary>
		static string[] SearchTagNames(string tagName)
		{ return new[] { tagName ?? "", (tagName ?? "").ToLower(), (tagName ?? "").ToUpper() }.Distinct().ToArray(); }
		/// <summary>
		/// First substitutes any cached image tags found in the text, then scans the result for new
		/// Img tags, converts them and appends them to the cache. When the file does not exist the
		/// stored RTF is empty, so the tag is simply removed from the text.
		/// </summary>
		static string ReplaceImg(string text, List<ImgRtfConverter> dictionary, string rootFolder)
        {
            var rtf = text;
			var existImages = dictionary.Where(i => rtf.Contains(i.TagText)).ToList();
			if (0<existImages.Count)
			{
				foreach (var existImage in existImages)
				{
					rtf = rtf.Replace(existImage.TagText, existImage.Rtf);
				}
			}

            var imageTable = GetImgTable(rtf, rootFolder);
			foreach (var item in imageTable)
			{
				rtf = rtf.Replace(item.TagText, item.Rtf);
				dictionary.Add(item);
			}
			return rtf;
        }
		/// <summary>
		/// Walks the text from left to right, collecting each Img tag (from &lt;Img up to the first
		/// &gt; after it) that carries a quoted Src attribute. Width and Height come back as -1
		/// when absent, which GetFlexibleSize treats as a request for the image's own size.
		/// </summary>
		static List<ImgRtfConverter> GetImgTable(string text, string rootFolder)
		{
			var offset = 0;	
			var result = new List<ImgRtfConverter>();
			while (offset < text.Length)
			{
				string tagText;
				var index = ExtractText(text, new[] { "<Img" }, new[] { ">" }, offset, out tagText, true);

				string fileName; 
				if (0 <= index && index < text.Length && GetAttributeValueText(SrcAttributeName, tagText, out fileName))
				{
					System.Drawing.Size size = new System.Drawing.Size();
					size.Width = GetAttributeValue<int>(WidthAttributeName, tagText, out _);
					size.Height = GetAttributeValue<int>(HeightAttributeName, tagText, out _);
					result.Add(new ImgRtfConverter(tagText, GetRtfImageText(fileName, rootFolder, size)));
                }

                // When no tag start is found the index is int.MaxValue, and when no closing >
                // follows, tagText is empty; either case ends the scan, since advancing by zero
                // would find the same tag again.
                if (0 > index || text.Length <= index || string.IsNullOrEmpty(tagText))
				{ break; }

				offset = index + tagText.Length;
			}

			return result;
		}  
        private static string GetRtfImageText(string fileName, string rootFolder, Size size)
        {
			if (fileName != null && !string.IsNullOrEmpty(fileName))
			{
				// Leading backslashes are trimmed so that an empty root folder yields a relative
				// path. Example: root Sys and file a.png give Sys\a.png.
				var path = $@"{rootFolder}\{fileName}".TrimStart('\\');
				if (File.Exists(path))
				{
					return GetEmbedImageString(path ?? "", size);
				}
            }
            return string.Empty;
        }

		/// <summary>
		/// Pairs a tag's exact source text with the RTF that replaces it, so the same tag can be
		/// found and substituted again later.
		/// </summary>
		internal class ImgRtfConverter
        {
			internal string TagText { get; set; }
			internal string Rtf { get; }
            internal ImgRtfConverter(string tagText, string rtf)
			{
				this.TagText = tagText;
				this.Rtf = rtf;
            }
        }


        #region 画像のrtf生成ヘルパ
        /// <summary>
        /// 指定パスの画像情報をWindowsMetafileの16進数文字列に変換します。
        /// </summary>
       protected static string GetEmbedImageString(string filePath, Size size)
		{
			// Records an EMF against the device context of a bitmap copy of the image, draws the
			// image into it, and converts it to WMF bits through GDI+. The result is a
			// \pict\wmetafile8 group holding the bytes as hex and a picture size computed from the
			// drawing DPI.
			Metafile metafile = null;

            float dpiX;
			float dpiY;
            var image = Image.FromFile(filePath ?? "");
			if (image==null)
			{ return string.Empty; }

            using (var reference = new Bitmap(image))
            using (var graphics = Graphics.FromImage(reference))
			{
				// A full-colour copy of the image provides the reference device for the new metafile.
				var hDC = graphics.GetHdc();
                //1番目がイメージを描画するReferanceDeviceContext
                metafile = new Metafile(hDC, EmfType.EmfOnly);
                // The HDC is released while its Graphics is still open, because GetHdc and
                // ReleaseHdc must pair on the same object.
                graphics.ReleaseHdc(hDC);
			}

			using (var graphics = Graphics.FromImage(metafile))
            {
                //metafileの中にimageを貼り付ける
                graphics.DrawImage(image, 0, 0);
				// This DPI is what later turns pixel sizes into inches for the RTF size keywords.
				dpiX = graphics.DpiX;
				dpiY = graphics.DpiY;
			}

			var hEmf = metafile.GetHenhmetafile();
			// The first call passes a null buffer and only returns the required size. The second
			// call fills the buffer.
			uint bufferSize = UnsafeNativeMethods.GdipEmfToWmfBits(hEmf, 0, null, UnsafeNativeMethods.MM_ANISOTROPIC, UnsafeNativeMethods.EmfToWmfBitsFlags.EmfToWmfBitsFlagsDefault);
			var buffer = new byte[bufferSize];
			UnsafeNativeMethods.GdipEmfToWmfBits(hEmf, bufferSize, buffer, UnsafeNativeMethods.MM_ANISOTROPIC, UnsafeNativeMethods.EmfToWmfBitsFlags.EmfToWmfBitsFlagsDefault);

			// Only the requested or native pixel size and this DPI decide the reported size; the
			// WMF bytes are emitted unchanged.
			var widthAndHeight = GetWidthAndHeight(GetFlexibleSize(image, size), dpiX, dpiY);
			// BitConverter produces text such as 01-AB-FF; removing the dashes leaves the plain
			// hex stream that an RTF picture body holds.
			return @"{\pict\wmetafile8" + widthAndHeight + " " + BitConverter.ToString(buffer, 0).Replace("-", string.Empty) + "}";
		}
		/// <summary>
		/// Each dimension falls back independently. Example: Width 50 with no Height on a 200x100
		/// image gives 50x100, without keeping the aspect ratio.
		/// </summary>
		private static Size GetFlexibleSize(Image image, Size size)
		{
			var flexibleSize = new Size(image.Width, image.Height);
			if (0 < size.Width) { flexibleSize.Width = size.Width; }
            if (0 < size.Height) { flexibleSize.Height = size.Height; }
			return flexibleSize;
        }

        internal static class UnsafeNativeMethods
        {
			public const int MM_ISOTROPIC = 7;
			public const int MM_ANISOTROPIC = 8;
			[DllImport("gdiplus.dll", EntryPoint = "GdipEmfToWmfBits")]
			internal static extern uint GdipEmfToWmfBits(IntPtr _hEmf, uint _bufferSize, byte[] _buffer, int _mappingMode, EmfToWmfBitsFlags _flags);
			// This member can be a combination of the EmfToWmfBitsFlags enumeration values that determines how the data is converted:
			[Flags()]
			internal enum EmfToWmfBitsFlags
			{
				EmfToWmfBitsFlagsDefault = 0x00000000,
				EmfToWmfBitsFlagsEmbedEmf = 0x00000001,
				EmfToWmfBitsFlagsIncludePlaceable = 0x00000002,
				EmfToWmfBitsFlagsNoXORClip = 0x00000004
			}
		}

		/// <summary>
		/// \picw and \pich are in hundredths of a millimetre and the goal values in twips; the
		/// casts truncate. Example: 96 pixels at 96 DPI is one inch, giving \picw2540 and
		/// \picwgoal1440.
		/// </summary>
		private static string GetWidthAndHeight(Size size, float dpiX, float dpiY)
		{
			var widthInch = size.Width / dpiX;
			var heightInch = size.Height / dpiY;

			var width = (int)(widthInch * 2540); //単位を変換(2540はミリミクロン);
			var height = (int)(heightInch * 2540);
			var goalWidth = (int)(widthInch * 1440);
			var goalHeight = (int)(heightInch * 1440);

            return $@"\picw{width}\pich{height}\picwgoal{goalWidth}\pichgoal{goalHeight}";
		}
        #endregion

        /// <summary>
        /// Wraps the text in an outer RTF group with a trailing line break, so the last paragraph
        /// also ends with a paragraph mark. CRLF is replaced before lone CR and LF, so a Windows
        /// line break yields one paragraph, not two.
        /// </summary>
        private string ReplaceCrlf(string text)
		{ return $@"{{{text} \r\n}}".Replace("\r\n", @"\Par ").Replace("\r", @"\Par ").Replace("\n", @"\Par "); }

		/// <summary>
		/// Each step only swaps literal opening and closing tags for control words. Nesting is not
		/// checked, and an unmatched tag still becomes its single control word.
		/// </summary>
		private static string ReplaceTextDecorations(string text)
		{ return ReplaceRight(ReplaceCenter(ReplaceUnderLine(ReplaceStrike(ReplaceItaric(ReplaceBold(ReplaceLower(ReplaceUpper(text)))))))); }

		/// <summary>
		/// 汎用文字修飾
		/// </summary>
		private static string ReplaceTextDecoration(string text, string tagName, string startRtf, string endRtf)
		{
			// The space after each control word delimits it from the following text, and RTF does
			// not display that space. Example: <b>x</b> becomes \b x\b0 and shows a bold x with no
			// extra spacing.
			var result = text;
			var tagNames = SearchTagNames(tagName);
			foreach (var name in tagNames)
			{
				result = result.Replace($"<{name}>", $"{startRtf} ");
				result = result.Replace($"</{name}>", $"{endRtf} ");
			}
			return result;
		}
		/// <summary>
		/// 太字属性
		/// </summary>
		private static string ReplaceBold(string text)
		{ return ReplaceTextDecoration(text, BoldTagName, @"\b", @"\b0"); }
		/// <summary>
		/// 下線
		/// </summary>
		private static string ReplaceUnderLine(string text)
		{ return ReplaceTextDecoration(text, UnderLineTagName, @"\ul", @"\ulnone"); }
		/// <summary>
		/// 上付き添え字
		/// </summary>
		private static string ReplaceUpper(string text)
		{ return ReplaceTextDecoration(text, UpperTagName, @"\super", @"\nosupersub"); }
		/// <summary>
		/// 下付き添え字
		/// </summary>
		private static string ReplaceLower(string text)
		{ return ReplaceTextDecoration(text, LowerTagName, @"\sub", @"\nosupersub"); }
		/// <summary>
		/// イタリック
		/// </summary>
		private static string ReplaceItaric(string text)
		{ return ReplaceTextDecoration(text, ItaricTagName, @"\i", @"\i0"); }
		/// <summary>
		/// 取り消し線
		/// </summary>
		private static string ReplaceStrike(string text)
		{ return ReplaceTextDecoration(text, StrikeTagName, @"\strike", @"\strike0"); }

		/// <summary>
		/// Center and Right switch paragraph alignment on. Their closing tag ends the paragraph and
		/// returns to left alignment, so text after &lt;/Center&gt; starts on a new line.
		/// </summary>
		private static string ReplaceCenter(string text)
		{ return ReplaceTextDecoration(text, CenterTagName, @"\qc", @"\par\ql"); }

		private static string ReplaceRight(string text)
		{ return ReplaceTextDecoration(text, RightTagName, @"\qr", @"\par\ql"); }

		/// <summary>
		/// Replaces each Font block, from its opening tag through &lt;/Font&gt;, with a
		/// colour-and-size selector, the inner text, and then a reset to colour 0 at the default
		/// size in half-points. Colour table entries are numbered from 1 in tag order to match
		/// \cfN.
		/// </summary>
		private static string ReplaceFont(string text, int defaultForeSize, Color defaultForeColor)
		{
			var result = text;
			var fontTable = GetFontTable(result, defaultForeSize, defaultForeColor);
			foreach (var font in fontTable)
			{
				string fontValue;
				// With isContainSplitText false, the leading > and the closing tag are cut off,
				// leaving only the block's inner text.
				ExtractText(font.Tagtext, new[] { ">" }, new[] { $"</{FontTagName}>" }, 0, out fontValue, false);
				// Example: <Font Size="12" Color="#FF0000">Hi</Font> as the first block, with
				// default size 9, becomes \cf1\fs24 Hi\cf0\fs18.
				result = result.Replace(font.Tagtext, $@"{font.FontTagRtf} {fontValue}\cf0\fs{defaultForeSize * 2}");
			}

			fontTable.Distinct();
			// The semicolon right after \colortbl creates an empty entry 0, so the first Font
			// colour lands at index 1.
			result = result.Replace(rtfHeaderString, rtfHeaderString + @"{\colortbl;" + fontTable.ToColorTblRtf() + @"}");
			return result;
		}

		/// <summary>
		/// Add numbers entries by position, so the Nth Font block gets colour index N even when
		/// colours repeat.
		/// </summary>
		internal class FontRtfSelectorList : List<FontRtfSelector>
		{
			internal void Add(int size, string rgb, string tagText)
			{ Add(new FontRtfSelector(size, rgb, tagText, Count + 1)); }

			internal string ToColorTblRtf()
			{
				var result = string.Empty;
				foreach (var item in this)
				{ result += item.ColorTblRtf; }
				return result;
			}
		}
		internal class FontRtfSelector
		{
			internal Color Color { get; set; }
			internal string ColorTblRtf { get; }
			internal string FontTagRtf { get; }
			internal string Tagtext { get; set; }
			internal int FontSize { get; set; }

			/// <summary>
			/// Quotes and a leading # are trimmed and the rest is read as hexadecimal RGB, with
			/// alpha forced to 255. Example: "#00FF00" gives \red0\green255\blue0; and size 10
			/// gives \fs20.
			/// </summary>
			internal FontRtfSelector(int size, string rgb, string tagText, int index)
			{
				this.FontSize = size;

				rgb = rgb.Trim('"');
				rgb = rgb.Trim('#');
				Color = Color.FromArgb(255, Color.FromArgb(Convert.ToInt32(rgb, 16)));
				ColorTblRtf = $@"\red{Color.R}\green{Color.G}\blue{Color.B};";
				FontTagRtf = $@"\cf{index}\fs{FontSize * 2}";
				this.Tagtext = tagText;
			}
			internal bool Equal(object obj)
			{
				var another = obj as FontRtfSelector;
				if (another == null) { return false; }
				return another.Color == this.Color;
			}
		}

		/// <summary>
		/// Scans left to right for Font blocks in three casings. A missing Size falls back to the
		/// default size, and a missing Color falls back to ForeColor written as #RRGGBB. A Size
		/// that is not an integer makes int.Parse throw.
		/// </summary>
		private static FontRtfSelectorList GetFontTable(string text, int defaultForeSize, Color defaultForeColor)
		{
			var result = new FontRtfSelectorList();
			var offset = 0;
			while (offset < text.Length)
			{
				string tagText;
				var index = ExtractText(text, new[] { $"<{FontTagName}" }, new[] { $"</{FontTagName}>" }, offset, out tagText, true);
				if (0 > index || index >= text.Length || string.IsNullOrEmpty(tagText)) { break; }

				var foreColor = $"#{(defaultForeColor.R.ToString("X2") + defaultForeColor.G.ToString("X2") + defaultForeColor.B.ToString("X2"))}";
				var fontSize = defaultForeSize.ToString();
				string value;
				if (GetAttributeValueText(SizeAttributeName, tagText, out value)) { fontSize = value; }
				if (GetAttributeValueText(ColorAttributeName, tagText, out value)) { foreColor = value; }

				result.Add(int.Parse(fontSize), foreColor, tagText);

				if (0 > index || text.Length <= index) { index = text.Length; }
				offset = index + tagText.Length;
			}

			return result;
		}

		/// <summary>
		/// Converts the attribute's text with the type's TypeDescriptor converter. When the
		/// attribute is absent it converts "-1" instead, so callers asking for an int get -1.
		/// </summary>
		private static T GetAttributeValue<T>(string attributeName, string tagText, out string result)
		{
			var converter = TypeDescriptor.GetConverter(typeof(T));

			if (GetAttributeValueText(attributeName, tagText, out result))
			{
				return (T)converter.ConvertFromString(result.ToString());
			}

			return (T)converter.ConvertFromString("-1");
		}
		/// <summary>
		/// Looks for the attribute name followed by = or by a space and =, in three casings, and
		/// takes the text up to the first comma or &gt; after it. Returns true only for a non-empty
		/// value inside double quotes; an unquoted value such as Size=12 is not found.
		/// </summary>
		private static bool GetAttributeValueText(string attributeName, string tagText, out string result)
		{
			result = string.Empty;

			string target;
			var index = ExtractText(
				tagText,
				SearchTagNames(attributeName + " =").Concat(SearchTagNames(attributeName + "=")).ToArray(),
				new[] { ",", ">" },
				0,
				out target,
				true);

			if (0<= index && index<tagText.Length)
			{
				ExtractAttributeText(target, 0, ref result);
				return !string.IsNullOrEmpty(result);
			}

			return false;
		}
		private static int ExtractAttributeText(string baseText, int offset, ref string result)
		{
			// Spaces are removed before searching. Example: Size = " 12 " yields 12.
			var value = baseText.Replace(" ", string.Empty);
			var equalIndex = value.IndexOf('=', offset);
			var startQuaotationIndex = value.IndexOf('"', equalIndex);
			var endQuaotationIndex = value.IndexOf('"', offset + startQuaotationIndex + 1);
			if (0 <= startQuaotationIndex && 0 <= endQuaotationIndex && endQuaotationIndex < value.Length)
			{
				result = value.Substring(
					startQuaotationIndex + 1,
					endQuaotationIndex - startQuaotationIndex - 1);
			}
			return offset;
		}
		/// <summary>
		/// Returns the earliest position at or after offset of any start marker, or int.MaxValue
		/// when none is found; a one-element marker array is widened to its casings. result holds
		/// the text from that start through the first end marker, taken in array order, that occurs
		/// after it. When isContainSplitText is false, splitStartText.Length leading characters and
		/// the end marker are cut off. result stays empty when no end marker follows.
		/// </summary>
		private static int ExtractText(
			string baseText,
			string[] splitStartText,
			string[] splitEndText,
			int offset,
			out string result,
			bool isContainSplitText = true)
		{

			var starts = 1 != splitStartText.Length ? splitStartText : SearchTagNames(splitStartText[0]);
			var ends = 1 != splitEndText.Length ? splitEndText : SearchTagNames(splitEndText[0]);
			int startValueIndex = int.MaxValue;
			int endValueIndex = int.MaxValue;
			result = string.Empty;

			foreach (var start in starts)
			{
				var tempIndex = baseText.IndexOf(start, offset);
				if (0 <= tempIndex && tempIndex < startValueIndex)
				{ startValueIndex = tempIndex; }
			}

			if (0 <= startValueIndex && startValueIndex < baseText.Length)
			{
				foreach (var end in ends)
				{
					var tempIndex = baseText.IndexOf(end, startValueIndex + 1);
					if (0 <= tempIndex && tempIndex < endValueIndex)
					{
						result = baseText.Substring(startValueIndex, tempIndex - startValueIndex + end.Length);
						if (!isContainSplitText)
						{ result = result.Substring(splitStartText.Length, result.Length - end.Length - splitStartText.Length); }
						break;
					}
				}
			}

			return startValueIndex;
		}
		#endregion


		#region オーバーライド

		protected override void OnGotFocus(EventArgs e)
		{
			// フォーカスを取得したときに入力不可状態ならEnabledを切り替えて不可カーソルを消す
			if (ReadOnly)
			{
				var orgEnabled = Enabled;
				Enabled = false;
				Enabled = orgEnabled;
			}
		}

		private void SetCursor()
		{
			// マウスの形状が通常矢印になければ通常矢印にする
			if (Cursor.Current != Cursors.Default)
				Cursor.Current = Cursors.Default;
		}
		#endregion
	}
}
