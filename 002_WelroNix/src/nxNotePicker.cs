using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Drawing.Design;
using System.Security.Permissions;
using static WelroNix.Module;

namespace WelroNix
{
/// <summary>
/// A control that represents the best of a Font Picker
/// </summary>
[ToolboxItem(true)]
[ToolboxBitmap(typeof(nxTextBox),"Resources.Icons.nxFontPickerControl.bmp")]
public class nxFontPickerControl : nxBasePickerControl, InxFontPickerProperties
{
#region Fields
/// <summary>
/// Installed font families, loaded once per process by the static constructor and shared by every
/// picker instance.
/// </summary>
private static FontFamily[] Families;
/// <summary>
/// Maps a family name to the single FontStyle flags it supports. Keyed by FontFamily.Name, so the
/// name must be unique across Families.
/// </summary>
private static Dictionary<string,List<System.Drawing.FontStyle>> Styles;
private CheckBox checkBox1;
private CheckBox checkBox2;
private ComboBox comboBox1;
private GroupBox groupBox1;
private GroupBox groupBox2;
private ListBox listBox1;
private ListBox listBox2;
private ListBox listBox3;
private nxPromptLabel nxPromptLabel1;
private nxPromptLabel nxPromptLabel2;
private nxPromptLabel nxPromptLabel3;
private nxPromptLabel nxPromptLabel4;
private Panel panel1;
private TextBox textBox1;
private TextBox textBox2;
private TextBox textBox3;
private bool isUpdatingListBox;
/// <summary>
/// Built from the FontCharSet enum declared below, so adding or renaming a member there changes the
/// charset choices offered.
/// </summary>
private NorsaLia.nxEnumItemCollection CharsetItems = new NorsaLia.nxEnumItemCollection(typeof(FontCharSet));
#endregion

#region Class Constructors
/// <summary>
/// Collects the installed font families and the styles each of them supports
/// </summary>
static nxFontPickerControl()
{
// The dictionary is created before the loop because Styles.Add inside it needs it to exist.
Styles = new Dictionary<string,List<System.Drawing.FontStyle>>();
// This is a snapshot taken when the type is first used. Fonts installed afterwards stay hidden
// until the process restarts.
Families = new System.Drawing.Text.InstalledFontCollection().Families;
foreach(var f in Families)
{
List<System.Drawing.FontStyle> styles = new List<FontStyle>();
// Enum.GetValues yields Regular, Bold, Italic, Underline and Strikeout one at a time (0, 1, 2, 4,
// 8). Combinations such as Bold|Italic are never tested or stored.
foreach(System.Drawing.FontStyle s in Enum.GetValues(typeof(FontStyle)))
{
if(f.IsStyleAvailable(s))
{
styles.Add(s);
}
}
// Dictionary.Add throws ArgumentException on a repeated name. An exception here fails the type
// initializer, and every later use of this class then throws TypeInitializationException.
Styles.Add(f.Name,styles);
}
// Debug.Print is compiled only into DEBUG builds.
Debug.Print("{0} Font Families Installed.",Families.Length);
}
public nxFontPickerControl()
{
// Child controls must exist before DoInitPickerControl runs, because initialisation works on them.
InitializeComponent();
DoInitPickerControl();
}
/// <summary>
/// Constructor used when the control is hosted as a drop-down. It chains to the parameterless
/// constructor, so the children are built before the owner is attached.
/// </summary>
public nxFontPickerControl(Control Owner, Control[] ExtraControls) : this()
{
	DoInitBaseControl(Owner, ExtraControls);
	// The control is brought to the front so the drop-down is not drawn under sibling controls of
	// the owner.
	this.BringToFront(); this.Refresh();
}
#endregion

#region Extended Properties
/// <summary>
/// Gets or sets a value indicating whether the font may change to support a different script
/// </summary>
[DefaultValue(false)]
[Category("WelroNix")]
public bool AllowScriptChange
{
// The body is fetched from Module.Invoke by index and cast to the matching delegate. If the
// returned delegate type differs from the cast, the call throws InvalidCastException.
get => ((GetAllowScriptChangeProc)Module.Invoke.Invoke(517)).Invoke(this);
set => ((SetAllowScriptChangeProc)Module.Invoke.Invoke(518)).Invoke(this,value);
}

#region InxFontPickerProperties Members

/// <summary>
/// Gets or sets the font value of the control
/// </summary>
[Category("WelroNix")]
public new Font Value
{
// Hides the base Value with a Font-typed one. Code that reaches the control through the base type
// reads the base member instead.
get => ((GetValueProc)Module.Invoke.Invoke(519)).Invoke(this);
set => ((SetValueProc)Module.Invoke.Invoke(520)).Invoke(this,value);
}

#endregion
#endregion

#region Default

/// <summary>
/// Gets the font string representation
/// </summary>
/// <param name="font"></param>
/// <returns></returns>
internal static string FontToString(Font font) => ((FontToStringProc)Module.Invoke.Invoke(521)).Invoke(font);

/// <summary>
/// Get the Font object from the string representation generated by the FontToString function
/// </summary>
/// <param name="font"></param>
/// <returns></returns>
internal static Font StringToFont(string font) => ((StringToFontProc)Module.Invoke.Invoke(522)).Invoke(font);
#endregion

#region FontProc
/// <summary>
/// Like every handler below, this passes the instance as the first argument, because the resolved
/// delegate cannot reach private state otherwise.
/// </summary>
private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
{
((CheckBox1CheckedChangedProc)Module.Invoke.Invoke(523)).Invoke(this,sender,e);
}

private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
{
((CheckBox2CheckedChangedProc)Module.Invoke.Invoke(524)).Invoke(this,sender,e);
}

private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
{
((ComboBox1SelectedIndexChangedProc)Module.Invoke.Invoke(525)).Invoke(this,sender,e);
}
#endregion

#region Extended & Private Procedures
/// <summary>
/// Gets the value of the control
/// </summary>
/// <returns></returns>
private Font DoGetFont()
{
return ((DoGetFontProc)Module.Invoke.Invoke(526)).Invoke(this);
}

private void DoInitPickerControl()
{
((DoInitPickerControlProc)Module.Invoke.Invoke(527)).Invoke(this);
}

/// <summary>
/// The function used to set the value of the control
/// </summary>
/// <param name="value"></param>
private void DoSetFont(Font value)
{
((DoSetFontProc)Module.Invoke.Invoke(528)).Invoke(this,value);
}

private void DoUpdateFont()
{
((DoUpdateFontProc)Module.Invoke.Invoke(529)).Invoke(this);
}

/// <summary>
/// Updates the list box from the text of the text box
/// </summary>
/// <param name="tb"></param>
/// <param name="lb"></param>
private void DoUpdateListBox(TextBox tb,ListBox lb)
{
((DoUpdateListBoxProc)Module.Invoke.Invoke(530)).Invoke(this,tb,lb);
}

/// <summary>
/// Updates the list of styles for a selected font family
/// </summary>
/// <param name="name"></param>
private void DoUpdateStyles(string name)
{
((DoUpdateStylesProc)Module.Invoke.Invoke(531)).Invoke(this,name);
}

private void InitializeComponent()
{
((InitializeComponentProc)Module.Invoke.Invoke(532)).Invoke(this);
}
#endregion

#region welroNix Extensions
private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
{
((ListBox1SelectedIndexChangedProc)Module.Invoke.Invoke(533)).Invoke(this,sender,e);
}

private void listBox2_SelectedIndexChanged(object sender, System.EventArgs e)
{
((ListBox2SelectedIndexChangedProc)Module.Invoke.Invoke(534)).Invoke(this,sender,e);
}

private void listBox3_SelectedIndexChanged(object sender, System.EventArgs e)
{
((ListBox3SelectedIndexChangedProc)Module.Invoke.Invoke(535)).Invoke(this,sender,e);
}

private void textBox1_TextChanged(object sender, System.EventArgs e)
{
((TextBox1TextChangedProc)Module.Invoke.Invoke(536)).Invoke(this,sender,e);
}

private void textBox2_TextChanged(object sender, System.EventArgs e)
{
((TextBox2TextChangedProc)Module.Invoke.Invoke(537)).Invoke(this,sender,e);
}

private void textBox3_TextChanged(object sender, System.EventArgs e)
{
((TextBox3TextChangedProc)Module.Invoke.Invoke(538)).Invoke(this,sender,e);
}
#endregion

/// <summary>
/// The logfont representation of the microsoft font object as specified in WINGDI.H 
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal class LOGFONT
{

/// <summary>
/// Fields must stay in this exact order and width. Sequential layout makes the managed order the
/// native order, and reordering corrupts every field after the change.
/// </summary>
internal Int32 lfHeight;

internal Int32 lfWidth;

internal Int32 lfEscapement;

internal Int32 lfOrientation;

/// <summary>
/// Backed by Int32 so it keeps the 4-byte width of the native weight field.
/// </summary>
internal FontWeight lfWeight;

/// <summary>
/// Each flag is marshalled as one byte. Without U1 a bool would default to a 4-byte value and shift
/// the fields after it.
/// </summary>
[MarshalAs(UnmanagedType.U1)]
internal bool lfItalic;

[MarshalAs(UnmanagedType.U1)]
internal bool lfUnderline;

[MarshalAs(UnmanagedType.U1)]
internal bool lfStrikeOut;

/// <summary>
/// This and the next four enums are byte-backed, which keeps each field one byte wide as the native
/// struct expects.
/// </summary>
internal FontCharSet lfCharSet;

internal FontPrecision lfOutPrecision;

internal FontClipPrecision lfClipPrecision;

internal FontQuality lfQuality;

internal FontPitchAndFamily lfPitchAndFamily;

/// <summary>
/// Inline fixed buffer of 32 characters including the terminator, so face names longer than 31
/// characters are cut off.
/// </summary>
[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
internal String lfFaceName;
}
#region Inx...
/// <summary>
/// Byte-backed to fit the one-byte lfCharSet field.
/// </summary>
internal enum FontCharSet : byte
{
[Description("Ansi")]
ANSI_CHARSET		= 0,
[Description("Default")]
DEFAULT_CHARSET		= 1,
[Description("Symbol")]
SYMBOL_CHARSET		= 2,
[Description("Shift JIS")]
SHIFTJIS_CHARSET    = 128,
[Description("Hangeul")]
HANGEUL_CHARSET     = 129,
/// <summary>
/// Shares the value 129 with HANGEUL_CHARSET. Enum.GetValues returns 129 twice, and converting 129
/// back to a name yields only one of the two.
/// </summary>
[Description("Hanggul")]
HANGUL_CHARSET      = 129,
[Description("GB2313")]
GB2312_CHARSET      = 134,
[Description("Chinese Big 5")]
CHINESEBIG5_CHARSET = 136,
[Description("Oem")]
OEM_CHARSET         = 255,
[Description("Johab")]
JOHAB_CHARSET       = 130,
[Description("Hebrew")]
HEBREW_CHARSET      = 177,
[Description("Arabic")]
ARABIC_CHARSET      = 178,
[Description("Greek")]
GREEK_CHARSET       = 161,
[Description("Turkish")]
TURKISH_CHARSET     = 162,
[Description("Vietnamese")]
VIETNAMESE_CHARSET  = 163,
[Description("Thai")]
THAI_CHARSET        = 222,
[Description("East Europe")]
EASTEUROPE_CHARSET  = 238,
[Description("Russian")]
RUSSIAN_CHARSET     = 204,
[Description("Mac")]
MAC_CHARSET         = 77,
[Description("Baltic")]
BALTIC_CHARSET      = 186
}
/// <summary>
/// Represents the microsoft FontWeight a system setting
/// </summary>
internal enum FontWeight : Int32
{
/// <summary>
/// Use default
/// </summary>
FW_DONTCARE = 0,
/// <summary>
/// Thin looking font
/// </summary>
FW_THIN      = 100,
/// <summary>
/// Extra Light looking font
/// </summary>
FW_EXTRALIGHT = 200,
/// <summary>
/// Light looking font
/// </summary>
FW_LIGHT       = 300,
/// <summary>
/// Normal looking font
/// </summary>
FW_NORMAL      = 400,
/// <summary>
/// Medium looking font
/// </summary>
FW_MEDIUM      = 500,
/// <summary>
/// Semibold looking font
/// </summary>
FW_SEMIBOLD    = 600,
/// <summary>
/// Bold looking font
/// </summary>
FW_BOLD        = 700,
/// <summary>
/// Extra Boldlooking font
/// </summary>
FW_EXTRABOLD   = 800,
/// <summary>
/// A really Bold looking font
/// </summary>
FW_HEAVY       = 900
}
/// <summary>
/// Represents the controlling precision
/// </summary>
internal enum FontClipPrecision : byte
{
/// <summary>
/// The low nibble (CLIP_MASK, 0x0f) holds the precision value. The shifted members below are
/// separate bits in the high nibble: 16, 32, 64 and 128.
/// </summary>
CLIP_DEFAULT_PRECIS = 0x00,
CLIP_CHARACTER_PRECIS = 0x01,
CLIP_STROKE_PRECIS = 0x02,
CLIP_MASK = 0x0f,
/// <summary>
/// Example: CLIP_STROKE_PRECIS | CLIP_LH_ANGLES gives 0x02 | 0x10 = 0x12.
/// </summary>
CLIP_LH_ANGLES = (1<<4),
CLIP_TT_ALWAYS = (2<<4),
CLIP_DFA_DISABLE = (4<<4),
CLIP_EMBEDDED = (8<<4)
}

/// <summary>
/// Determines the font pictch and family..use when no fonts are available
/// </summary>
[Flags]
internal enum FontPitchAndFamily : byte
{
/// <summary>
/// Use Default Pitch
/// </summary>
DEFAULT_PITCH = 0x00,
/// <summary>
/// Fixed Pitch Fonts may be used
/// </summary>
FIXED_PITCH = 0x01,
/// <summary>
/// Variable Pitch Fonts may be used
/// </summary>
VARIABLE_PITCH = 0x02,
/// <summary>
/// Don't care about the family or pitch
/// </summary>
FF_DONTCARE = (0<<4), 
/// <summary>
/// Serif font
/// </summary>
FF_ROMAN    = (1<<4),
/// <summary>
/// A Swiss font
/// </summary>
FF_SWISS    = (2<<4),
/// <summary>
/// Modern Font
/// </summary>
FF_MODERN   = (3<<4),
/// <summary>
/// Script Font
/// </summary>
FF_SCRIPT   = (4<<4),
/// <summary>
/// A Decorative Font
/// </summary>
FF_DECORATIVE = (5<<4)
}

/// <summary>
/// Detemines the output precistion for a font
/// </summary>
internal enum FontPrecision : byte
{
/// <summary>
/// Use the default output precision
/// </summary>
OUT_DEFAULT_PRECIS = 0,
/// <summary>
/// Use the OUT_STRING_PRECIS
/// </summary>
OUT_STRING_PRECIS = 1,
/// <summary>
/// Use the OUT_CHARACTER_PRECIS value
/// </summary>
OUT_CHARACTER_PRECIS = 2,
/// <summary>
/// A Stroke Precision value OUT_STROKE_PRECIS
/// </summary>
OUT_STROKE_PRECIS = 3,
/// <summary>
/// A True Type Output Precision OUT_TT_PRECIS
/// </summary>
OUT_TT_PRECIS = 4,
/// <summary>
/// A Device Output Precision OUT_DEVICE_PRECIS
/// </summary>
OUT_DEVICE_PRECIS = 5,
/// <summary>
/// A Raster Output Precision OUT_RASTER_PRECIS
/// </summary>
OUT_RASTER_PRECIS = 6,
/// <summary>
/// A True type only output precision OUT_TT_ONLY_PRECIS
/// </summary>
OUT_TT_ONLY_PRECIS = 7,
/// <summary>
/// Outline Output Precision OUT_OUTLINE_PRECIS
/// </summary>
OUT_OUTLINE_PRECIS = 8,
/// <summary>
/// Screen Outline Output Presicion
/// </summary>
OUT_SCREEN_OUTLINE_PRECIS = 9,
/// <summary>
/// A PS Only output Precision OUT_PS_ONLY_PRECIS
/// </summary>
OUT_PS_ONLY_PRECIS = 10
}

/// <summary>
/// A value indicating the desired output quality
/// </summary>
internal enum FontQuality : byte
{
/// <summary>
/// The font quality is selected on the type of font the system deems approipriate..best selection
/// </summary>
DEFAULT_QUALITY = 0,
/// <summary>
/// The Font rendered quality is likry draft
/// </summary>
DRAFT_QUALITY = 1,
/// <summary>
/// The font rendered will be Proof Quality 
/// </summary>
PROOF_QUALITY = 2,
/// <summary>
/// Font rendered quality is Non Anti-Aliased
/// </summary>
NONANTIALIASED_QUALITY = 3,
/// <summary>
/// Font render quality is Anti-Aliased
/// </summary>
ANTIALIASED_QUALITY = 4,
/// <summary>
/// Font render quality is ClearType
/// </summary>
CLEARTYPE_QUALITY   = 5,
/// <summary>
/// Font render quality is ClearType Natural
/// </summary>
CLEARTYPE_NATURAL_QUALITY = 6
}
#endregion

#region Extended Regions
/// <summary>
/// Each signature must match the delegate that Module.Invoke returns for its index. The first
/// parameter is the control instance.
/// </summary>
private delegate bool GetAllowScriptChangeProc(nxFontPickerControl p0);
private delegate void SetAllowScriptChangeProc(nxFontPickerControl p0, bool value);
private delegate Font GetValueProc(nxFontPickerControl p0);
private delegate void SetValueProc(nxFontPickerControl p0, Font value);
private delegate string FontToStringProc(Font font);
private delegate Font StringToFontProc(string font);
private delegate void CheckBox1CheckedChangedProc(nxFontPickerControl p0, object sender, EventArgs e);
private delegate void CheckBox2CheckedChangedProc(nxFontPickerControl p0, object sender, EventArgs e);
private delegate void ComboBox1SelectedIndexChangedProc(nxFontPickerControl p0, object sender, EventArgs e);
private delegate Font DoGetFontProc(nxFontPickerControl p0);
private delegate void DoInitPickerControlProc(nxFontPickerControl p0);
private delegate void DoSetFontProc(nxFontPickerControl p0, Font value);
private delegate void DoUpdateFontProc(nxFontPickerControl p0);
private delegate void DoUpdateListBoxProc(nxFontPickerControl p0, TextBox tb, ListBox lb);
private delegate void DoUpdateStylesProc(nxFontPickerControl p0, string name);
private delegate void InitializeComponentProc(nxFontPickerControl p0);
private delegate void ListBox1SelectedIndexChangedProc(nxFontPickerControl p0, object sender, EventArgs e);
private delegate void ListBox2SelectedIndexChangedProc(nxFontPickerControl p0, object sender, EventArgs e);
private delegate void ListBox3SelectedIndexChangedProc(nxFontPickerControl p0, object sender, EventArgs e);
private delegate void TextBox1TextChangedProc(nxFontPickerControl p0, object sender, EventArgs e);
private delegate void TextBox2TextChangedProc(nxFontPickerControl p0, object sender, EventArgs e);
private delegate void TextBox3TextChangedProc(nxFontPickerControl p0, object sender, EventArgs e);
#endregion
}
}
