using System;
using System.Xml;
using Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
  public partial class Cda2WordConverter
  {
    /// <summary>
    /// The section's text element: counts its paragraphs for the separator logic, writes its
    /// children, then, when the template has no bookmark for subsections, writes the child
    /// sections inline.
    /// </summary>
    private static void addTextForElementNodeText(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      XmlNamespaceManager xmlns = currentCda_.getXmlnsManager();
      addTextArgs_.totalParaNum = xmlText.SelectNodes(".//cda:paragraph", xmlns).Count;

      addTextProcessChildNodes(xmlText, ref bookmarkRange, ref currentParaNum, "#whitespace");

      if (!addTextArgs_.hasSubSecBK)
      {
        addTextForOrphanSubSection(xmlText, ref bookmarkRange);
      }
    }

    /// <summary>
    /// Applies the gallery's list template to the items of the list just written.
    /// </summary>
    private static void applyEnumerationStyle(Microsoft.Office.Interop.Word.Range range, WdListGalleryType galleryType, int galleryIndex)
    {
      float origIndent = range.ParagraphFormat.LeftIndent;
      object index = galleryIndex;
      ListTemplate listTemplate = docProcessing_.doc.Application.ListGalleries[galleryType].ListTemplates[index];

      iterateListItemAndApplyStyle(listTemplate, null, origIndent);

      // maintaing List data structure
      listItem_.Clear();
    }

    /// <summary>
    /// Gives every item in listItem_ the list template (or, without one, the style), leaving out a
    /// table inside an item. Lists nested in items then go one level deeper per depth: a list
    /// level with a template, a quarter inch of indent with a style.
    /// </summary>
    private static void iterateListItemAndApplyStyle(ListTemplate listTemplate, string style, float origIndent)
    {
      for (int i = 0; i < listItem_.Count; i++)
      {
        Microsoft.Office.Interop.Word.Range itemRange = listItem_[i].range.Duplicate;
        if (null != listItem_[i].tableRange && listItem_[i].tableRange.Start > itemRange.Start)
        {
          itemRange.End = listItem_[i].tableRange.Start;
        }

        if (null != listTemplate)
        {
          ApplyListTemplate(itemRange, listTemplate, i);
        }
        else
        {
          itemRange.Style = style;
        }
      }

      for (int i = 0; i < rangeToBeIndent_.Count; i++)
      {
        NestedList nestedList = rangeToBeIndent_[i];
        if (null != listTemplate)
        {
          for (int depth = 0; depth < nestedList.depth; depth++)
          {
            nestedList.range.ListFormat.ListIndent();
          }
        }
        else
        {
          nestedList.range.ParagraphFormat.LeftIndent = origIndent + docProcessing_.doc.Application.InchesToPoints(0.25f * nestedList.depth);
        }
      }
      rangeToBeIndent_.Clear();
    }
  }
}
