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
    [System.Web.Services.WebServiceBindingAttribute(Name="CatalogSoapBinding", Namespace="urn:cds")]
    public partial class WSCatalogImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public WSCatalogImplService(string url) {
            this.Url = url;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getDataPartitionContentBelowReturn")]
        public ContentDescriptor[] getDataPartitionContentBelow(ObjectId partitionId) {
            object[] results = this.Invoke("getDataPartitionContentBelow", new object[] {
                        partitionId});
            return ((ContentDescriptor[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listServicesAtReturn")]
        public ObjectId[] listServicesAt(string name, ObjectId partitionId) {
            object[] results = this.Invoke("listServicesAt", new object[] {
                        name,
                        partitionId});
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listAllServicesBelowReturn")]
        public ObjectId[] listAllServicesBelow(string name, ObjectId partitionId) {
            object[] results = this.Invoke("listAllServicesBelow", new object[] {
                        name,
                        partitionId});
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listServicesBelowReturn")]
        public ObjectId[] listServicesBelow(string name, ObjectId partitionId) {
            object[] results = this.Invoke("listServicesBelow", new object[] {
                        name,
                        partitionId});
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listDataPartitionsAtReturn")]
        public ObjectId[] listDataPartitionsAt(ObjectId partitionId) {
            object[] results = this.Invoke("listDataPartitionsAt", new object[] {
                        partitionId});
            return ((ObjectId[])(results[0]));
        }
    }
}
