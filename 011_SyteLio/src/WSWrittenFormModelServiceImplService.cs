namespace SyteLio {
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
    [System.Web.Services.WebServiceBindingAttribute(Name="WrittenFormModelServiceSoapBinding", Namespace="urn:cds")]
    public partial class WSWrittenFormModelServiceImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public WSWrittenFormModelServiceImplService(string url) {
            this.Url = url;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("retrieveWrittenFormModelReturn")]
        public string retrieveWrittenFormModel(ObjectId serviceId) {
            object[] results = this.Invoke("retrieveWrittenFormModel", new object[] {
                        serviceId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("retrieveHierarchicalWrittenFormModelReturn")]
        public string retrieveHierarchicalWrittenFormModel(ObjectId serviceId) {
            object[] results = this.Invoke("retrieveHierarchicalWrittenFormModel", new object[] {
                        serviceId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void installWrittenFormModel(ObjectId serviceId, string writtenFormModel) {
            this.Invoke("installWrittenFormModel", new object[] {
                        serviceId,
                        writtenFormModel});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("applyReturn")]
        public string apply(ObjectId serviceId, [System.Xml.Serialization.XmlElementAttribute("sentences")] string[] sentences, string writtenFormRules) {
            object[] results = this.Invoke("apply", new object[] {
                        serviceId,
                        sentences,
                        writtenFormRules});
            return ((string)(results[0]));
        }
    }
}
