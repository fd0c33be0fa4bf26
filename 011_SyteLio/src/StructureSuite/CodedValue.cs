namespace StructureSuite.ClinicalStatement {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// A coded value as the vocabulary service returns it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cds")]
    public class CodedValue {
        
        /// <remarks/>
        public string code;
        
        /// <remarks/>
        public string codeSystem;
        
        /// <remarks/>
        public string displayName;
    }
}
