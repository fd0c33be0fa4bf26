/*
 * Holds three fixed bookmark-name prefixes behind read-only static properties. DocumentProcessing
 * compares bookmark names against the scope prefix with StartsWith to pick out scope bookmarks,
 * and each property simply returns its private readonly string.
 */
namespace LORRIRIA
{
    internal class Common
    {
        public Common()
        {
        }

        public static string scopeTypeBookmarkPrefix
        {
            get { return scopeTypeBookmarkPrefix_; }
        }

        public static string complexFieldTyBookmarkpePrefix
        {
            get { return complexFieldTyBookmarkpePrefix_; }
        }

        public static string fieldTyBookmarkpePrefix
        {
            get { return fieldTyBookmarkpePrefix_; }
        }

        private static readonly string scopeTypeBookmarkPrefix_ = "mm_scope";
        private static readonly string complexFieldTyBookmarkpePrefix_ = "mm_complexField";
        private static readonly string fieldTyBookmarkpePrefix_ = "mm_field";
    }
}
