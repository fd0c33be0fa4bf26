using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Office.Interop.Word;
namespace LORRIRIA
{

  public partial class Cda2WordConverter
  {
    private static Logger log_ = Logger.getLogger(typeof(Cda2WordConverter));
    private static object missing_ = System.Reflection.Missing.Value;

    /// <summary>
    /// Nested list ranges waiting for list styling, with their indent level. Entries are added
    /// while lists inside items are read.
    /// </summary>
    private static List<NestedList> rangeToBeIndent_ = new List<NestedList>();
    /// <summary>
    /// Item ranges of the list being built, kept in document order and cleared when a top-level
    /// list is finished.
    /// </summary>
    private static List<ItemRangeAndTable> listItem_ = new List<ItemRangeAndTable>();
    /// <summary>
    /// Chr(11) is Word's manual line break.
    /// </summary>
    private static readonly String softReturn_ = Chr(11);

    private static DocumentProcessing docProcessing_;
    private static AddTextArgs addTextArgs_; // ok to be static, if the conversion starts from the root node "convert(cda, doc)" method will be called, which will create the structure. It will get deallocated at the end of the document conversion 
    private static Cda currentCda_ = null;
    private static Plugins templatePlugins_ = null;
    private static Plugins additionalPlugins_ = null;
    private static bool sectionBodyIsBodyBolded_;
    private static string sectionBodyBodyContent_;
    private static SectionTree sectionTree_;
    private static string DEFAULT_LIST_STYLE = "List Bullet";
    private const bool saveDocument_ = true;
    private const bool doNotsaveDocument_ = false;
    private const bool hasNewLine_ = true;
    private const bool noNewLine_ = false;

    public Cda2WordConverter() { }

    /// <summary>
    /// Converts each CDA file into its own copy of the template, saved under the output directory.
    /// Missing files and templates that fail to open are skipped. An exception ends the whole
    /// batch, so later files are not converted.
    /// </summary>
    public static void batchConvert(List<String> cdaList, String templateFileName, String outputDirectory, String fileFormat) 
    {
      log_.debug("Entering Cda2WordConverter.batchConvert");

      try
      {
        Cda cda = null;
        for (int i = 0; i < cdaList.Count; i++)
        {
          string path = cdaList[i];
          String fileNameOut = String.Empty;

          log_.info("Processing CDA file : " + path);
          Console.Out.WriteLine("Processing CDA file : " + path);
          if (!checkFileExistance(path, false))
          {
            log_.info("skip");
            continue;
          }

          Document doc = MsWord.openDocument(templateFileName, true);
          if (null == doc)
          {
            continue;
          }

          // Show all Hidden Text for easy examination
          doc.ActiveWindow.View.ShowHiddenText = true;

          fileNameOut = getDestinationPath(path, outputDirectory, fileFormat);

          // The document is saved under the output name before conversion, so the save on close
          // writes to the output file.
          MsWord.saveAs(doc, fileNameOut, fileFormat);
          cda = new Cda(path);
          convert(cda, doc);

          cda = null;
          MsWord.closeDocument(doc, saveDocument_);
        }
      }
      catch (System.Exception e)
      {
        log_.error("BatchConvert failed", e);
      }

      log_.debug("Leaving Cda2WordConverter.batchConvert");
    }

    /// <summary>
    /// Converts all files into one output document. docTemplate stays unchanged and is the source
    /// of the template copy appended before every file after the first.
    /// </summary>
    public static void batchConvertAndContatenate(List<String> cdaList, string templateFileName, string fileNameOut, string fileFormat, int restartPageNum) 
    {
      log_.debug("Entering Cda2WordConverter.batchConvertAndContatenate");

      Cda cda = null;

      try
      {
        Document docTemplate = MsWord.createNewDocument(templateFileName);
        Document doc = MsWord.openDocument(templateFileName, true);

        // Show all Hidden Text for easy examination
        doc.ActiveWindow.View.ShowHiddenText = true;

        MsWord.saveAs(doc, fileNameOut, fileFormat);

        int convertedCount = 0;
        for (int i = 0; i < cdaList.Count; i++)
        {
          String path = cdaList[i];

          log_.info("Processing CDA file : " + path);
          if (!checkFileExistance(path, false))
          {
            log_.info("File is not exit, SKIP");
            continue;
          }

          if (convertedCount != 0)
          {
            // docProcessing_ here is the one left by the previous file's conversion.
            if (!docProcessing_.globalConfig.MultiDocPageBreak)
            {
              // Without page breaks, a new line is added once, before the second file, so the
              // first pasted copy starts on a new paragraph.
              if (1 == convertedCount)
              {
                Microsoft.Office.Interop.Word.Range rangeDocTemplate = doc.Range(missing_, missing_);
                insertNewLine(rangeDocTemplate);
              }
            }
            appendTemplate(doc, docTemplate, restartPageNum);
          }
          cda = new Cda(path);
          convert(cda, doc);
          cda = null;
          convertedCount++;
        }

        MsWord.closeDocument(doc, saveDocument_);
        MsWord.closeDocument(docTemplate, doNotsaveDocument_);
      }
      catch (System.Exception e)
      {
        log_.error("BatchConvert failed", e);
      }

      log_.debug("Leaving Cda2WordConverter.batchConvertAndContatenate");
    }

    private static void appendTemplate(Document doc, Document template, int restartPageNum) 
    {
      log_.debug("Entering Cda2WordConverter.appendTemplate");

      if (null == doc)
      {
        throw new ArgumentNullException("doc");
      }

      if (null == template)
      {
        throw new ArgumentNullException("template");
      }

      Microsoft.Office.Interop.Word.Range docRange = doc.Range(missing_, missing_);
      object collapseEnd = WdCollapseDirection.wdCollapseEnd;
      // Collapsing to the end makes the break and the paste go after all existing content.
      docRange.Collapse(ref collapseEnd);

      object sectionBreak = WdBreakType.wdSectionBreakNextPage;
      if (docProcessing_.globalConfig.MultiDocPageBreak)
      {
        docRange.InsertBreak(ref sectionBreak);
      }

      // The template goes through the clipboard, replacing its content.
      template.ActiveWindow.Selection.WholeStory();
      template.ActiveWindow.Selection.Copy();
      docRange.Paste();

      // The pasted copy is configured by the template's mm_ variables, which the previous
      // conversion removed from doc.
      foreach (Variable variable in template.Variables)
      {
        object value = variable.Value;
        if (variable.Name.StartsWith("mm_", StringComparison.InvariantCultureIgnoreCase))
        {
          doc.Variables.Add(variable.Name, ref value);
        }
      }

      // Numbering restarts in the document's last section after the paste. Without a section
      // break, this can be a section that began before this file. A negative restartPageNum keeps
      // numbering continuous.
      if (restartPageNum >= 0)
      {
        int sectionCount = doc.Sections.Count;
        doc.Sections[sectionCount].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = true;
        doc.Sections[sectionCount].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber = restartPageNum;
        doc.Sections[sectionCount].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = true;
        doc.Sections[sectionCount].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber = restartPageNum;
      }
      log_.debug("Leaving Cda2WordConverter.appendTemplate");
    }

    /// <summary>
    /// Sets all of the template fields in the given cda and sets 
    /// the containing values to the fields in given template Word 
    /// doc. The Word doc is saved as the given output file name.
    /// </summary>
    /// <param name="cdaFileName"></param>
    /// <param name="templateFileName"></param>
    /// <param name="fileNameOut"></param>
    /// <returns></returns>
    public static bool singleConvert(String cdaFileName, String templateFileName, String fileNameOut, String fileFormat) 
    {
      log_.debug("Entering Cda2WordConverter.singleConvert");

      if (!checkFileExistance(cdaFileName, false)) 
      {
        log_.error("cda not found");
        return false;
      }

      Cda cda = new Cda(cdaFileName);

      StringBuilder info = new StringBuilder();
      info.AppendFormat("CdaFileName {0} \nTemplteFileName {1} \nResultFile {2} \nFileFormat {3}",
        cdaFileName, templateFileName, fileNameOut, fileFormat);
      log_.info(info.ToString());

      bool result = singleConvert(cda, templateFileName, fileNameOut, fileFormat);

      return result;
    }

    /// <summary>
    /// Sets all of the template fields in the given cda and sets 
    /// the containing values to the fields in given template Word 
    /// doc. The Word doc is saved as the given output file name.
    /// </summary>
    /// <param name="cda"></param>
    /// <param name="templateFileName"></param>
    /// <param name="fileNameOut"></param>
    /// <param name="fileFormat"></param>
    /// <returns></returns>
    public static bool singleConvert(Cda cda, String templateFileName, String fileNameOut, String fileFormat)
    {
      bool rtn = false;
      Document doc = null;

      try
      {
        doc = MsWord.createNewDocument(templateFileName);
        doc.ActiveWindow.View.ShowHiddenText = true;
        
        MsWord.saveAs(doc, fileNameOut, fileFormat);
        convert(cda, doc);
        MsWord.closeDocument(doc, saveDocument_);

        rtn = true;
      }
      catch (System.Exception e)
      {
        // On failure the document is closed without saving.
        MsWord.closeDocument(doc, false);
        rtn = false;
        log_.info("", e);
      }

      log_.debug("Leaving Cda2WordConverter.singleConvert");
      return rtn;
    }

    public static bool addAdditionalPlugins(String pluginDesc)
    {
      return addPlugins(ref additionalPlugins_, pluginDesc);
    }

    /// <summary>
    /// Remove all the XSL plug-ins
    /// </summary>
    public static void removeAdditionalPlugins()
    {
      additionalPlugins_ = null;
    }

    /// <summary>
    /// A null or empty description leaves plugin unchanged and returns true. A description that
    /// yields no plugins returns false but still replaces plugin.
    /// </summary>
    private static bool addPlugins(ref Plugins plugin, String pluginDesc)
    {
      bool rtn = true;
      bool rtnFailed = false;

      if (string.IsNullOrEmpty(pluginDesc)) 
      {
        return rtn;
      }

      plugin = new Plugins(pluginDesc);

      if (plugin.count == 0)
      {
        log_.info("Failed parsing plugin description: " + pluginDesc);
        return rtnFailed;
      }

      return rtn;
    }

    private static Cda cdaPreprocessing(Cda cda)
    {
      log_.debug("Entering Cda2WordConverter.cdaPreprocessing");

      String pluginDesc = docProcessing_.globalConfig.PluginDesciption;
      addPlugins(ref templatePlugins_, pluginDesc);

      if (templatePlugins_ != null)
      {
        // Template plugins run before additional plugins, and each receives the previous one's
        // output.
        cda = templatePlugins_.apply(cda);
      }

      if (additionalPlugins_ != null)
      {
        cda = additionalPlugins_.apply(cda);
      }

      // Template plugins are rebuilt for every document; additional plugins stay until
      // removeAdditionalPlugins.
      templatePlugins_ = null;

      log_.debug("Leaving Cda2WordConverter.cdaPreprocessing");
      return cda;
    }

    /// <summary>
    /// Examines all Bookmarks in the given doc to determine which has 
    /// been named to indicate that either a field or scope value should be set.<br>
    /// 1) Reorders the bookmarks received from Word to create a list that models how
    /// the document is nested (where section is the outermost scope).  The list
    /// of reordered bookmarks is stored with the Document Processing object.<br>
    /// 2) For each Section scope (i.e. bookmark starting with 'sbm_at_'), the 
    /// Bookmark objects appearing within the bounds of the scoping bookmark are 
    /// handled (e.g. set field, create nested scope, whatever...).  Once each
    /// bookmark within a scoping bookmark have been handled, the scoping bookmark
    /// text is removed from the doc.<br>
    /// 3) All remaining scoping bookmarks are deleted.<br>
    /// 4) All document variables created by an embedded application is removed
    /// from the doc.
    /// </summary>
    /// <param name="cda"></param>
    /// <param name="doc"></param>
    private static void convert(Cda cda, Document doc) 
    {
      log_.debug("Entering Cda2WordConverter.convert");

      // All converter state is static and is replaced here for each document, so conversions must
      // not run at the same time. docProcessing_ must exist before preprocessing, which reads its
      // global configuration.
      docProcessing_ = new DocumentProcessing(doc);
      currentCda_ = cdaPreprocessing(cda);

      System.DateTime startTime = System.DateTime.Now;

      // Create the section structure to allow for knowing which
      // sections can be supported in a given section scope
      log_.debug("Entering Cda2WordConverter.deployBookmarks");
      sectionTree_ = new SectionTree(currentCda_, docProcessing_);
      // The template's SectionOrder reorders the sections before any bookmark is matched.
      sectionTree_.reorderSection(docProcessing_.globalConfig.SectionOrder);

      // Loop and manage all expressions within all bookmarks declared in the doc 
      deployBookmarks(1, sectionTree_.rootNode, docProcessing_.doc.Bookmarks);
      log_.debug("Leaving Cda2WordConverter.deployBookmarks");

      System.DateTime endTime  = System.DateTime.Now;
      log_.debug("DeployBookmarks Completed in " + (endTime - startTime));

      // Reorder all scope bookmarks using our the order of appearance in 
      // the doc from top to bottom
      List<ScopeBookmark>  scopeBookmarks = docProcessing_.reorderScopeBookmark();

      // All scope bookmarks have been preprocessed, and bookmarks within them
      // were handled appropriately.  At this point all of the bookmarks in 
      // scope have either been deleted or it has been set appropriately.  The 
      // final task is to clear or delete the scope of the scoping bookmark as 
      // directed in the configuration property file.
      foreach (ScopeBookmark scopeBookmark in scopeBookmarks) 
      {
        string bookmarkName = scopeBookmark.bookmark.Name;

        //We need to differentiate scope bookmarks from sequence number field 
        //bookmarks.  Scope bookmarks are all identified by their prefix and 
        //shouldn't affect processing for other bookmark types.
        if (bookmarkName.StartsWith(Common.scopeTypeBookmarkPrefix))
        {
          processScopeBookmark(scopeBookmark.bookmark);
        }
      }
      // Delete the remaining scoping bookmarks 
      Microsoft.Office.Interop.Word.Bookmarks bookmarkCollection = doc.Bookmarks;
      List<Microsoft.Office.Interop.Word.Bookmark> remainingScopes = new List<Microsoft.Office.Interop.Word.Bookmark>();
      foreach (Microsoft.Office.Interop.Word.Bookmark tmp in bookmarkCollection)
      {
        string name = tmp.Name;
        if (name.StartsWith(Common.scopeTypeBookmarkPrefix))
        {
          remainingScopes.Add(tmp);
        }
      }
      foreach (Microsoft.Office.Interop.Word.Bookmark tmp in remainingScopes)
      {
        tmp.Delete();
      }

      // There may be bookmarks that had been created for the application's 
      // configuring purpose.  Those bookmarks (so as their variables) are now 
      // no longer required.
      docProcessing_.removeFormattingText();

      // Remove all document variables
      docProcessing_.globalConfig.removeDocumentVariable();

      log_.debug("Leaving Cda2WordConverter.convert");
    }

