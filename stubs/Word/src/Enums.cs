// Stand-in for the enumerations of Microsoft.Office.Interop.Word that LORRIRIA uses.
namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Each enumeration lists only some of Word's members, under the same values Word gives them.
    /// </summary>
    public enum WdViewType { wdPrintView = 3 }
    public enum WdSaveFormat { wdFormatRTF = 6, wdFormatHTML = 8 }
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdBreakType { wdSectionBreakNextPage = 2 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1 }
    public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1 }
    public enum WdListGalleryType { wdBulletGallery = 1, wdNumberGallery = 2, wdOutlineNumberGallery = 3 }
    public enum WdDefaultTableBehavior { wdWord9TableBehavior = 1 }
    public enum WdAutoFitBehavior { wdAutoFitContent = 1 }
    public enum WdRulerStyle { wdAdjustNone = 0 }
    public enum WdUnits { wdCharacter = 1, wdLine = 5, wdCell = 12 }
    public enum WdDefaultListBehavior { wdWord9ListBehavior = 1 }
    public enum WdListApplyTo { wdListApplyToWholeList = 0 }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceAll = 2 }
    public enum WdMovementType { wdExtend = 1 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0 }
}
