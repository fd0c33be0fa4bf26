/*
 * Declares the dispatch-only COM interface that ComCda2WordConverter implements. It gives
 * late-bound clients template selection, plugin management, single and batch conversion, Word
 * access, logging control and Cda creation. Each member has its own DispId, numbered 1 to 19.
 */
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;

using Word = Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
    /// <summary>
    /// InterfaceIsIDispatch exposes the members only through IDispatch, so clients call them by
    /// name or DispId rather than through a vtable.
    /// </summary>
    [Guid("D6092EA6-4AD0-446a-833B-4B4B4E5EBF4A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IComCda2WordConverter
    {
        [DispId(1)]
        bool chooseTemplate(string templateFileName);
        
        [DispId(2)]
        bool addAdditionalPlugins(string pluginDesc);
        
        [DispId(3)]
        void removeAdditionalPlugins();
        
        [DispId(4)]
        int singleConvert(string cdaFileName, string fileNameOut, string fileFormat);
        
        /// <summary>
        /// Overloads keep separate DispIds (4 and 5, 7 and 8, 13 to 17), which is how dispatch
        /// callers tell them apart.
        /// </summary>
        [DispId(5)]
        int singleConvert(Cda cda, string fileNameOut, string fileFormat);
        
        [DispId(6)]
        int singleConvertFromCds(string cdsFileName, string fileNameOut, string fileFormat);
        
        [DispId(7)]
        int batchConvert(string cdaFileList, string fileFormat);
        
        [DispId(8)]
        int batchConvert(string cdaFileList, string fileFormat, string outputDirectory);
        
        [DispId(9)]
        int batchConvertAndContatenate(string cdaFileList, string fileNameOut, string fileFormat);
        
        /// <summary>
        /// The Word interop ApplicationClass type crosses the COM boundary as it is.
        /// </summary>
        [DispId(10)]
        Word.ApplicationClass getWordInstance();
        
        [DispId(11)]
        void shutDownWord();
        
        [DispId(12)]
        void setLogLevel(LogLevel level);
        
        [DispId(13)]
        Cda createCda(string fileName);
        
        [DispId(14)]
        Cda createCda(Stream inStream);
        
        [DispId(15)]
        Cda createCda(TextReader txtReader);
        
        [DispId(16)]
        Cda createCda(System.Xml.XmlReader xmlReader);
        
        [DispId(17)]
        Cda createCda(System.Xml.XmlDocument xd);
        
        [DispId(18)]
        void createSectionsForPseudoSubSection(Cda cda);
        
        [DispId(19)]
        bool applyStyleSheet(Cda cda, string StyleSheetFileName);
    }
}
