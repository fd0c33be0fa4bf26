// Stand-in for the enumerations of Microsoft.Office.Interop.Word that LORRIRIA uses.
namespace Microsoft.Office.Interop.Word
{
    public enum WdViewType { wdNormalView = 1, wdOutlineView = 2, wdPrintView = 3 }
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatRTF = 6, wdFormatHTML = 8 }
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdBreakType { wdSectionBreakNextPage = 2 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1 }
    public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1 }
    public enum WdListGalleryType { wdBulletGallery = 1, wdNumberGallery = 2, wdOutlineNumberGallery = 3 }
    public enum WdDefaultTableBehavior { wdWord8TableBehavior = 0, wdWord9TableBehavior = 1 }
    public enum WdAutoFitBehavior { wdAutoFitFixed = 0, wdAutoFitContent = 1 }
    public enum WdRulerStyle { wdAdjustNone = 0 }
    public enum WdUnits { wdCharacter = 1, wdLine = 5, wdCell = 12 }
    public enum WdDefaultListBehavior { wdWord9ListBehavior = 1 }
    public enum WdListApplyTo { wdListApplyToWholeList = 0 }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0 }
}