    /// <summary>
    /// Deploys the scope bookmarks of one nesting level. It then recurses one level deeper into the
    /// bookmarks of each deployed scope that holds child scopes. secTreeNode supplies the sections
    /// that may fill scopes at this level.
    /// </summary>
    private static void deployBookmarks(int level, SectionTreeNode secTreeNode, 
      Microsoft.Office.Interop.Word.Bookmarks bookmarkCollection)
    {
      if (null == secTreeNode || 0 == bookmarkCollection.Count)
      {
        return;
      }

      List<ScopeBookmark> scopeBookmarks = null;
      if (null != bookmarkCollection && bookmarkCollection.Count > 0)
      {
        // Only bookmarks of the current level are returned, in the order reorderScopeBookmark
        // decides.
        scopeBookmarks = docProcessing_.reorderScopeBookmark(level, bookmarkCollection);
      }

      List<SectionTreeNode> sectionsOfParent = secTreeNode.childSections;
      bool generalPurposeBookmark = true;

      List<ScopeBookmarkStatus> bookmarksHasChildScopeBKForNextlevel = new List<ScopeBookmarkStatus>();

      for (int i = 0; i < scopeBookmarks.Count; i++)
      {
        Microsoft.Office.Interop.Word.Bookmark scopeBookmark = scopeBookmarks[i].bookmark;
        Microsoft.Office.Interop.Word.Range scopeRange = scopeBookmark.Range;
        String scopeBookmarkName = scopeBookmark.Name;
        if (false == docProcessing_.bookmarkLevelInfo.ContainsKey(scopeBookmarkName))
        {
          log_.debug("Can't find " + scopeBookmarkName + "in bookmarkLevelInfo hashtable");
        }

        FieldConfig filedConfigInBookmark = scopeBookmarks[i].filedConfig;
        if(null == filedConfigInBookmark)
        {
          log_.debug("filedConfig info is not available for bookmark " + scopeBookmarkName);
          continue;
        }
        
        // Process logic defined in a non scoping bookmark - encapsulates the original
        // document
        if (!filedConfigInBookmark.getConfigItemInBool(FConfig.isSection))
        {
          // Bookmarks that are not sections are registered at level 1 with no section, and are
          // handled later by processScopeBookmark.
          ScopeBookmarkStatus scopeStatus = new ScopeBookmarkStatus(1, scopeBookmark, 
            null, docProcessing_.bookmarkLevelInfo);

          docProcessing_.addScopeBookmarkStatus(scopeStatus);
          continue; // Done preprocessing this bookmark - move onto the next
        }

        //Process logic define in a scoping bookmark 
        bool additionalBookmarkDeployed = false;
        bool paragraphFormat = filedConfigInBookmark.getConfigItemInBool(FConfig.SubSectionParagraphFormat);
        String sectionFilterType = scopeBookmarks[i].filterType;
        String sectionFilter = scopeBookmarks[i].filter;

        // A filter makes this a filtered scope. Without one it is general purpose and is copied
        // for every child section of the parent.
        if (!String.IsNullOrEmpty(sectionFilter))
        {
          additionalBookmarkDeployed = true;
        }

        if (additionalBookmarkDeployed)
        {
          List<SectionTreeNode> childSections = sectionTree_.findSections(sectionsOfParent, sectionFilterType, sectionFilter);
          // When no section matches, the scope content is removed and the character before it is
          // hidden.
          if (0 == childSections.Count)
          {
            clearRange(scopeRange, true);
            continue; // Done preprocessing this bookmark - move onto the next
          }
          else if (1 == childSections.Count)
          {
            // Create a bookmark from contents of the scoping bookmark
            scopeRange.InsertAfter(docProcessing_.bookmarkEndMarking);

            // With exactly one match, the scope stays in place and is linked to that section, so
            // no copy or rename is needed.
            SectionTreeNode subSectionNode = childSections[0];
            subSectionNode.section.bmScopeName = scopeBookmarkName;

            ScopeBookmarkStatus scopeStatus = new ScopeBookmarkStatus(level, scopeBookmark, 
              subSectionNode, docProcessing_.bookmarkLevelInfo);

            docProcessing_.addScopeBookmarkStatus(scopeStatus);
            if (true == scopeStatus.hasSubSectionBookmark)
            { // if this bookmark contains a child then save these bookmarks for the next bookmark scope level
                bookmarksHasChildScopeBKForNextlevel.Add(scopeStatus);
            }

            continue; // Done preprocessing this bookmark - move onto the next
          }
          else
          {
            // With several matches, the end marker is added and the scope is copied to the
            // clipboard. deployAdditionalBookmark pastes that copy for each extra section.
            scopeRange.InsertAfter(docProcessing_.bookmarkEndMarking);
            scopeRange.Copy();
            generalPurposeBookmark = false;
            deployAdditionalBookmark(scopeRange, scopeBookmarkName, childSections, paragraphFormat, level, generalPurposeBookmark, ref bookmarksHasChildScopeBKForNextlevel);
          }  
        }
        else
        {
          scopeRange.InsertAfter(docProcessing_.bookmarkEndMarking);
          scopeRange.Copy();

          generalPurposeBookmark = true;
          deployAdditionalBookmark(scopeRange, scopeBookmarkName, sectionsOfParent, paragraphFormat, level, generalPurposeBookmark, ref bookmarksHasChildScopeBKForNextlevel);
        }
      }

      // at thte end of the deployment, deploy the next level bookmark
      int nextLevel = level + 1;
      // Deeper levels run only after every copy at this level exists, because the copies carry the
      // suffixed names the recursion looks up.
      if (docProcessing_.deepestBookmarkLevel >= nextLevel)
      {
          foreach (ScopeBookmarkStatus scopeBookmarkStatus in bookmarksHasChildScopeBKForNextlevel)
          { // since the bookmark has been copied multiple time, after the new bookmark was create, 
              // the bookmark now has the suffix as well. Need to get all of the bookmarks with the suffix and recursively deploy its child bookmark until the depth reaches. 
              deployBookmarks(nextLevel, scopeBookmarkStatus.sectionNode, scopeBookmarkStatus.scopeBookmark.Range.Bookmarks);
          }
      }
    }

    /// <summary>
    /// Lays out one copy of the scope content per section in sectionNodes. The first section reuses
    /// the original scope range; each later one is pasted from the clipboard after it. The caller
    /// must therefore copy the scope range, end marker included, before calling. Each copy's
    /// bookmarks get "_" plus the section's index in sectionNodes, so "abc" becomes "abc_2" for the
    /// third node, even when earlier nodes were skipped.
    /// </summary>
    private static void deployAdditionalBookmark(Microsoft.Office.Interop.Word.Range scopeRange, String origScopeBookmarkName, List<SectionTreeNode> sectionNodes, bool paragraphFormat, int level, bool itsGeneralPurposeScopeBookmark, ref List<ScopeBookmarkStatus> bookmarksHasChildScopeBKForNextlevel)
    {
      Microsoft.Office.Interop.Word.Range scopeRangeFor1stSec = scopeRange.Duplicate;
      bool is1stSec = true;

      // With no sections, the scope text is removed and the character before it is hidden.
      if(null == sectionNodes || 0 == sectionNodes.Count) // if there is not a matching sub sections, clear the range
      {
        clearRange(scopeRange, true);
        return; 
      }

      List<String> excludeSecList = docProcessing_.globalConfig.ExcludeSecList;
      List<String> negativeSecList = docProcessing_.globalConfig.NegativeSecList;

      for (int subSectionNodeIndex = 0; subSectionNodeIndex < sectionNodes.Count; subSectionNodeIndex++)
      {
        String bookMarkSuffix = "_" + subSectionNodeIndex;
        Section section = sectionNodes[subSectionNodeIndex].section;

        // A section that already has a scope bookmark was claimed by a filtered scope, so no copy
        // is made for it here.
        if (null != section.bmScopeName && section.bmScopeName.Length > 0)
        {
          // With KeepSectionOrder on and the title not in ExcludeSecList, the section's existing
          // bookmark content is cut from its place and pasted here. This makes sections appear in
          // the order of this scope.
          if(docProcessing_.globalConfig.KeepSectionOrder && (null == section.Title || false == excludeSecList.Contains(section.Title.ToLower())) )
          { 
            //if the bookmark is for the current document, move to its original location to maintain the sequence of section order
            Microsoft.Office.Interop.Word.Bookmark oldsubSectionBMK = docProcessing_.getBookmark(section.bmScopeName);
            if (null == oldsubSectionBMK)
            {
              log_.debug("can't find bookmark [" + section.bmScopeName + "]");
              // Returning here leaves every later section in sectionNodes undeployed.
              return;
            }

            string seperator = "\n"; // if but the original is null, don't insert \n because pull all the sections between common ancester will create conflicting bookmarks (different range but the same name)

            // the 2nd scope is actually needed because of subSectionParagraphFormat, but since we're doing view separatedly, need to do this programatically
            if ((level > 1 && false != paragraphFormat) || true == is1stSec)
            {
              seperator = "";
            }

            // On the first moved section, the scope content is copied before its text is emptied;
            // the moved sections then take its place.
            if (true == is1stSec)
            {
              is1stSec = false;
              scopeRangeFor1stSec.Copy(); // when creating a new range from the clone, the clipboard is cleard.  
              scopeRangeFor1stSec.Text = ""; // after move the sections, we don't need the current document content any more. 
            }
            docProcessing_.clipboard.Paste();

            // plus 1 means to include the '\n' before the bookmark end marking
            Microsoft.Office.Interop.Word.Range subSectionRange = oldsubSectionBMK.Range;
            // The end is extended by the length of the end marker so the marker moves along with
            // the section.
            subSectionRange.End = subSectionRange.End + docProcessing_.bookmarkEndMarking.Length;


            // For the second and more matching sub sections, sometimes their previous siblings sections don't have any matching criteria
            // (ex. <section code='29308-4'>, has Hospital Admission Diagnosis, <section code='29299-5'> does'nt have, and <section code='18841-7'> does.)
            // In this sample, since code 18741-7 has more than one parent (29308-4 and 29299-5), after removing the 18841-7 from the original position,
            // We apped </component></section> at the end of the section, but because we still see the section code 29299-5 ragardless of whether it
            // has a matching sub section or not (will get cleaned up later), since we removed the .... </component> </section></component></section>, 
            // the section 29299-5 doesn't have closing tags. That is why we need to insert the '</component></section>' when there is no matching subsections.
            // In addition to that, this section move the bookmark to other place and the later moved bookmark overlaps with the previous moved bookmark, 
            // by checking the start and end we determine whether the previous text needs to append '</component></section>' or not.
            bool appendClosingTagIfNeeded = false;
            // A bookmark ending before the target lies earlier in the document. After it is cut,
            // the line break left behind is hidden.
            if (oldsubSectionBMK.End < scopeRangeFor1stSec.Start)
            {
              appendClosingTagIfNeeded = true;
            }

            subSectionRange.Select();
            subSectionRange.Cut(); // both write to the clipboard
            if (true == appendClosingTagIfNeeded)
            {
              deleteRemainingNewLine(subSectionRange);
            }
            appendStampedScopeRange(scopeRangeFor1stSec, seperator);
            docProcessing_.clipboard.Cut();
          }
          continue; 
        }
        else
        {
          bool deploy = false;

          // Only general-purpose scopes skip sections. A lowercase title in NegativeSecList, or
          // the code "9001", keeps the section out of the copies. Filtered scopes never skip.
          if (itsGeneralPurposeScopeBookmark)
          {
            deploy = null != section.Title && negativeSecList.Contains(section.Title.ToLower());
            if (section.Code == "9001")
            {
              deploy = true;
            }
          }

          if (!deploy)
          {
            // The first section keeps the original range and gets no separator.
            if (is1stSec)
            {
              is1stSec = false;
            }
            else
            {
              // Later copies are separated by a new line, except at level 2 and deeper when
              // SubSectionParagraphFormat is set.
              string seperator = "\n";

              // the 2nd scope is actually needed because of subSectionParagraphFormat, but since we're doing view separatedly, need to do this programatically
              if (level > 1)
              {
                if (paragraphFormat)
                {
                  seperator = ""; 
                }
              }

              scopeRangeFor1stSec = appendStampedScopeRange(scopeRangeFor1stSec, seperator);
            }

            section.bmScopeName = origScopeBookmarkName + bookMarkSuffix;

            //Deploy bookmark
            Microsoft.Office.Interop.Word.Bookmark newBookmark = renameBookmarksName(scopeRangeFor1stSec, section.bmScopeName, bookMarkSuffix);

            // A null result means no renamed bookmark matched the new scope name. The section is
            // then not registered and is not processed later.
            if (null != newBookmark)
            {
                ScopeBookmarkStatus scopeStatus = new ScopeBookmarkStatus(level, newBookmark, 
                  sectionNodes[subSectionNodeIndex], docProcessing_.bookmarkLevelInfo);

                docProcessing_.addScopeBookmarkStatus(scopeStatus);

                if (true == scopeStatus.hasSubSectionBookmark)
                { // if this bookmark contains a child then save these bookmarks for the next bookmark scope level
                    bookmarksHasChildScopeBKForNextlevel.Add(scopeStatus);
                }
            }
          }
        }
      }
    }

