namespace BLWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="VocabularySoapBinding", Namespace="urn:cds")]
    public partial class WSVocabularyImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public WSVocabularyImplService(string url) {
            this.Url = url;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getCodedValuesReturn")]
        public StructureSuite.ClinicalStatement.CodedValue[] getCodedValues(ObjectId serviceId, string codeSystem) {
            object[] results = this.Invoke("getCodedValues", new object[] {
                        serviceId,
                        codeSystem});
            return ((StructureSuite.ClinicalStatement.CodedValue[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getCodedValuesLocalReturn")]
        public StructureSuite.ClinicalStatement.CodedValue[] getCodedValuesLocal(ObjectId serviceId, string codeSystem) {
            object[] results = this.Invoke("getCodedValuesLocal", new object[] {
                        serviceId,
                        codeSystem});
            return ((StructureSuite.ClinicalStatement.CodedValue[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getVocabularyEntryReturn")]
        public VocabularyEntry getVocabularyEntry(ObjectId serviceId, SimpleCode code) {
            object[] results = this.Invoke("getVocabularyEntry", new object[] {
                        serviceId,
                        code});
            return ((VocabularyEntry)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void saveVocabularyEntries(ObjectId serviceId, string codeSystem, [System.Xml.Serialization.XmlElementAttribute("entries")] VocabularyEntry[] entries) {
            this.Invoke("saveVocabularyEntries", new object[] {
                        serviceId,
                        codeSystem,
                        entries});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getContentReturn")]
        public VocabularyEntry[] getContent(ObjectId serviceId, string codeSystem) {
            object[] results = this.Invoke("getContent", new object[] {
                        serviceId,
                        codeSystem});
            return ((VocabularyEntry[])(results[0]));
        }
    }
}
