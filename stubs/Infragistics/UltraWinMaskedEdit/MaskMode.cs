// Stand-in for Infragistics.Win.UltraWinMaskedEdit.MaskMode (third-party UI library).
namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskMode { Raw, IncludeLiterals, IncludePromptChars, IncludeBoth }
}