    private static void processScopeBookmark(Microsoft.Office.Interop.Word.Bookmark scopeBookmark) 
    {
      log_.debug("Entering Cda2WordConverter.processScopeBookmark");
      String bookmarkName = scopeBookmark.Name;
      // Only scopes registered during deployment are processed.
      ScopeBookmarkStatus scopeStatus = docProcessing_.getScopeBookmarkStatus(bookmarkName);
      if (null == scopeStatus || !bookmarkName.StartsWith(Common.scopeTypeBookmarkPrefix) )
      {
        return;
      }

      Microsoft.Office.Interop.Word.Range scopeRange = scopeBookmark.Range;
      Section parentSection = null;
      if (null != scopeStatus.sectionNode)
      {
        parentSection = scopeStatus.sectionNode.section;
      }

      // Put together a collection containing all bookmarks appearing
      // under the bookmark's scope defining range - note that the
      // result of the Bookmarks.GetEnumerator() isn't properly
      // iterable for design reasons, so we copy it over to our
      // collection which is.
      Microsoft.Office.Interop.Word.Bookmarks bookmarks = scopeRange.Bookmarks;
      List<Microsoft.Office.Interop.Word.Bookmark> bookmarksArray = new List<Microsoft.Office.Interop.Word.Bookmark>();
      foreach(Microsoft.Office.Interop.Word.Bookmark tmpBookmark in bookmarks) 
      {
        bookmarksArray.Add(tmpBookmark);
      }
      
      bool empty = false;

      // Walk through bookmarks in the range, deleting those that are
      // in the formatted text (i.e. leaving bookmarks that are in the
      // permanent text that is retained from the xml template)
      for (int i = bookmarksArray.Count - 1; i >= 0; i--)
      {
        // We don't want to delete our own bookmark
        Microsoft.Office.Interop.Word.Bookmark tmpBookmark = bookmarksArray[i];

        String subBookmarkName = tmpBookmark.Name;
        if (subBookmarkName != bookmarkName)
        {
          // Only preprocess the field and sequence number bookmarks 
          // (ignoring scopes)
          bool isFieldBookmark = subBookmarkName.StartsWith(Common.complexFieldTyBookmarkpePrefix, StringComparison.InvariantCultureIgnoreCase);
          bool isSN = subBookmarkName.StartsWith(Common.fieldTyBookmarkpePrefix, StringComparison.InvariantCultureIgnoreCase);
          if (isFieldBookmark || isSN) 
          {
            log_.debug("Processing bookmark " + subBookmarkName);
            SingleBookmarkStatus status = processBookmark(scopeRange, tmpBookmark, parentSection, scopeStatus.hasSubSectionBookmark);

            // groupEmpty stays true only while every field bookmark finds no match; a single match
            // keeps the group.
            scopeStatus.groupEmpty  = status.noMatch && scopeStatus.groupEmpty;
            if (true == status.emptyBody)
            {
              scopeStatus.emptyBody = true;
            }
            if (true == status.emptyTitle)
            {
              scopeStatus.emptyTitle = true;
            }

            // scopeStatus.emptyBody can be true during this for loop
            // if a scopeStatus.emptyBody is true, status.emptyBody may be false.  The next 'if' statement handles that    
            if (true == status.emptyBody || true == scopeStatus.emptyBody)
            {
              // A scope counts as fully empty when a body was empty (this field's or an earlier
              // one's), this field's title is empty, and all subsection bodies are empty.
              if (true == status.emptyTitle && true == scopeStatus.emptySubSectionBody)
              {
                scopeStatus.groupEmpty  = true;
                empty = true;
              }
            }
          }
        }
      }

      //Update the parent Section 
      ScopeBookmarkStatus parentStatus = docProcessing_.getScopeBookmarkStatus(scopeStatus.parentBookmarkName);
      if (null != parentStatus)
      {
        // The parent's subsection-body flag stays true only while every child scope reports an
        // empty body.
        parentStatus.emptySubSectionBody = parentStatus.emptySubSectionBody && scopeStatus.emptyBody;
      }

      // Fully empty scopes are removed and the character before them is hidden. Scopes with no
      // matching field are emptied without that step.
      if (true == scopeStatus.groupEmpty && false != empty)
      {
        clearRange(scopeRange, true);
        scopeBookmark = null;
      }
      else if (true == scopeStatus.groupEmpty)
      {
        clearRange(scopeRange, false);
        scopeBookmark = null;
      }
      else if (true == scopeStatus.emptyBody && true == scopeStatus.emptySubSectionBody && docProcessing_.globalConfig.DelEmptyBodySec)
      {
          clearRange(scopeRange, true);
          scopeBookmark = null; // calling scopeBookmark.Delete() after the range text was cleared throws an exception, so making it null to avoid "scopeBookmark.Delete()".
          scopeStatus.groupEmpty = true;
      }  
      else if (true == scopeStatus.emptyTitle && docProcessing_.globalConfig.DelEmptyTitleSec)
      {
          clearRange(scopeRange, true);
          // In this case the scope bookmark is still deleted below.
          scopeStatus.groupEmpty = true; // since the title is empty, don't do any further process for this bm
      }

      if (null != scopeBookmark)
      {
        try
        {
          scopeBookmark.Delete();
          scopeBookmark = null;
        }

        catch
        {
          // To support TCGProfile which uses this converter, this function
          // is make to skip letting this happen
        }
      }
      log_.debug("Leaving Cda2WordConverter.processScopeBookmark");
    }

    // Given a scope range (i.e. portion of the document delimited by a
    // bookmark) and a bookmark within the scope, the bookmark is processed
    // as specified in the lookup configuration file.
    private static SingleBookmarkStatus processBookmark(Microsoft.Office.Interop.Word.Range scopeRange,
      Microsoft.Office.Interop.Word.Bookmark bookmark, Section section, bool hasSubSectionBookmark)
    {
      log_.debug("Entering Cda2WordConverter.processBookmark");

      SingleBookmarkStatus status = new SingleBookmarkStatus();
      status.noMatch  = true;

      if (null == scopeRange || null == bookmark)
      {
        return status;
      }

      Microsoft.Office.Interop.Word.Range range = bookmark.Range;
      String bookmarkName = bookmark.Name;

      // The bookmark is deleted before the field is filled. Its range stays usable and is cleared
      // below when nothing matched.
      bookmark.Delete();
      bookmark = null;

      FieldConfig config = docProcessing_.getFieldConfig(bookmarkName);
      if (null != config)
      {
        // Get the word field specified by the doc developer
        Microsoft.Office.Interop.Word.Fields fields = range.Fields;
        // Without a field, the range is left as is and the status reports no match.
        if (0 == fields.Count)
        {
          return status;
        }

        // Only the first field in the bookmark is used. Selecting it gives the range of the whole
        // field, which setText then overwrites.
        Microsoft.Office.Interop.Word.Field field = fields[1];
        field.Select();
        Microsoft.Office.Interop.Word.Range fieldRange = docProcessing_.doc.ActiveWindow.Selection.Range;

        status = setText(scopeRange, fieldRange, config, section, hasSubSectionBookmark);
        // On no match or an empty body, the whole bookmark range is emptied, including any label
        // text around the field.
        if (status.noMatch || status.emptyBody)
        {
          if (null != range)
          {
            range.Text = "";
          }
        }
      }

      log_.debug("Leaving Cda2WordConverter.processBookmark");
      return status;
    }

    // Given an earlier range and extraction expression, the range is 
    // parsed and the value at the extraction's location is inserted 
    // into the range.<br>
    //
    // It is expected that the xmlRange and word range passed in are 
    // the same.
    private static SingleBookmarkStatus setText(Microsoft.Office.Interop.Word.Range scopeRange, 
      Microsoft.Office.Interop.Word.Range r, FieldConfig config, Section section, bool hasSubSectionBookmark)
    {
      log_.debug("Entering Cda2WordConverter.setText");

      SingleBookmarkStatus status = new SingleBookmarkStatus();
      Cda cda = currentCda_;
      String txt = String.Empty;
      status.noMatch = true;

      // The field name picks the data source. Unknown names leave txt empty and report no match.
      String name = config.getConfigItemInString(FConfig.Name);
      if (name == "MRN")
      {
        String attrValue = cda.getMRN();
        txt = setText(r, config, attrValue, null);
      }
      else if (name == "Title")
      {
        String title = cda.getTitle();
        txt = setText(r, config, title, null);
      }
      else if (name == "Adt")
      {
        String propertyGroups = config.getConfigItemInString(FConfig.propertyGroup);
        String properties = config.getConfigItemInString(FConfig.property);
        String elementValue;
        if (propertyGroups != "")
        {
          elementValue = cda.getADT(propertyGroups, properties);
        }
        else
        {
          elementValue = cda.getADT(properties);
        }
        
        txt = setText(r, config, elementValue, null);
      }
      else if (name == "XPath")
      {
        String xpath = config.getConfigItemInString(FConfig.xpath);

        String elementValue = cda.getCustomised(xpath);

        // For the 'vf#' path, keep the four characters starting eight characters
        // before the last '_' (or before the end when there is no '_')
        if(null != elementValue && elementValue.Length > 0)
        {
          if (xpath.Equals("vf#",  StringComparison.InvariantCultureIgnoreCase))
          {
              int frEle = elementValue.Length;
              int pos = elementValue.LastIndexOf("_");
              if(pos < 0 && (frEle - 8) >= 0 )
              {
                  elementValue = elementValue.Substring(frEle - 8, 4);
              }
              else if(pos >= 0 && (pos - 8) >= 0)
              {
                  elementValue = elementValue.Substring(pos - 8, 4);
              }
          }
        }
        
        txt = setText(r, config, elementValue, null);
      }
      else if (name == "Date")
      {
          int dateLength = 0;
          DateTime dt = cda.getReportDate(ref dateLength);
          txt = setDateText(ref r, config, dt, dateLength);
      }  
      else if (name == "DOB")
      {
          int dateLength = 0;
          DateTime dt = cda.getPatientDOB(ref dateLength);
          txt = setDateText(ref r, config, dt, dateLength);
      }
      else if (name == "AuthorGiven")
      {
        EntityName authorName = cda.getAuthorName();
        txt = setText(r, config, authorName.GivenName, null);
      }
      else if (name == "AuthorMiddle")
      {
        EntityName authorName = cda.getAuthorName();
        txt = setText(r, config, authorName.MiddleName, null);
      }
      else if (name == "AuthorLast")
      {
        EntityName authorName = cda.getAuthorName();
        txt = setText(r, config, authorName.FamilyName, null);
      }
      else if (name == "AuthorTitle")
      {
        EntityName authorName = cda.getAuthorName();
        txt = setText(r, config, authorName.Title, null);
      }
      else if (name == "PatientGiven")
      { 
        EntityName patientName = cda.getPatientName();
        txt = setText(r, config, patientName.GivenName, null);
      }
      else if (name == "PatientMiddle")
      {
        EntityName patientName = cda.getPatientName();
        txt = setText(r, config, patientName.MiddleName, null);
      }
      else if (name == "PatientLast")
      {
        EntityName patientName = cda.getPatientName();
        txt = setText(r, config, patientName.FamilyName, null);
      }
      else if (name == "PatientTitle")
      {
        EntityName patientName = cda.getPatientName();
        txt = setText(r, config, patientName.Title, null);
      }
      else if (name == "MT")
      {
        List<String> mtValues = cda.getMTList();
        if(mtValues.Count > 0)
        {
          txt = setText(r, config, mtValues[mtValues.Count - 1], null);   // the samples I saw a top down list, meaning the current mobile device ID would be the last one
        }
        else
        {
          txt = setText(r, config, null, null);
        }
      }
      else if (name == "SectionTitle")
      {
        // The rename lookup uses the lowercased, trimmed title, and the renamed value is shown as
        // configured.
        String strTitle = section.Title ?? String.Empty;
        String title = strTitle.ToLower().Trim();

        List<String> bodyStyle = setSectionBodyBoldTextFormat(section.isBodyBolded);
        if (docProcessing_.globalConfig.TitleRenamingTable.ContainsKey(title))
        {
          strTitle = docProcessing_.globalConfig.TitleRenamingTable[title].ToString();
        }
        txt = setText(r, config, strTitle.Trim(), bodyStyle);

        // A title made only of spaces and new lines is reported as empty and as no match.
        if (true == stringHasOnlySpaceAndNewLine(txt))
        {
          status.emptyTitle = true;
          txt = "";
        }
      }
      else if (name == "SectionCode")
      {
        List<String> bodyStyle = setSectionBodyBoldTextFormat(section.isBodyBolded);
        txt = setText(r, config, section.Code, bodyStyle);
      }
      else if (name == "SectionBody")
      {
        // Add text to range - deal with possible text-node's, anchor tags or l
        // list tags located within the 'textTag'
        int initialTableCount = r.Tables.Count;

        XmlNode textTag = section.Body;

        bool bodyIsBoldedStatus = section.isBodyBolded;

        // The field's font and paragraph format are captured before any body text is inserted.
        // They serve as the base format for all inserted text.
        Microsoft.Office.Interop.Word.Font parentFont = r.Font.Duplicate;
        Microsoft.Office.Interop.Word.ParagraphFormat paraFormat = r.ParagraphFormat.Duplicate;


        addTextArgs_ = new AddTextArgs(scopeRange, parentFont, initialTableCount, 
          paraFormat, config, config.getDefaultValue(), 0, hasSubSectionBookmark, 0);

        // Process through all supported tags to insert data into the given range
        addText(textTag, ref r);

        if (true == stringHasOnlySpaceAndNewLine(sectionBodyBodyContent_))
        {
          status.emptyBody = true;
        }

        // The body never reports no match; emptiness is carried by emptyBody instead.
        txt = "byPass";
        section.isBodyBolded = bodyIsBoldedStatus;

        // Attempt to delete white spaces between periods and colons if need be
        useSingleSpaceIfNeeded(r);

        // addTextArgs_ exists only for this body. The addText helpers read it, so they must not
        // run outside this call.
        addTextArgs_ = null;
      }

      if (String.IsNullOrEmpty(txt))
      {
        status.noMatch = true;
      }
      else
      {
        status.noMatch = false;
      }
      log_.debug("Leaving Cda2WordConverter.setText");

      return status;
    }

    /// <summary>
    /// Writes txt, or the configured default when txt is null or empty, into the range and returns
    /// the text Word now holds. With no default, the range is emptied and an empty string returned,
    /// which callers treat as no match.
    /// </summary>
    private static String setText(Microsoft.Office.Interop.Word.Range r, FieldConfig config, String txt, List<String> style)
    {
      String defaultValue = config.getDefaultValue();

      if (null == r)
      {
        return String.Empty;
      }

      if (String.IsNullOrEmpty(txt))
      {
        if (String.IsNullOrEmpty(defaultValue))
        {
          r.Text = String.Empty;
          return String.Empty;
        }
       
        txt = defaultValue;
      }

      String type = config.getConfigItemInString(FConfig.type);
      if (String.IsNullOrEmpty(type))
      {
        type = "String";
      }

      if (type.Equals("Number", StringComparison.InvariantCultureIgnoreCase))
      {
        int decPlaces = 0;
        decPlaces = config.getConfigItemInInt(FConfig.decimalPlaces);

        // Number values are cut, not rounded. "12.3456" with 2 decimal places gives "12.34", and
        // with 0 gives "12". A value with no point, or one starting with the point, is left
        // unchanged.
        int intPlaces = txt.IndexOf(".");
        if (intPlaces > 0)
        {
          if (decPlaces == 0)
          {
            txt = txt.Substring(0, intPlaces);
          }
          else if (intPlaces + decPlaces + 1 < txt.Length)
          {
            txt = txt.Substring(0, intPlaces + decPlaces + 1);
          }
        }
      }
      else if (type.Equals("Date", StringComparison.InvariantCultureIgnoreCase))
      {
        String origParseString = txt;
        DateTime parsedDate = currentCda_.parseDateString(txt);
        // A DateTime(0) result is treated as unparsed, and the raw text is kept.
        if (parsedDate != new DateTime(0))
        {
          String format = config.getConfigItemInString(FConfig.Format);
          txt = formatDate(parsedDate, format, origParseString.Length);
        }
      }

      r.Text = txt;
      Microsoft.Office.Interop.Word.Font tmpFont = r.Font;

      // Styles apply to the whole range, and only when text was written.
      if (null != style && style.Count > 0 && !String.IsNullOrEmpty(txt))
      {
        for (int i = 0; i < style.Count; i++)
        {
          if (style[i].Equals(StyleCode.bold.ToString(), StringComparison.InvariantCultureIgnoreCase))
          {
            tmpFont.Bold = 1;
          }
          else if (style[i].Equals(StyleCode.underline.ToString(), StringComparison.InvariantCultureIgnoreCase))
          {
            tmpFont.Underline = WdUnderline.wdUnderlineSingle;
          }
          else if (style[i].Equals(StyleCode.italic.ToString(), StringComparison.InvariantCultureIgnoreCase))
          {
            tmpFont.Italic = 1;
          }
        }
      }

      return r.Text;
    }

