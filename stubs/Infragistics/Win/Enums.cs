// Stand-in for the Infragistics.Win enumerations (third-party UI library) used by DbScanner's forms.
using System;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }

    public enum AutoCompleteMode { Default, None, Append, Suggest, SuggestAppend }

    public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Inset, Raised }

    public enum GradientStyle { Default, None, Vertical, Horizontal }

    public enum GradientAlignment { Default, Element, Client, Form }

    public enum ButtonDisplayStyle { Always, Never, OnMouseEnter, OnMouseHover }

    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord }

    public enum HeaderStyle { Default, Standard, WindowsXPCommand }

    public enum DropDownStyle { Default, DropDown, DropDownList }

    public enum VAlign { Default, Top, Middle, Bottom }

    public enum HAlign { Default, Left, Center, Right }

    [Flags]
    public enum DrawPhase { None = 0, BeforeDrawChildElements = 1 }
}
