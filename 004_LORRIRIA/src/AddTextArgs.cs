/*
 * Bundles the values one text-adding step needs into one mutable object: the Word range being
 * worked on, its font plus a working copy of that font, paragraph format, field configuration,
 * default text and a few counts and flags. The constructor stores what it is given and derives
 * modifiedFont from font. After that, each property is a plain read/write pass-through to its
 * backing field. Callers holding the same instance therefore see each other's updates.
 */
using Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
/// <summary>
/// Use for wrapper class of member value inside processCDA method,
/// it may not be the best way to pass all the variables of processCDA method into many functions call.
/// But it helps to make thing simple, if some day we want to take out every new scope member values
/// according to the scope defined to improve more accurate parsing
/// </summary>
    class AddTextArgs
    {
        private Range scopeRange_;
        private Microsoft.Office.Interop.Word.Font font_;
        private Microsoft.Office.Interop.Word.Font modifiedFont_;
        private int tableCountInTheRange_;
        private ParagraphFormat paraFormat_;
        private FieldConfig fieldConfig_;
        private string defaultText_;
        private int totalParaNum_;
        private bool hasSubSecBK_;
        private int notifyFontChange_;

        public AddTextArgs(Range scopeRange, Microsoft.Office.Interop.Word.Font font, int tableCountInTheRange,
            ParagraphFormat paraFormat, FieldConfig fieldConfig, string defaultText, int totalParaNum,
            bool hasSubSecBK, int notifyFontChange)
        {
            scopeRange_ = scopeRange;
            font_ = font;
            // modifiedFont starts as font.Duplicate, a separate Font object, so formatting changes
            // made through it leave the original font untouched; a null font throws here.
            modifiedFont_ = font.Duplicate;
            tableCountInTheRange_ = tableCountInTheRange;
            paraFormat_ = paraFormat;
            fieldConfig_ = fieldConfig;
            defaultText_ = defaultText;
            totalParaNum_ = totalParaNum;
            hasSubSecBK_ = hasSubSecBK;
            notifyFontChange_ = notifyFontChange;
        }

        public Range scopeRange {
            get {
                return scopeRange_;
            }
            set {
                scopeRange_ = value;
            }
        }

        /// <summary>
        /// Assigning a new font later does not refresh modifiedFont, which keeps the duplicate
        /// taken in the constructor.
        /// </summary>
        public Microsoft.Office.Interop.Word.Font font {
            get {
                return font_;
            }
            set {
                font_ = value;
            }
        }

        /// <summary>
        /// Replacing modifiedFont outright breaks its link to font, so the two may then describe
        /// unrelated formatting.
        /// </summary>
        public Microsoft.Office.Interop.Word.Font modifiedFont {
            get {
                return modifiedFont_;
            }
            set {
                modifiedFont_ = value;
            }
        }

        public int tableCountInTheRange {
            get {
                return tableCountInTheRange_;
            }
            set {
                tableCountInTheRange_ = value;
            }
        }

        public ParagraphFormat paraFormat {
            get {
                return paraFormat_;
            }
            set {
                paraFormat_ = value;
            }
        }

        public FieldConfig fieldConfig {
            get {
                return fieldConfig_;
            }
            set {
                fieldConfig_ = value;
            }
        }

        public string defaultText {
            get {
                return defaultText_;
            }
            set {
                defaultText_ = value;
            }
        }

        public int totalParaNum {
            get {
                return totalParaNum_;
            }
            set {
                totalParaNum_ = value;
            }
        }

        public bool hasSubSecBK {
            get {
                return hasSubSecBK_;
            }
            set {
                hasSubSecBK_ = value;
            }
        }

        public int notifyFontChange {
            get {
                return notifyFontChange_;
            }
            set {
                notifyFontChange_ = value;
            }
        }
    }
}