    private static void addText(XmlNode sectionBodyNode, ref Microsoft.Office.Interop.Word.Range bookmarkRange)
    {   
      // Assume the starting point is Non-bolded format. If the character 'styleCode' is not 
      // detected, then it will remain as non-bold
      sectionBodyIsBodyBolded_ = false;
      int currentParaNum = 0;
      // sectionBodyBodyContent_ collects the trimmed inserted text of this body only, for the
      // empty-body check.
      sectionBodyBodyContent_ = null;

      if (null == sectionBodyNode)
      {
        // A section with no text element gets the default value, which may be empty.
        bookmarkRange.Text = addTextArgs_.defaultText;
        return;
      }

      addTextNodeDispatch(sectionBodyNode, ref bookmarkRange, ref currentParaNum);  
    }

    /// <summary>
    /// Writes one CDA narrative node into the range and returns whether it was handled as a
    /// container. Text nodes are written only when their parent is content, th or td; other bare
    /// text is skipped. Unknown elements are skipped together with their children.
    /// </summary>
    private static bool addTextNodeDispatch(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      bool needProcessChild = false;

      if (null == xmlText)
      {
        return needProcessChild;
      }

      XmlNodeType nodeType = xmlText.NodeType;
      if ((XmlNodeType.Text == nodeType || XmlNodeType.Whitespace == nodeType) 
        && (xmlText.ParentNode.LocalName == "content" || xmlText.ParentNode.LocalName == "th" | xmlText.ParentNode.LocalName == "td"))
      { // <content styleCode='Bold'>37 years old </content>
        addTextForPureTextNode(xmlText, ref bookmarkRange);
      }

      else if (XmlNodeType.Element == nodeType)
      {
        String tmpStr = xmlText.LocalName;

        if (tmpStr.Equals("text", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeText(xmlText, ref bookmarkRange, ref currentParaNum);
        }
        else if (tmpStr.Equals("br", StringComparison.OrdinalIgnoreCase))
        { //<br />
          addTextForElementNodeBr( ref bookmarkRange);
        }
        else if (tmpStr.Equals("sub", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeSub(xmlText, ref bookmarkRange, ref currentParaNum);
        }
        else if (tmpStr.Equals("sup", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeSup(xmlText, ref bookmarkRange, ref currentParaNum);
        }
        else if (tmpStr.Equals("paragraph", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeParagraph(xmlText, ref bookmarkRange, ref currentParaNum);
          needProcessChild = true;
        }
        else if (tmpStr.Equals("content", StringComparison.InvariantCultureIgnoreCase))
        {
          needProcessChild = addTextForElementNodeContent(xmlText, ref bookmarkRange, ref currentParaNum);
        }
        else if (tmpStr.Equals("list", StringComparison.InvariantCultureIgnoreCase))
        {
          needProcessChild = addTextForElementNodeList(xmlText, ref bookmarkRange, ref currentParaNum, needProcessChild);
        }
        else if (tmpStr.Equals("item", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeItem(xmlText, ref bookmarkRange, ref currentParaNum);
          needProcessChild = true;
        }
        else if (tmpStr.Equals("table", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeTable(xmlText, ref bookmarkRange, ref currentParaNum);
          needProcessChild = true;
        }
        else  if (tmpStr.Equals("tbody", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeTBody(xmlText, ref bookmarkRange, ref currentParaNum);
          needProcessChild = true;
        }
        else if (tmpStr.Equals("tr", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeTr(xmlText, ref bookmarkRange, ref currentParaNum);
          needProcessChild = true;
        }
        else if (tmpStr.Equals("th", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeTh(xmlText, ref bookmarkRange);
          needProcessChild = true;
        }
        else if (tmpStr.Equals("td", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextForElementNodeTd(xmlText, ref bookmarkRange);
          needProcessChild = true;
        }
      }
      return needProcessChild;
    }

    private static bool addTextProcessChildNodes(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, 
      ref int currentParaNum)
    { 
      return addTextProcessChildNodes(xmlText, ref bookmarkRange, ref currentParaNum, string.Empty);
    }

    /// <summary>
    /// Returns the result of the last child dispatched only. childNameCheck skips children with
    /// that local name; "#whitespace" is the name System.Xml gives whitespace nodes.
    /// </summary>
    private static bool addTextProcessChildNodes(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, 
      ref int currentParaNum, string childNameCheck)
    {
      bool needProcessChild = false;

      // Assemble node objects contained within this node
      XmlNodeList nodeList = xmlText.ChildNodes;

      for(int i = 0; i < nodeList.Count; i++)
      {
        if (null != nodeList[i] && null != nodeList[i].LocalName)
        {
          if (String.IsNullOrEmpty(childNameCheck) || !nodeList[i].LocalName.Equals(childNameCheck, StringComparison.InvariantCultureIgnoreCase))
          {
            needProcessChild = addTextNodeDispatch(nodeList[i], ref bookmarkRange, ref currentParaNum);
          }
        }
      }

      return needProcessChild;
    }
    
    private static void addTextForElementNodeParagraph(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      bool needProcessChild = false;
      // The count is raised before the children, so the separator logic below knows whether this
      // is the last paragraph of the cell or body.
      currentParaNum = currentParaNum + 1;
      bool newlineHasBeenInsertedInTheRange = true;

      needProcessChild = addTextProcessChildNodes(xmlText, ref bookmarkRange, ref currentParaNum, "#whitespace");

      if (false == needProcessChild)
      { // no child node processing has been completed yet
        if (xmlText.ParentNode.LocalName.Equals("item", StringComparison.InvariantCultureIgnoreCase))
        {
          // Inside an item, ItemSpacing soft returns follow the paragraph. The last paragraph ends
          // with a new line and the normal formatting line instead of a plain new line.
          int repeatCnt = addTextArgs_.fieldConfig.getConfigItemInInt(FConfig.ItemSpacing);

          for (int i = 0; i < repeatCnt; i++)
          {
            insertSoftReturn(bookmarkRange);
          }

          if (currentParaNum >= addTextArgs_.totalParaNum) // formating string has to be apeneded here, if we are in the last <text> tage within the tr tag (not in the last <paragraph> tag.
          {
            bookmarkRange.InsertAfter("\n" + docProcessing_.normalFormattingLine);
          }
          else
          {
            insertNewLine(bookmarkRange);
          }
        }
        else
        {
          // total number of the paragraph needs to be checked if it's greater than the conuted paragraph. if totalParaNum==currentParaNum then it means it's the last index of the paragraph and doesn't need '\n'
          if (currentParaNum < addTextArgs_.totalParaNum)
          {
            ////When newlineHasBeenInsertedInTheRange is True:
            // newlineHasBeenInsertedInTheRange can have value of false when a text is the first in the xml file and its container is <list> tag.
            // It's mostly because the document doesn't have any text when it needs the newline.
            if (newlineHasBeenInsertedInTheRange)
            {
              // Between paragraphs outside items, ParaSpacing extra breaks are added, as new lines
              // when ParagraphMark is set and as soft returns otherwise, then one new line.
              // Example: ParaSpacing 1 without ParagraphMark gives a soft return and a new line.
              // Nothing is added after the last paragraph.
              bool paragraphMark = addTextArgs_.fieldConfig.getConfigItemInBool(FConfig.ParagraphMark);
              int repeatCnt = addTextArgs_.fieldConfig.getConfigItemInInt(FConfig.ParaSpacing);

              for (int i = 0; i < repeatCnt; i++)
              {
                if (true == paragraphMark)
                {
                  insertNewLine(bookmarkRange);
                }
                else
                {
                  insertSoftReturn(bookmarkRange);
                }
              }
              insertNewLine(bookmarkRange);
            }
          }
        }
      }
    }

    /// <summary>
    /// <content> can exist within text noodes, In cases that this tag is available, attribute 'styleCode' is to be checked to 
    /// determine whether to create and bold the text until the end of the </content>. When style is need to be 
    /// set at the end of the 'Content', style will be set back to previous settings.
    /// </summary>
    /// <param name="xmlText"></param>
    /// <param name="bookmarkRange"></param>
    /// <param name="currentParaNum"></param>
    /// <returns></returns>
    private static bool addTextForElementNodeContent(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      bool needProcessChild = false;
      XmlNode styleCodeMode = xmlText.Attributes.GetNamedItem("styleCode");
      bool isHidden = false;
      bool isBookmark = false;

      // Prepare to processed a  possibly formatted text. This will be tracked
      // and propagated downward as needed. 
      if (null != styleCodeMode)
      {
        // NotifyFontChange is supposed to be a boolean type of data variable.
        // Due to this II-level iteration, Bold/Italic/Underline settings are
        // applied more than one needed. To resolve this, NotifyFontChange will
        // count on how deep the II-level nodes can run before we apply actual
        // modified fonts. Once the iteration comes out of this II-level, we 
        // assign the modified font back to the default font.
        addTextArgs_.notifyFontChange++;
        bool isBold = false;

        String styleValue = styleCodeMode.Value;
        // styleCode may list several values separated by spaces, e.g. "Bold Italic".
        String [] styleList = styleValue.Split(' ');
        for (int i = 0; i < styleList.Length; i++)
        { // Sometimes multiple styleCodes are sent, check all of the styles
          if (styleList[i].Equals(StyleCode.bold.ToString(), StringComparison.InvariantCultureIgnoreCase))
          {
            addTextArgs_.modifiedFont.Bold = 1;
            isBold = true;
          }
          else if (styleList[i].Equals(StyleCode.underline.ToString(), StringComparison.InvariantCultureIgnoreCase))
          {
            addTextArgs_.modifiedFont.Underline = WdUnderline.wdUnderlineSingle;
          }
          else if (styleList[i].Equals(StyleCode.italic.ToString(), StringComparison.InvariantCultureIgnoreCase))
          {
            addTextArgs_.modifiedFont.Italic = 1;
          }
          else if (styleList[i].Equals(StyleCode.hidden.ToString(), StringComparison.InvariantCultureIgnoreCase))
          {
            isHidden = true;
          }
          else if (styleList[i].Equals(StyleCode.bookmark.ToString(), StringComparison.InvariantCultureIgnoreCase))
          {
            isBookmark = true;
          }
        }

        if (!isBold)
        {
          sectionBodyIsBodyBolded_ = false;
        }
      }
      else
      {
        sectionBodyIsBodyBolded_ = false;
      }

      // Hidden or bookmark content is skipped with all its children, though its style counter is
      // still raised and lowered.
      if(false == isHidden && false == isBookmark)
      {
        needProcessChild = addTextProcessChildNodes(xmlText, ref bookmarkRange, ref currentParaNum);
      }

      // Once body iteration reached to dead-end(end of a leaf node), next iteration will step two nodes up to a parent's 
      // sibling. Therefore, styles should be set back to normal font setting before going back to parent's sibling.
      if (null != styleCodeMode)
      {
        addTextArgs_.notifyFontChange--;   
      }
      // modifiedFont is reset to the base font after every content element. Text after it uses the
      // base font until another styleCode changes modifiedFont.
      addTextArgs_.modifiedFont = addTextArgs_.font.Duplicate;

      return needProcessChild;
    }

    /// <summary>
    /// Inserts a list's items, then applies list formatting to exactly the text they added.
    /// Top-level lists are formatted here; lists inside an item are only recorded in
    /// rangeToBeIndent_. Always returns true.
    /// </summary>
    private static bool addTextForElementNodeList(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum, bool newlineHasBeenInsertedInTheRange)
    {
      if (0 == xmlText.ChildNodes.Count)
      {
        return false;
      }

      //Find if there is any text in the range before inserting the list.
      //If there is no text in the range, then insert a new paragraph before inserting list.
      if (false == newlineHasBeenInsertedInTheRange && 0 == currentParaNum)
      {
        // Before inserting Word List: if the text just before the range is a single
        // paragraph, clear its spacing and start the list on a new line
        object tmpStrStartInd = bookmarkRange.Start - 5;
        // The dispatcher always passes false, so this runs whenever no paragraph has been counted
        // yet. The check covers six characters around the start, 5 before and 1 after, clamped at
        // the document start.
        if (bookmarkRange.Start - 5 < 0)
        {
          tmpStrStartInd = 0;
        }

        object tmpStrEndInd = bookmarkRange.Start + 1;
        Microsoft.Office.Interop.Word.Range tmpRange = docProcessing_.doc.Range(ref tmpStrStartInd, ref tmpStrEndInd);

        if (1 == tmpRange.Paragraphs.Count)
        {
          tmpRange.ParagraphFormat.SpaceAfter = 0;
          tmpRange.ParagraphFormat.SpaceBefore = 0;
          insertNewLine(bookmarkRange);
        }
      }
      Microsoft.Office.Interop.Word.Range newListRange = bookmarkRange.Duplicate;
      // newListRange starts empty at the current end and is extended after the children, so it
      // covers only the list text.
      newListRange.Start = bookmarkRange.End;

      // Join all nodes and iterate through each node to construct necessary list items.


      addTextProcessChildNodes(xmlText, ref bookmarkRange, ref currentParaNum);
      newListRange.End = bookmarkRange.End;


      //Find ending marker type
      String enumerationType = DEFAULT_LIST_STYLE;
      if (null != addTextArgs_.fieldConfig)
      {
        String tmpEnum = addTextArgs_.fieldConfig.getConfigItemInString(FConfig.Enumerations);
        if (null != tmpEnum)
        {
          enumerationType = tmpEnum;
        }
      }

      // ListFormat.Applyxxxx doesn't update the Paragraph format of the first
      // line of the list. To maintain the format, We save the Spacing before and after and add it again
      // finally add the bottom of the list.
      newListRange.ParagraphFormat.SpaceAfter = 0;
      newListRange.ParagraphFormat.SpaceBefore = 0;

      // Apply recursively if we have child(ren) list(s)
      try
      {
        // If FieldConfig didn't contain Gallery Index, the return will be -1. This will result
        // Default Gallery Index to be set as 1
        int galleryIndex = addTextArgs_.fieldConfig.getConfigItemInInt(FConfig.GalleryIndex);
        // A missing or non-positive GalleryIndex falls back to 1.
        if (galleryIndex <= 0)
        {
          galleryIndex = 1;
        }

        if (enumerationType.Equals("list number", StringComparison.InvariantCultureIgnoreCase))
        {
          if (null != xmlText.ParentNode && xmlText.ParentNode.LocalName != "item")
          { // for inner list the number has to go back to 'a,b,c' so it will be applied enitrely after everything been processed
            applyEnumerationStyle(newListRange, WdListGalleryType.wdNumberGallery, galleryIndex);
          }
          else
          {
            addRangeForFutureIndentUsage(newListRange, xmlText, "list number");
          }
        }
        else if (enumerationType.Equals("list bullet", StringComparison.InvariantCultureIgnoreCase))
        {
          if (null != xmlText.ParentNode && xmlText.ParentNode.LocalName != "item")
          {
            applyEnumerationStyle(newListRange, WdListGalleryType.wdBulletGallery, galleryIndex);
          }
          else
          {
            addRangeForFutureIndentUsage(newListRange, xmlText, "list bullet");
          } 
        }
        else if (enumerationType.Equals("Outline Numbered", StringComparison.InvariantCultureIgnoreCase))
        {
          if (null != xmlText.ParentNode && xmlText.ParentNode.LocalName != "item")
          {
            applyEnumerationStyle(newListRange, WdListGalleryType.wdOutlineNumberGallery, galleryIndex);
          }
          else
          {
            addRangeForFutureIndentUsage(newListRange, xmlText, "Outline Numbered");
          }         
        }
        else if (!enumerationType.Equals("list bullet", StringComparison.InvariantCultureIgnoreCase) && 
          !enumerationType.Equals("list number", StringComparison.InvariantCultureIgnoreCase) &&
          !enumerationType.Equals("Outline Numbered", StringComparison.InvariantCultureIgnoreCase) &&
          !enumerationType.Equals("list", StringComparison.InvariantCultureIgnoreCase))
        {                      
          // Any name other than the three known ones and "list" is applied as a custom style name.
          if (null != xmlText.ParentNode && xmlText.ParentNode.LocalName != "item")
          {
            applyCustomizedStyle(newListRange, enumerationType);
          }
          else
          {
            addRangeForFutureIndentUsage(newListRange, xmlText, "list customized");
          }
        }

        // Lastly set the paragraph formate for the list range, but not for the copied range
        newListRange.ParagraphFormat.LineSpacing = addTextArgs_.paraFormat.LineSpacing;

        // Because of list's limitation, the list will be outdented and shirt only for the outmost list
        if (enumerationType.Equals("list", StringComparison.InvariantCultureIgnoreCase)) 
        {
          if (null != xmlText.ParentNode && xmlText.ParentNode.LocalName != "item")
          {
            // 0.25 inch is 18 points, so the list gets an 18-point left indent with an 18-point
            // hanging first line.
            const float Indent = 0.25f;
            const float Hang = -Indent;
            newListRange.ParagraphFormat.LeftIndent = docProcessing_.doc.Application.InchesToPoints(Indent);
            newListRange.ParagraphFormat.FirstLineIndent = docProcessing_.doc.Application.InchesToPoints(Hang);

            // maintaing List data structure
            listItem_.Clear();
          }
          else
          {
            addRangeForFutureIndentUsage(newListRange, xmlText, "list");
          }
        }

        // After List ending, instead of adding a new paragraph, total
        // of current and total paragraph number has to be checked. In case they're not same, new-line character 
        // has to be inserted in order to have blank lines between list item. 
        if (currentParaNum >= addTextArgs_.totalParaNum)
        {
          // After the last paragraph, the base paragraph format is set on the empty point at the
          // list end, so following text does not inherit list formatting.
          object tmpStr = newListRange.End;
          Microsoft.Office.Interop.Word.Range tmpRng = docProcessing_.doc.Range(ref tmpStr, ref tmpStr);
          tmpRng.ParagraphFormat = addTextArgs_.paraFormat;
        }
        else  // if the <list> does not have a parent item
        {
          // Only lists directly under text get ParaSpacing breaks after them.
          if (null != xmlText.ParentNode && xmlText.ParentNode.LocalName.Equals("text", StringComparison.InvariantCultureIgnoreCase))
          {
            bool paragraphMark = addTextArgs_.fieldConfig.getConfigItemInBool(FConfig.ParagraphMark);
            int repeatCnt = addTextArgs_.fieldConfig.getConfigItemInInt(FConfig.ParaSpacing);

            for (int i = 0; i < repeatCnt; i++)
            {
              if (true == paragraphMark)
              {
                insertNewLine(bookmarkRange);
              }
              else
              {
                insertSoftReturn(bookmarkRange);
              }
            }
          }          
        }
      }
      catch
      {
        // If any of Outline Numbered, Bullet List and Number List failed to apply, default
        // list style will be applied. No additional configuration is required.
        log_.info("Error setting style '" + enumerationType + "', using default one");

        // Any failure above, including an unknown style name, falls back to Word's default
        // bullets.
        float origIndent = newListRange.ParagraphFormat.LeftIndent;

        // Simply apply Bullet List - check FieldConfig.cs for list style detail
        newListRange.ListFormat.ApplyBulletDefault(ref missing_);

        // Occasionally, list object ignores Paragraph Format and create a new one. This extra bullet point
        // needs to be removed manually. (Word Bug)
        if (origIndent == 0)
        {
          newListRange.ListFormat.ListOutdent();
        }
      }

      // Reset Font setting inherited from Applying List object. It doesn't reset font itself
      Microsoft.Office.Interop.Word.Range prevParaRange = newListRange.Duplicate;

      // The original SpaceAfter is restored on the last characters of the list. This is normally 2
      // characters, or the formatting line length plus 2 when that line appears after the first
      // character (e.g. 12 for a 10-character line). The start never moves before the list start.
      int lastOffset = 2;
      if (null != newListRange.Text && newListRange.Text.ToLower().IndexOf(docProcessing_.normalFormattingLine.ToLower()) > 0)
      {
        lastOffset = docProcessing_.normalFormattingLine.Length + 2;
      }

      if(prevParaRange.Start < prevParaRange.End - lastOffset)
      {
        prevParaRange.Start = prevParaRange.End - lastOffset;            
      }
      
      prevParaRange.ParagraphFormat.SpaceAfter = addTextArgs_.paraFormat.SpaceAfter;

      return true;
    }

    /// <summary>
    /// Records the range an item added, and the range of its last table, in listItem_, which is
    /// kept sorted by start position.
    /// </summary>
    private static void addTextForElementNodeItem(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      // This is for item which contains a table in it.
      //The order of the List needs to be checked while adding new table to the document
      // Add text to the bookmarkRange and store its range
      object origInitialRange = bookmarkRange.End;
      int origItemspacing = addTextArgs_.tableCountInTheRange;
      Microsoft.Office.Interop.Word.Range itemTable = null;

      // Assemble node objects contained within this node
      XmlNodeList nodeList = xmlText.ChildNodes;

      for (int i = 0; i < nodeList.Count; i++)
      {
        if (null != nodeList[i] && null != nodeList[i].LocalName)
        {
          if (nodeList[i].LocalName.Equals("table", StringComparison.InvariantCultureIgnoreCase))
          {
            addTextArgs_.tableCountInTheRange = addTextArgs_.tableCountInTheRange + 1;
            // origItemspacing holds the table count reached after the item's last table.
            origItemspacing = addTextArgs_.tableCountInTheRange;
            object tmpInitialRange = bookmarkRange.End;
            addTextNodeDispatch(nodeList[i], ref bookmarkRange, ref currentParaNum);
            object tmpEndingRange = bookmarkRange.End;
            itemTable = docProcessing_.doc.Range(ref tmpInitialRange, ref tmpEndingRange);
          }
          else
          {
            addTextNodeDispatch(nodeList[i], ref bookmarkRange, ref currentParaNum);
          }
        }
      }

      object origFinalRange = bookmarkRange.End;
      Microsoft.Office.Interop.Word.Range itemRange = docProcessing_.doc.Range(ref origInitialRange, ref origFinalRange);

      ItemRangeAndTable item = new ItemRangeAndTable(itemRange, origItemspacing, itemTable);

      // If listItem data structure is empty, then add the first content
      if (0 == listItem_.Count)
      {
        listItem_.Add(item);
      }
        // If the List Item data structure already exist, insert the content in the appropriate place
        // with the order of the document
      else
      {
        int newItemstartInd = itemRange.Start;
        int prevItemSize = listItem_.Count;
        // Example: items starting at 10 and 50 plus a new item at 30 give the order 10, 30, 50. An
        // item before the first goes to the front; if no slot is found, it is appended.
        for (int i = 0; i < prevItemSize; i++)
        {
          Microsoft.Office.Interop.Word.Range prevItemRange = listItem_[i].range;
          if (null != prevItemRange)
          {
            int prevItemstartInd = prevItemRange.Start;
            if (i + 1 >= prevItemSize)
            {
              // If the last item's index is smaller than previous item, add it at the end of the list,
              // otherwise the update should be done on the second last item
              if (newItemstartInd >= prevItemstartInd)
              {
                listItem_.Add(item);
                break;
              }
              else
              {
                listItem_.Insert(0, item);
                break;
              }
            }
            else
            {
              //listItem_ data structure has second item
              Microsoft.Office.Interop.Word.Range prevItem2Range = listItem_[i + 1].range; 

              if (null != prevItem2Range)
              {
                int prevItem2startInd = prevItem2Range.Start;
                if (newItemstartInd <= prevItemstartInd)
                { // if the updating element is smaller than the first item, insert it to the top of the list
                  listItem_.Insert(0, item);
                  break;
                }
                else if (newItemstartInd >= prevItemstartInd && newItemstartInd <= prevItem2startInd)
                { // if the updating element is in the middle of the two items in the list, insert the item to the list
                  listItem_.Insert(i + 1, item);
                  break;
                }
              }
            }
          }
        }
        if (prevItemSize == listItem_.Count)
        {
          listItem_.Add(item);
        }
      }
    }

    /// <summary>
    /// Tables directly under text raise tableCountInTheRange once for each child node. Tables
    /// inside items are counted by addTextForElementNodeItem.
    /// </summary>
    private static void addTextForElementNodeTable(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      // Assemble node objects contained within this node
      XmlNodeList nodeList = xmlText.ChildNodes;

      for(int i = 0; i < nodeList.Count; i++)
      {
        if (null != nodeList[i] && null != nodeList[i].LocalName)
        {
          // If table is under the list, the InsertAfter must have the cursor point 
          // at the currect position (x=0. y=list's y) or the List numbering will
          // consider this table as a 'top level' and have listnumber value reset.
            // 'initialTableCount' indicates whether thsi table comes out as 'top level'.
            // If so 'initialTableCount' will be set to 0.
          if (xmlText.ParentNode.LocalName.Equals("text", StringComparison.InvariantCultureIgnoreCase))
          {
            // If the table is not under the list, we don't need to set the cursor at 
            // the initial point and increment the counter
            addTextArgs_.tableCountInTheRange =  addTextArgs_.tableCountInTheRange + 1;
          }
          addTextNodeDispatch(nodeList[i], ref bookmarkRange, ref currentParaNum);
        }
      }
    }

    private static void addTextForElementNodeTBody(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      XmlNamespaceManager xmlns = currentCda_.getXmlnsManager();

      int rowcount = xmlText.SelectNodes("./cda:tr", xmlns).Count;
      int totalCellCount = xmlText.SelectNodes("./cda:tr/cda:td", xmlns).Count + xmlText.SelectNodes("./cda:tr/cda:th", xmlns).Count;
      int columnCount = 0;
      
      if(rowcount > 0 && totalCellCount >0)
      {
            // Columns are total cells divided by rows, rounded down, so 3 rows with 7 cells give 2
            // columns. A tbody with no rows or cells adds nothing.
            columnCount = totalCellCount / rowcount;
      }
      else
      {
          return;
      }

      int rowCntForCur = 1;

      Microsoft.Office.Interop.Word.Range tmpBookmarkRange = bookmarkRange.Duplicate;
      // The table is inserted at the start of the formatting line appended here. From then on, the
      // Word selection serves as the cursor for filling cells.
      bookmarkRange.InsertAfter(docProcessing_.tableFormattingLine); // cleans the broken formatted text earlier
      tmpBookmarkRange.Start = bookmarkRange.End - docProcessing_.tableFormattingLine.Length;
      tmpBookmarkRange.End = tmpBookmarkRange.Start;
      tmpBookmarkRange.Select();

      float origTableRange = tmpBookmarkRange.ParagraphFormat.LeftIndent;
      object docDefaultBehavior = WdDefaultTableBehavior.wdWord9TableBehavior;
      object autoFitBehavior = WdAutoFitBehavior.wdAutoFitContent;
      tmpBookmarkRange.Tables.Add(tmpBookmarkRange, rowcount, columnCount, ref docDefaultBehavior, ref autoFitBehavior);
      
      // Resizing Space between table contents and table border
      docProcessing_.doc.ActiveWindow.Selection.Tables[1].Rows.SetLeftIndent(origTableRange + 8, WdRulerStyle.wdAdjustNone);
      // r1 is the first cell. Each row is filled by addTextForElementNodeTr, which starts from the
      // selection.
      Microsoft.Office.Interop.Word.Range r1 = docProcessing_.doc.ActiveWindow.Selection.Range;
      object moveCellUnit = WdUnits.wdCell;
      object moveCellCnt = 1;

      // Assemble node objects contained within this node
      XmlNodeList nodeList = xmlText.ChildNodes;

      for (int i = 0; i < nodeList.Count; i++)
      {
        if (null != nodeList[i].LocalName && nodeList[i].LocalName.Equals("tr", StringComparison.InvariantCultureIgnoreCase))
        {
          addTextNodeDispatch(nodeList[i], ref r1, ref currentParaNum);

          // If current row isn't the last row, move to the next cell
          if (rowCntForCur < rowcount)
          {
            // Moving right one cell from a row's last cell reaches the first cell of the next row.
            // No move follows the last row.
            docProcessing_.doc.ActiveWindow.Selection.MoveRight(ref moveCellUnit, ref moveCellCnt, ref missing_);
            r1 = docProcessing_.doc.ActiveWindow.Selection.Range;
            rowCntForCur++;
          }
        }
      }
    }

    /// <summary>
    /// Fills the cells of one row from left to right, starting at the current selection; the range
    /// passed in is not used.
    /// </summary>
    private static void addTextForElementNodeTr(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      bool staysIn1stLvlChild = false;
      bool nextNodeIsTr = false;
      if (null != xmlText.ParentNode && null != xmlText.ParentNode.ParentNode   // <table> and <td> or <th>
        && xmlText.ParentNode.ParentNode.LocalName == "table")
      {
        XmlNode tmpTableNode = xmlText.ParentNode.ParentNode;

        if (null != tmpTableNode.ParentNode && null != tmpTableNode.ParentNode.ParentNode && null != tmpTableNode.ParentNode.ParentNode.ParentNode // <list> <item> <table>
          && null != tmpTableNode.ParentNode.ParentNode.ParentNode.ParentNode   // <td>
          && tmpTableNode.ParentNode.ParentNode.ParentNode.ParentNode.LocalName == "tr")
        {
          // This table sits in a list item inside a cell of an outer row: tr > td > list > item >
          // table > tbody > tr.
          staysIn1stLvlChild = true;
        }
      }

      // The sibling after next is checked too, so a whitespace node between rows is passed over.
      if ((null != xmlText.NextSibling && "tr" == xmlText.NextSibling.LocalName) || 
        (null != xmlText.NextSibling && null != xmlText.NextSibling.NextSibling && "tr" == xmlText.NextSibling.NextSibling.LocalName))
      {
        nextNodeIsTr = true;
      }  

      // Assemble node objects contained within this node
      XmlNodeList nodeList = xmlText.ChildNodes;
      int thTdTagCnt = 0;
      for (int i = 0; i < nodeList.Count; i++)
      {
        if (null != nodeList[i].LocalName)
        {
          if (nodeList[i].LocalName.Equals("th", StringComparison.InvariantCultureIgnoreCase) || 
            nodeList[i].LocalName.Equals("td", StringComparison.InvariantCultureIgnoreCase))
          {
            thTdTagCnt++;
          }
        }
      }

      int colCntForCur = 1;
      Microsoft.Office.Interop.Word.Range r1 = docProcessing_.doc.ActiveWindow.Selection.Range;
      object moveCellUnit = WdUnits.wdCell;
      object moveCellCnt = 1;

      for (int i = 0; i < nodeList.Count; i++)
      {
        if (null != nodeList[i].LocalName)
        {
          if (nodeList[i].LocalName.ToLower() == "th" || nodeList[i].LocalName.ToLower() == "td")
          {
            addTextNodeDispatch(nodeList[i], ref r1, ref currentParaNum);

            // If current column isn't the last column, call MoveRight
            // otherwise, don't call until next row is incremented
            if (colCntForCur < thTdTagCnt)
            {
              if (docProcessing_.doc.ActiveWindow.Selection.Tables.Count >= 1)
              {
                docProcessing_.doc.ActiveWindow.Selection.MoveRight(ref moveCellUnit, ref moveCellCnt, ref missing_);
                r1 = docProcessing_.doc.ActiveWindow.Selection.Range;
                colCntForCur++;
              }
            }
            else if (colCntForCur == thTdTagCnt)
            { // if this is the last 'th' or 'td'
              // After the last cell of the last row of such a nested table, the selection moves
              // down one line to leave it before the outer cell continues.
              if (staysIn1stLvlChild && false == nextNodeIsTr)
              {
                object moveLineUnit = WdUnits.wdLine;
                docProcessing_.doc.Application.Selection.MoveDown(ref moveLineUnit, ref moveCellCnt, ref missing_);
              }
            }
          }
        }
      }
    }

    private static void addTextForElementNodeTh(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange)
    {
      addTextForElementNodeTd(xmlText, ref bookmarkRange);
    }

    /// <summary>
    /// The paragraph count is per cell and includes paragraphs at any depth. It replaces the
    /// body-wide total, which later body content then sees.
    /// </summary>
    private static void addTextForElementNodeTd(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange)
    {
      XmlNamespaceManager xmlns = currentCda_.getXmlnsManager();
      int paraNumber = xmlText.SelectNodes(".//cda:paragraph", xmlns).Count; // for some reason .//text/paragraph throws error
      int curParaNumber = 0;
      addTextArgs_.totalParaNum = paraNumber;
      addTextProcessChildNodes(xmlText, ref bookmarkRange, ref curParaNumber, "#whitespace");
    }

    private static void addTextForElementNodeBr(ref Microsoft.Office.Interop.Word.Range bookmarkRange)
    {
      // When <br/> tag appears, new line needs to be inserted, which will copy all
      // preceding font format to the new line.
      insertNewLine(bookmarkRange);
    }

    private static void addTextForElementNodeSub(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      // The counter makes inserted text use modifiedFont, and the subscript setting is restored
      // afterwards.
      int oldSubscript = addTextArgs_.font.Subscript;
      addTextArgs_.notifyFontChange++;

      addTextProcessChildNodes(xmlText, ref bookmarkRange, ref currentParaNum);

      addTextArgs_.notifyFontChange--;
      addTextArgs_.font.Subscript = oldSubscript;

    }

    private static void addTextForElementNodeSup(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange, ref int currentParaNum)
    {
      int oldSuperscript = addTextArgs_.font.Superscript;
      addTextArgs_.notifyFontChange++;

      addTextProcessChildNodes(xmlText, ref bookmarkRange, ref currentParaNum);

      addTextArgs_.notifyFontChange--;
      addTextArgs_.font.Superscript = oldSuperscript;
    }

    private static void addTextForPureTextNode(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange)
    {
      String txt = xmlText.Value;

      Microsoft.Office.Interop.Word.Range origBookmarkRange = bookmarkRange.Duplicate;
      origBookmarkRange.Start = origBookmarkRange.End;

      // Add text to Document
      insertTextToDoc(ref bookmarkRange, txt);

      origBookmarkRange.End = bookmarkRange.End;

      // set first paragraph format to text that continues from the header
      if(null != sectionBodyBodyContent_ && sectionBodyBodyContent_.Length > 0)
      {
        // The saved paragraph format is applied only once the body holds non-blank text.
        // insertTextToDoc has already added this node's trimmed text.
        origBookmarkRange.ParagraphFormat = addTextArgs_.paraFormat;
      }

      // Due to inheritance of previous hidden font, the set value should be set back to non-hidden
      // Normally Hidden font is for XML Tags. (e.g. <renderMultiMedia...>)
      origBookmarkRange.Font.Hidden = 0;
    }

    /// <summary>
    /// Writes each child section as a soft return, its title, ": " and its body.
    /// </summary>
    private static void addTextForOrphanSubSection(XmlNode xmlText, ref Microsoft.Office.Interop.Word.Range bookmarkRange)
    {
      XmlNamespaceManager xmlns = currentCda_.getXmlnsManager();
      XmlNodeList orphanSubSection = xmlText.SelectNodes("../cda:component/cda:section", xmlns);

      if (null != orphanSubSection && orphanSubSection.Count > 0)
      {
        int curParaNumber = 0;
        for (int i = 0; i < orphanSubSection.Count; i++)
        {
          XmlNode orphanSubSectionNode = orphanSubSection[i];

          // The scope end is kept at the same distance past the insertion point. An end 50
          // characters past the point is 50 past it again after the text is added.
          int rangeEnd = addTextArgs_.scopeRange.End - bookmarkRange.End;

          insertSoftReturn(bookmarkRange);

          bookmarkRange.Start = bookmarkRange.End;
          XmlNode oSubSectionTitleNode = orphanSubSectionNode.SelectSingleNode("./cda:title", xmlns);
          String oSubSectionTitleNodeTxt = (null == oSubSectionTitleNode ? null : oSubSectionTitleNode.InnerText);

          setText(bookmarkRange, addTextArgs_.fieldConfig, oSubSectionTitleNodeTxt, null);
          if (null != oSubSectionTitleNodeTxt && oSubSectionTitleNodeTxt.Length > 0)
          {
            // The colon is added only when the title is not empty.
            bookmarkRange.InsertAfter(": ");
          }

          bookmarkRange.Start = bookmarkRange.End;

          XmlNode oSubSectionBodyNode = orphanSubSectionNode.SelectSingleNode("./cda:text", xmlns);

          addTextArgs_.totalParaNum = 0;
          addTextNodeDispatch(oSubSectionBodyNode, ref bookmarkRange, ref curParaNumber);

          bookmarkRange.Start = bookmarkRange.End;
          addTextArgs_.scopeRange.End = bookmarkRange.End + rangeEnd;
        }
      }
    }

    /// <summary>
    /// Empties the range and, when asked, hides the character before it. Returns true when the
    /// range reaches beyond its first table and that table's last row was deleted; the hiding step
    /// is then skipped.
    /// </summary>
    private static bool clearRange(Microsoft.Office.Interop.Word.Range range, bool deleteRemainingNewline)
    {
      bool rtn = false;

      if (null != range)
      {
        if (range.Tables.Count > 0)
        {
          Microsoft.Office.Interop.Word.Table tempTable = range.Tables[1];
          if (range.Start < tempTable.Range.Start || range.End > tempTable.Range.End)
          {
            // The range being cleared isn't located inside this table, so
            // we need to remove the table as well
            range.Tables[1].Rows.Last.Delete();
            rtn = true;
          }
        }

        // If no further processing is needed (e.g. remove table from
        // range created the empty string), then just set the given range
        // to the empty string
        range.Text = "";
      }

      if (deleteRemainingNewline && false == rtn)
      {
        deleteRemainingNewLine(range);
      }
      return rtn;
    }

    //Reflecting range creation to List data structure. This method does not work if it exceeds 2 levels of depth, but only applies to list itsself, not item's child
    private static void applyCustomizedStyle(Microsoft.Office.Interop.Word.Range range, string style)
    {
      float origIndent = range.ParagraphFormat.LeftIndent;

      iterateListItemAndApplyStyle(null, style, origIndent);

      // maintaing List data structure
      listItem_.Clear();
    }

    private static void ApplyListTemplate(Microsoft.Office.Interop.Word.Range itemRange, ListTemplate listTemplate, int itemIndex)
    {
      object ContinuePreviousList = true;
      object DefaultListBehavior =  Microsoft.Office.Interop.Word.WdDefaultListBehavior.wdWord9ListBehavior;
      object DontConinuePreviousList = false;
      object ListApplyTo = Microsoft.Office.Interop.Word.WdListApplyTo.wdListApplyToWholeList;     
      // Apply List Template

      // itemIndex = 0, the ContinuePreviousList = false, otherwise it shouldn't append the new list on top of the previous list 
      if (0 == itemIndex)
      {
        itemRange.ListFormat.ApplyListTemplate(listTemplate, ref DontConinuePreviousList, ref ListApplyTo, ref DefaultListBehavior);
      }
      else
      {
        itemRange.ListFormat.ApplyListTemplate(listTemplate, ref ContinuePreviousList, ref ListApplyTo, ref DefaultListBehavior);
      }
    }

    private static void addRangeForFutureIndentUsage(Microsoft.Office.Interop.Word.Range candidateRange, XmlNode xmlText, String enumerationType)
    {
      Microsoft.Office.Interop.Word.Range nestedArea = candidateRange.Duplicate;
      int indentLevel = 1; // one more level for each enclosing <item> of an outer list (up to 3)
      // Example: a list whose parent item sits in a list inside another item gets level 2. One
      // more enclosing item two levels further up gives 3.
      if (null != xmlText.ParentNode && null != xmlText.ParentNode.ParentNode && null != xmlText.ParentNode.ParentNode.ParentNode && "item" == xmlText.ParentNode.ParentNode.ParentNode.LocalName)
      {
        indentLevel++;

        if (null != xmlText.ParentNode.ParentNode.ParentNode.ParentNode && null != xmlText.ParentNode.ParentNode.ParentNode.ParentNode.ParentNode && "item" == xmlText.ParentNode.ParentNode.ParentNode.ParentNode.ParentNode.LocalName)
        {
          indentLevel++;
        }
      }
      NestedList aNestedList = new NestedList(nestedArea, enumerationType, indentLevel);
      rangeToBeIndent_.Add(aNestedList);
    }

    private static String setDateText(ref Microsoft.Office.Interop.Word.Range r, FieldConfig config, System.DateTime dt, int dateLength)
    {
        if (dt != new System.DateTime(0))
        {
            r.Text = formatDate(dt, config.getConfigItemInString(FConfig.Format), dateLength);
        }
        else
        {
            r.Text = config.getDefaultValue();
        }

        return r.Text;
    }

    private static List<String> setSectionBodyBoldTextFormat(bool isBodyBolded)
    {
      List<String> rtnValue = new List<string>();

      if (isBodyBolded)
      {
        rtnValue.Add(StyleCode.bold.ToString());
      }

      return rtnValue;
    }
    
    // For cursor is at the end point of the command '.InsertAfter("\n")'. 
    // It is needed that cursor to refer to where new line chr is inserted.
    // However, it still refers to the old position which is
    // before new line chr is inserted. Therefore, 'startValue' will
    // sync with new 'startValue'.
    //
    //
    private static void insertNewLine(Microsoft.Office.Interop.Word.Range r)
    {
      // Hidden is cleared both at the insertion point and on the new character, so a new line
      // after hidden marker text stays visible.
      Microsoft.Office.Interop.Word.Range tmpRangeCurrentPos = r.Duplicate;
      tmpRangeCurrentPos.Start = tmpRangeCurrentPos.End;

      // Reset to be displayed if the last two chars were hidden
      // and those two chars are new-line
      tmpRangeCurrentPos.Font.Hidden = 0;

      // Add new line
      r.InsertAfter("\n");
      tmpRangeCurrentPos.End = r.End;

      // Reset to be displayed if the last two chars were hidden, and those two chars are new-line
      tmpRangeCurrentPos.Font.Hidden = 0;
    }

    /// <summary>
    /// Returns a one-character string for 0 to 255 and null otherwise. ASCIIEncoding turns values
    /// above 127 into '?'. Code 11 is the vertical tab, which Word shows as a manual line break.
    /// </summary>
    private static string Chr(int asciiCode)
    {
      if (asciiCode >= 0 && asciiCode <= 255)
      {
        System.Text.ASCIIEncoding objAscii = new System.Text.ASCIIEncoding();
        Byte[] byteArr = new Byte[] { (Byte)asciiCode };
        Char[] charArr = new Char[1];

        objAscii.GetChars(byteArr,0,1,charArr,0);
        String tempString = new String(charArr);
        return tempString;
      }
      else
      {
        return null;
      }
    }

    private static void insertSoftReturn(Microsoft.Office.Interop.Word.Range r)
    {
      Microsoft.Office.Interop.Word.Range tmpRangeCurrentPos = r.Duplicate;
      tmpRangeCurrentPos.Start = tmpRangeCurrentPos.End;

      r.InsertAfter(softReturn_);
      tmpRangeCurrentPos.End = r.End;
      
      // Reset to be displayed if the last two chars were hidden
      // and those two chars are new-line
      tmpRangeCurrentPos.Font.Hidden = 0;
    }

    /// <summary>
    /// Gives every bookmark in the range the given suffix by deleting it and adding a new one over
    /// the same range. Its FieldConfig and level are copied under the new name. Returns the
    /// bookmark whose new name equals newScopeBookmarkname, ignoring case, or null.
    /// </summary>
    private static Microsoft.Office.Interop.Word.Bookmark renameBookmarksName(Microsoft.Office.Interop.Word.Range scopeRange, String newScopeBookmarkname, String appendix) 
    {
      Microsoft.Office.Interop.Word.Bookmark renamedBK = null;
      if (null == scopeRange)
      {
        return null;
      }

      //Config details of each bookmark
      Hashtable bookmarksConfiguration = docProcessing_.fieldConfigCollection;
      Hashtable bookmarkLevels = docProcessing_.bookmarkLevelInfo;

      Microsoft.Office.Interop.Word.Bookmarks origBookmarks = scopeRange.Bookmarks;
      String beforeModification = null;
      String afterModification = null;

      bool needUpdate = false;

      List<Microsoft.Office.Interop.Word.Bookmark> removedBookmarks = new List<Microsoft.Office.Interop.Word.Bookmark>();

      // scope range is based on subsection, so renaming should be done from the 2nd scopeRange.Bookmarks
      foreach(Microsoft.Office.Interop.Word.Bookmark bookmark in origBookmarks)
      {
        // A bookmark is kept out only when it starts before the range and ends at or after the
        // range end, i.e. it encloses the whole range.
        if (bookmark.Start >= scopeRange.Start || bookmark.End < scopeRange.End) 
        {    // exclude a bookmark that encloses the whole range (e.g. the parent of a cloned bookmark)
            removedBookmarks.Add(bookmark);
        }
      }

      // Renaming works from a separate list because deleting bookmarks changes the collection
      // being enumerated.
      for (int i = 0; i < removedBookmarks.Count; i++)
      {
        Microsoft.Office.Interop.Word.Bookmark oldBookmark = removedBookmarks[i];
        Microsoft.Office.Interop.Word.Range oldBookmarkRange = oldBookmark.Range.Duplicate;
        beforeModification = oldBookmark.Name;

        afterModification = beforeModification + appendix;
        // Hashtable.Add throws when the suffixed name is already registered, so each copy must use
        // a distinct suffix. A name without a FieldConfig is registered with null.
        FieldConfig config = (FieldConfig)bookmarksConfiguration[beforeModification];

        // adding configCollection info at the same time under a new name
        bookmarksConfiguration.Add(afterModification, config);

        // adding bookmarkInfo at the same time under a new name
        if (bookmarkLevels.ContainsKey(beforeModification))
        {
          int level = (int)bookmarkLevels[beforeModification];
          bookmarkLevels.Add(afterModification, level);
        }
        else
        {
          // A bookmark with no level entry causes the whole level table to be rebuilt from the
          // range afterwards.
          needUpdate = true;
        }


        // create a new bookmark by the nw name (new name = original bookmark + '_' + index)
        oldBookmark.Delete();

        object reference = oldBookmarkRange;

        Microsoft.Office.Interop.Word.Bookmark newBookmark = oldBookmarkRange.Bookmarks.Add(afterModification, ref reference);

        if (afterModification.Equals(newScopeBookmarkname, StringComparison.InvariantCultureIgnoreCase))
        {
          renamedBK = newBookmark;
        }
      }

      if (true == needUpdate)
      {
        docProcessing_.updateBookmarkLevelInfo(scopeRange.Bookmarks);
      }

      return renamedBK;

    }



    //The function put a certain bookmarkRange within the bounds of a range of instance.

    private static Microsoft.Office.Interop.Word.Range appendStampedScopeRange(Microsoft.Office.Interop.Word.Range scopeRange, String seperator)
    {
      // Appends the separator, unhides it and pastes the clipboard after it. Returns only the
      // pasted range, starting after the separator, so the caller can rename bookmarks inside the
      // new copy.
      object collapseEnd = WdCollapseDirection.wdCollapseEnd;
      object start = scopeRange.End;

      scopeRange.InsertAfter(seperator);

      object end = scopeRange.End;
      Microsoft.Office.Interop.Word.Range newRange = docProcessing_.doc.Range(ref start, ref end);
      newRange.Font.Hidden = 0;

      scopeRange.Collapse(ref collapseEnd);
      scopeRange.Paste();

      object newEnd = scopeRange.End;
      Microsoft.Office.Interop.Word.Range newScopeRange = docProcessing_.doc.Range(ref end, ref newEnd);

      return newScopeRange;
    }

    /// <summary>
    /// Capitalises the first letter of each word and lowercases the rest; tabs and new lines become
    /// spaces. Strings of one character or fewer come back unchanged. Example: "hELLO\tworld" gives
    /// "Hello World".
    /// </summary>
    private static String initCaptilize(String text)
    {
      char[] delimiters = {' ', '\t', '\n'};
      if (text != null && text.Length > 1)
      {
        String candidate = null;

        String[] words = text.Split(delimiters);
        for (int i = 0; i < words.Length; i++)
        {
          String word = words[i];

          if (word.Length > 1)
          {
            candidate += word.Substring(0,1).ToUpper() + word.Substring(1, word.Length - 1).ToLower();
          }
          else
          {
            candidate += word;
          }
          if (i + 1 < words.Length)
          {
            candidate += " ";
          }
        }

        return candidate;
      }

      return text;
    }

    private static void insertTextToDoc(ref Microsoft.Office.Interop.Word.Range r, String txt)
    {
        // replacing \r\n with the special character
        txt = txt.Replace("\r\n", softReturn_);
        // Line breaks inside a text node become soft returns so they stay in the current Word
        // paragraph; a CRLF gives one soft return.
        txt = txt.Replace("\n", softReturn_);
        // Trimmed text is accumulated for the empty-body check.
        sectionBodyBodyContent_ += txt.Trim();

        object startOfInsert = r.End;

        // For testing
        Microsoft.Office.Interop.Word.Font fontBeforeSetDesiredFont = r.Font;

        r.InsertAfter(txt);

        object endOfInsert = r.End;
        Microsoft.Office.Interop.Word.Range insertedRange = docProcessing_.doc.Range(ref startOfInsert, ref endOfInsert);

        // Font has been inserted is not empty string
        if (insertedRange.Start != insertedRange.End)
        {
          // modifiedFont is used while any styled content, sub or sup element is open; otherwise
          // the base font is used.
          if (addTextArgs_.notifyFontChange > 0)
          {
            insertedRange.Font = addTextArgs_.modifiedFont.Duplicate;
          }
          else
          {
            insertedRange.Font = addTextArgs_.font.Duplicate;
          }
        }
    }

    private static void useSingleSpaceIfNeeded(Microsoft.Office.Interop.Word.Range r)
    {
      // We expect the singleSpace flag to be reset between iterations
      // or one set in the first section remains for the rest of the doc...
      bool singleSpacePeriod = docProcessing_.globalConfig.SingleSpacePeriod;
      bool singleSpaceColon = docProcessing_.globalConfig.SingleSpaceColon;
      if (null != r)
      {
        if (singleSpacePeriod || singleSpaceColon)
        {
          // Delete all double blank when needed
          object colonDblStr = ":  "; // regardless of the previous and following strings, still needs the blank, because word finding function only searchs character
          object periodDblStr = ".  ";
          object matchCase = false;
          object matchWholeWord = false;
          object matchWildcards = false;
          object matchSoundsLike = false;
          object matchAllWordForms = false;
          object forward = true;
          object wrap = WdFindWrap.wdFindStop;
          object format = true;
          object colonSglStr = ": ";
          object periodSglStr = ". "; // regardless of the previous and following strings, still needs the blank, because word finding function only searchs character
          object replace = WdReplace.wdReplaceAll;
          object matchKashida = missing_;
          object matchDiacritics = missing_;
          object matchAlefHamza = missing_;
          object matchControl = missing_;

          // Hidden text is not shown during the replace and is shown again afterwards.
          docProcessing_.doc.ActiveWindow.Activate();
          docProcessing_.doc.ActiveWindow.View.ShowHiddenText = false;

          if (singleSpacePeriod)
          {
            // Replace-all with wdFindStop works only inside r, turning ".  " into ". ".
            r.Find.Execute(ref periodDblStr, 
              ref matchCase, ref matchWholeWord, ref matchWildcards,
              ref matchSoundsLike, ref matchAllWordForms,
              ref forward, ref wrap,
              ref format, 
              ref periodSglStr, 
              ref replace, 
              ref matchKashida, ref matchDiacritics, ref matchAlefHamza, ref matchControl);
          }

          // For Spanish, matching whole text will be failed so use Text Search Mode.
          // Names containing a colon followed by two white spaces are affected as well.
          if (singleSpaceColon)
          {
            r.Find.Execute(ref colonDblStr,
              ref matchCase, ref matchWholeWord, ref matchWildcards,
              ref matchSoundsLike, ref matchAllWordForms,
              ref forward, ref wrap,
              ref format, 
              ref colonSglStr, 
              ref replace,
              ref matchKashida, ref matchDiacritics, ref matchAlefHamza, ref matchControl);
          }
          
          docProcessing_.doc.ActiveWindow.View.ShowHiddenText = true;
        }
      }
    }

    /// <summary>
    /// Hides the one character before the range rather than deleting it. At the document start, the
    /// range checked is empty.
    /// </summary>
    private static void deleteRemainingNewLine(Microsoft.Office.Interop.Word.Range range)
    {
      object tmpStrStartInd = range.Start - 1;
      if (range.Start - 1 < 0)
      {
        tmpStrStartInd = 0; // because it is the last item in the list, don't move the point far back, because it may moves to the other orphan sections
      }

      object tmpStrEndInd = range.Start;
      Microsoft.Office.Interop.Word.Range tmpStrRange = docProcessing_.doc.Range(ref tmpStrStartInd, ref tmpStrEndInd);

      if (tmpStrRange.Paragraphs.Count >= 1)
      {
        tmpStrRange.Font.Hidden = 1;
      }        
    }

    /// <summary>
    /// Null counts as empty. Only spaces and "\n" are ignored; tabs, "\r" and soft returns count as
    /// content.
    /// </summary>
    private static bool stringHasOnlySpaceAndNewLine(String txt)
    {
      bool rtnValue = false;

      if (null == txt)
      {
        rtnValue = true;
      }
      else
      {
        String tempString = txt.Replace(" ", "");
        tempString = tempString.Replace("\n", "");

        if (0 == tempString.Length)
        {
          rtnValue = true; // empty string if all space or got completed empty
        }
      }

      return rtnValue;
    }

    private static String getDestinationPath(string sourcePath, string outputDirectory, string fileFormat)
    {
      string destinationPath = string.Empty;
      if (string.IsNullOrEmpty(sourcePath))
      {
        return string.Empty;
      }

      if (string.IsNullOrEmpty(outputDirectory))
      {
        outputDirectory = Path.GetDirectoryName(sourcePath);
      }

      // create the output directory
      try
      {
        if (!Directory.Exists(outputDirectory))
        {
          Directory.CreateDirectory(outputDirectory);
        }
      }
      catch (Exception e)
      {
        log_.error("Faild to create Directory " + outputDirectory, e);
        // An empty result means the directory could not be created.
        return string.Empty;
      }

      String fileName = String.Empty;
      // Formats starting with "word" or "doc" get the .doc extension; any other format is used as
      // the extension itself.
      if (null != fileFormat && (fileFormat.StartsWith("word", StringComparison.InvariantCultureIgnoreCase) || fileFormat.StartsWith("doc", StringComparison.InvariantCultureIgnoreCase)))
      {
        fileName = Path.GetFileName(Path.ChangeExtension(sourcePath, "doc"));
      }
      else
      {
        fileName = Path.GetFileName(Path.ChangeExtension(sourcePath, fileFormat));
      }
      destinationPath = Path.Combine(outputDirectory, fileName);

      return destinationPath;
    }

    /// <summary>
    /// Renders a date with a %-token format in two passes. First each token becomes a fixed sample
    /// value (%YYYY to 2001, %dd to 14, %HH to *13, %mm to *30, %tt to PM, and so on). Then each
    /// sample value still found in the format is swapped for a placeholder in formatHasDate, and
    /// its real text is computed. Last, the placeholders are replaced by those texts. Example: d
    /// 2023-07-04, dateLength 8, format "%MM/%dd/%yyyy" becomes "03/14/2001", then
    /// "MM_Month_Three/MM_Day/MM_Year", then "07/04/2023".
    /// </summary>
    private static String formatDate(System.DateTime d, String format, int dateLength)
    {
      log_.debug("Entering Cda2WordConverter.formatDate");

      // To follow java style conversion, we're using '%' for all the cotext that needs
      // format conversion instead of using escape.
      format = format.Replace("%MMMM", "March");
      format = format.Replace("%MMM", "Mar");
      format = format.Replace("%MM", "03");

      format = format.Replace("%DDDD", "Wednesday");
      format = format.Replace("%dddd", "Wednesday");
      format = format.Replace("%DD", "14");
      format = format.Replace("%dd", "14");
      
      format = format.Replace("%YYYY", "2001");
      format = format.Replace("%yyyy", "2001");
      format = format.Replace("%YY", "01");
      format = format.Replace("%yy", "01");
     
      // The star marks the two-letter form so it can be told apart from the one-letter form later.
      // "*13" is looked up before "13", and "*1" before "1".
      format = format.Replace("%HH", "*13"); // HH (13 o'clock)
      format = format.Replace("%H", "13");   // H (1 o' clock PM)
      format = format.Replace("%hh", "*1");
      format = format.Replace("%h", "1");

      format = format.Replace("%mm", "*30"); // "mm" is reserved for month searching, the 1st convert wil done for mm, the 2nd through 5th cases are direclty from java 'DateFormat' class
      format = format.Replace("%m", "30");
      format = format.Replace("%ss", "*55");
      format = format.Replace("%s", "55");

      format = format.Replace("%tt", "PM");
      format = format.Replace("%t", "*P");

      // percent escaped code (%%) is used for adding percent character in the format string
      format = format.Replace("%%", "%");

      // Replace from the longest to the shortest
      string formatHasDate = format;

      // String replacement for the value Year
      string resultDateYear = "";
      string resultDateYearTwo = "";
      const string intYearFour = "2001";
      // Sample values are searched in the remaining format, and each match is cut out so a shorter
      // value cannot hit the same characters again. For example, once "2001" is removed, "01" no
      // longer matches inside it. Any literal text equal to a sample value, such as a digit 1 or
      // 3, is treated as that field.
      if (format.IndexOf(intYearFour) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intYearFour, "MM_Year");
        resultDateYear = d.ToString("yyyy");
        format = format.Replace(intYearFour, "");
      }

      const string intYearTwo = "01";
      if (format.IndexOf(intYearTwo) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intYearTwo, "MM_Year_Two");
        resultDateYearTwo = d.ToString("yy");
        format = format.Replace(intYearTwo, "");
      }

      // String replacemetn for Day
      string resultDateDay = "";
      string resultDateDayTwo = "";
      const string intDayFour = "14";
      if (format.IndexOf(intDayFour) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intDayFour, "MM_Day");
        resultDateDay = d.ToString("dd");
        format = format.Replace(intDayFour, "");
      }

      const string intDayOne = "Wednesday";
      if (format.IndexOf(intDayOne) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intDayOne, "MM_Day_Two");
        resultDateDayTwo = d.ToString("dddd");
        format = format.Replace(intDayOne, "");
      }

      // For Month format, we'll try our best to find some text for the case that
      // month is not given in the String
      // Partial match is not allowed. e.g. "19-03" is never considerable for date format
      if(dateLength < 8) // less than MMM-dd
      {
        // dateLength is the length of the source date string. Below 8 characters the day shows as
        // "??", so source "202307" with "%MM/%dd/%yyyy" gives "07/??/2023".
        resultDateDay = "??";
        resultDateDayTwo = "";
      }

      // String replacement for Hour (the base is 24 hour based clock)
      string resultDateHourTwo = "";
      string resultDateHourThree = "";
      string resultDateHourFour = "";
      string resultDateHourOne = "";

      // Example: 14:05, dateLength 14, "%h:%mm %tt" becomes "1:*30 PM", then
      // "MM_Hour_Four:MM_Minute MM_Zone", then "2:05 PM".
      const string intHourFour = "*13";
      if (format.IndexOf(intHourFour) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intHourFour, "MM_Hour");
        resultDateHourTwo = d.ToString("HH:mm");
        // The "HH:mm" text is cut at the colon to keep only the hour: 09:05 gives "09", and "H:mm"
        // gives "9".
        if(resultDateHourTwo.Length > 2)
        {
            resultDateHourTwo = resultDateHourTwo.Substring(0, resultDateHourTwo.IndexOf(":"));
        }
        format = format.Replace(intHourFour, "");
      }

      const string intHourTwo = "13";
      if (format.IndexOf(intHourTwo) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intHourTwo, "MM_Hour_Two");
        resultDateHourThree = d.ToString("H:mm");
        if (resultDateHourThree.Length > 2)
        {
            resultDateHourThree = resultDateHourThree.Substring(0, resultDateHourThree.IndexOf(":"));
        }
        format = format.Replace(intHourTwo, "");
      }

      const string intHourThree = "*1";
      if (format.IndexOf(intHourThree) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intHourThree, "MM_Hour_Three");
        resultDateHourFour = d.ToString("hh:mm");
        if (resultDateHourFour.Length > 2)
        {
          resultDateHourFour = resultDateHourFour.Substring(0, resultDateHourFour.IndexOf(":"));
        }
        format = format.Replace(intHourThree, "");
      }

      const string intHourOne = "1";
      if (format.IndexOf(intHourOne) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intHourOne, "MM_Hour_Four");
        resultDateHourOne = d.ToString("h:mm");
        if (resultDateHourOne.Length > 2)
        {
          resultDateHourOne = resultDateHourOne.Substring(0, resultDateHourOne.IndexOf(":"));
        }
        format = format.Replace(intHourOne, "");
      }

      // The partial search should be avoided. (e.g. "MM12" case (Not "MM:12"))
      if(dateLength < 10) // less than HH-mm-ss
      {
        // Below 10 characters all hour forms are blanked. AM/PM is blanked at the same threshold
        // further down, minutes below 12 and seconds below 14.
        resultDateHourTwo = "";
        resultDateHourThree = "";
        resultDateHourFour = "";
        resultDateHourOne = "";
      }
          
      // String replacement for Minute
      string resultDateMinuteOne = "";
      string resultDateMinuteTwo = "";
      const string intMinuteFour = "*30";
      if (format.IndexOf(intMinuteFour) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intMinuteFour, "MM_Minute");
        resultDateMinuteOne = d.ToString("mm");
        format = format.Replace(intMinuteFour, "");
      }

      const string intMinuteTwo = "30";
      if (format.IndexOf(intMinuteTwo) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intMinuteTwo, "MM_Minute_Two");
        resultDateMinuteTwo = d.ToString("mm");
        // "30" is the unpadded minute form: 05 becomes "5", while "*30" keeps "05".
        if(2 == resultDateMinuteTwo.Length && "0" == resultDateMinuteTwo.Substring(0,1))
        { // if the time issecond digit of mm is 0, must have one digit only. otherwise if it starts with 0 it accept 0 as a first digit of mm
            resultDateMinuteTwo = resultDateMinuteTwo.Substring(1,1);
        }
        format = format.Replace(intMinuteTwo, "");
      }

       if(dateLength < 12) // less than HH-mm-ss and if the time is not MMdd
       {
           resultDateMinuteOne = "";
           resultDateMinuteTwo = "";

           // It prevents to remain the colon after data cleared
           formatHasDate = formatHasDate.Replace(":MM_Minute", "MM_Minute");
           formatHasDate = formatHasDate.Replace(":MM_Minute_Two", "MM_Minute_Two");
       }

      // String replacement for Second
      string resultDateSecOne = "";
      string resultDateSecTwo = "";
      const string intSecondFour = "*55";
      if (format.IndexOf(intSecondFour) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intSecondFour, "MM_Second");
        resultDateSecOne = d.Second.ToString();
        // "*55" pads seconds to two digits, so 7 gives "07"; "55" leaves them unpadded.
        if (1 == resultDateSecOne.Length)
        {
          resultDateSecOne = "0" + resultDateSecOne;
        }
        format = format.Replace(intSecondFour, "");
      }

