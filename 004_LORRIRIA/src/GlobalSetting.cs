/*
 * Global setting identifiers numbered from zero in declaration order, so inserting a member shifts
 * every later value.
 */
namespace LORRIRIA
{
    public enum GlobalSetting
    {
        mm_keepSectionOrder = 0,
        mm_delEmptyBodySec,
        mm_delEmptyTitleSec,
        mm_multiDocPageBreak,
        mm_singleSpacePeriod,
        mm_singleSpaceColon,
        mm_ignoreSections,
        mm_excludeSectionsFromDocumentOrder,
        mm_mapSections,
        mm_plugins,
		mm_sectionOrder_MatchSectionOrderDefinition,
    }
}