      const string intSecondTwo = "55";
      if (format.IndexOf(intSecondTwo) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intSecondTwo, "MM_Second_Two");
        resultDateSecTwo = d.Second.ToString();
        if (2 == resultDateSecTwo.Length && "0" == resultDateSecTwo.Substring(0, 1))
        {
          resultDateSecTwo = resultDateSecTwo.Substring(1, 1);
        }

        format = format.Replace(intSecondTwo, "");
      }

      if(dateLength < 14) // less than HH-mm-ss and if the time is not MMdd
      {
          resultDateSecOne = "";
          resultDateSecTwo = "";

          // It prevents to remain the colon after data cleared
          formatHasDate = formatHasDate.Replace(":MM_Second", "MM_Second");
          formatHasDate = formatHasDate.Replace(":MM_Second_Two", "MM_Second_Two");
      }

      // String replacement for Zone
      string resultDateTimeZone = "";
      string resultDateTimeZoneTwo = "";
      const string strTimeZone = "PM";
      if (format.IndexOf(strTimeZone) >= 0)
      {
        formatHasDate = formatHasDate.Replace(strTimeZone, "MM_Zone");
        resultDateTimeZone = d.ToString("tt");
        format = format.Replace(strTimeZone, "");
      }

      const string strTimeZoneTwo = "*P";
      if (format.IndexOf(strTimeZoneTwo) >= 0)
      {
        formatHasDate = formatHasDate.Replace(strTimeZoneTwo, "MM_Zone_Two");
        // "*P" keeps only the first character of the designator, e.g. "P" from "PM". Month names
        // and AM/PM text follow the current culture.
        resultDateTimeZoneTwo = d.ToString("tt").Substring(0, 1);
        format = format.Replace(strTimeZoneTwo, "");
      }

      if (dateLength < 10) // less than HH-mm-ss and if the time is not MMdd
      {
        resultDateTimeZone = "";
        resultDateTimeZoneTwo = "";
      }

      // String replacement for the value Month
      string resultDateMonthFour = "";
      string resultDateMonthThree = "";
      string resultDateMonthTwo = "";
      string resultDateMonthOne = "";
      string resultDateMonthFive = "";
      string resultDateMonthSix = "";
      string resultDateMonthSeven = "";

      const string intMonthFour = "March";
      if (format.IndexOf(intMonthFour) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intMonthFour, "MM_Month");
        resultDateMonthFour = d.ToString("MMMM");
        format = format.Replace(intMonthFour, "");
      }

      const string intMonthThree = "Mar";
      if (format.IndexOf(intMonthThree) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intMonthThree, "MM_Month_Two");
        resultDateMonthThree = d.ToString("MMM");
        format = format.Replace(intMonthThree, "");
      }

      const string intMonthTwo = "03";
      if (format.IndexOf(intMonthTwo) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intMonthTwo, "MM_Month_Three");
        resultDateMonthTwo = d.ToString("MM");
        format = format.Replace(intMonthThree, "");
      }

      const string intMonthOne = "3";
      if (format.IndexOf(intMonthOne) >= 0)
      {
        formatHasDate = formatHasDate.Replace(intMonthOne, "MM_Month_Four");
        resultDateMonthOne = d.ToString("MM");
        if (resultDateMonthOne.StartsWith("0"))
        {
          resultDateMonthOne = resultDateMonthOne.Replace("0", "");
        }
        format = format.Replace(intMonthOne, "");
      }

      const string MonthPlusSlash = "M/";
      if (format.IndexOf(MonthPlusSlash) >= 0)
      {
        formatHasDate = formatHasDate.Replace(MonthPlusSlash, "MM_Month_Five");
        // "M/" and "M-" give the first letter of the abbreviated month plus the separator, e.g.
        // "J/" for June.
        resultDateMonthFive = d.ToString("MMM").Substring(0, 1)+"/";
        format = format.Replace(MonthPlusSlash, "");
      }

      const string MonthPlusDash = "M-";
      if (format.IndexOf(MonthPlusDash) >= 0)
      {
        formatHasDate = formatHasDate.Replace(MonthPlusDash, "MM_Month_Six");
        resultDateMonthSix = d.ToString("MMM").Substring(0, 1)+"-";
        format = format.Replace(MonthPlusDash, "");
      }

      const string MonthOneOnly = "M";
      // A lone "M" is used only when nothing else is left in the remaining format.
      if (format == MonthOneOnly)
      {
        formatHasDate = formatHasDate.Replace(MonthOneOnly, "MM_Month_Seven");
        resultDateMonthSeven = d.ToString("MMM").Substring(0, 1);
        format = format.Replace(MonthOneOnly, "");
      }

      // For Month format, we'll try our best to find some text for the case that
      // month is not given in the String
      // Partial match is not allowed. e.g. "19-03" is never considerable for date format
      if (dateLength < 6) // less than MMdd
      {
        // Below 6 characters every month form is blanked.
        resultDateMonthFour = "";
        resultDateMonthThree = "";
        resultDateMonthTwo = "";
        resultDateMonthOne = "";
        resultDateMonthFive = "";
        resultDateMonthSix = "";
        resultDateMonthSeven = "";
      }

      // Write back date
      formatHasDate = formatHasDate.Replace("MM_Year_Two", resultDateYearTwo);
      formatHasDate = formatHasDate.Replace("MM_Year", resultDateYear);
      formatHasDate = formatHasDate.Replace("MM_Month_Two", resultDateMonthThree);
      formatHasDate = formatHasDate.Replace("MM_Month_Three", resultDateMonthTwo);
      formatHasDate = formatHasDate.Replace("MM_Month_Four", resultDateMonthOne);
      formatHasDate = formatHasDate.Replace("MM_Month_Five", resultDateMonthFive);
      formatHasDate = formatHasDate.Replace("MM_Month_Six", resultDateMonthSix);
      formatHasDate = formatHasDate.Replace("MM_Month_Seven", resultDateMonthSeven);
      formatHasDate = formatHasDate.Replace("MM_Month", resultDateMonthFour);
      formatHasDate = formatHasDate.Replace("MM_Day_Two", resultDateDayTwo);
      formatHasDate = formatHasDate.Replace("MM_Day", resultDateDay);
      formatHasDate = formatHasDate.Replace("MM_Hour_Two", resultDateHourThree);
      formatHasDate = formatHasDate.Replace("MM_Hour_Three", resultDateHourFour);
      formatHasDate = formatHasDate.Replace("MM_Hour_Four", resultDateHourOne);
      formatHasDate = formatHasDate.Replace("MM_Hour", resultDateHourTwo);
      formatHasDate = formatHasDate.Replace("MM_Minute_Two", resultDateMinuteTwo);
      formatHasDate = formatHasDate.Replace("MM_Minute", resultDateMinuteOne);
      formatHasDate = formatHasDate.Replace("MM_Second_Two", resultDateSecTwo);
      formatHasDate = formatHasDate.Replace("MM_Second", resultDateSecOne);
      formatHasDate = formatHasDate.Replace("MM_Zone_Two", resultDateTimeZoneTwo);
      formatHasDate = formatHasDate.Replace("MM_Zone", resultDateTimeZone);

      log_.debug("Leaving Cda2WordConverter.formatDate");
      return formatHasDate;
    }

    // check the existance of the file and return false for the null, empty or imaginary paths
    public static bool checkFileExistance(string path, bool abortIfNotFound)
    {
      // File.Exists is false for null, empty or invalid paths.
      if( File.Exists(path))
      {
          return true;
      }

      log_.info("File not found: " + path);
      if(abortIfNotFound) 
      {
        // Ends the whole process with exit code 0.
        Environment.Exit(0);
      }
      return false;
    }
    
    public static List<String> readCdaList(string cdaListFilePath)
    {
      List<String> cdaFileList = new List<string>();
      if(!File.Exists(cdaListFilePath))
      {
        log_.info("Cda list file not found: " + cdaListFilePath);
        return cdaFileList;
      }

      // Open the file for reading.
      StreamReader sr = File.OpenText(cdaListFilePath);

      //Read lines of the file .
      string line = sr.ReadLine();
 
      while (line != null)
      {
         // Every line becomes an entry after trimming. Blank lines give empty entries, which the
         // batch methods skip as missing files.
         string filePath = line.Trim();
         cdaFileList.Add(filePath);
         line = sr.ReadLine();
      }

      sr.Close();
      
      return cdaFileList;
    }
  }
}
