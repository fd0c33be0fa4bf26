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
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthorSetSoapBinding", Namespace="urn:cds")]
    public partial class WSAuthorSetImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public WSAuthorSetImplService(string url) {
            this.Url = url;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("saveAuthorProfileReturn")]
        public ObjectId saveAuthorProfile(ObjectId parentId, AuthorProfile profile) {
            object[] results = this.Invoke("saveAuthorProfile", new object[] {
                        parentId,
                        profile});
            return ((ObjectId)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getAuthorProfileForExternalIdReturn")]
        public AuthorProfile getAuthorProfileForExternalId(ObjectId parentId, string externalId) {
            object[] results = this.Invoke("getAuthorProfileForExternalId", new object[] {
                        parentId,
                        externalId});
            return ((AuthorProfile)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("updateExternalIdReturn")]
        public ObjectId updateExternalId(ObjectId parentId, string currentId, string newId) {
            object[] results = this.Invoke("updateExternalId", new object[] {
                        parentId,
                        currentId,
                        newId});
            return ((ObjectId)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getAuthorProfileReturn")]
        public AuthorProfile getAuthorProfile(ObjectId authorId) {
            object[] results = this.Invoke("getAuthorProfile", new object[] {
                        authorId});
            return ((AuthorProfile)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteAuthorProfile(ObjectId authorId) {
            this.Invoke("deleteAuthorProfile", new object[] {
                        authorId});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listAuthorContentReturn")]
        public AuthorDescriptor[] listAuthorContent(ObjectId parentId) {
            object[] results = this.Invoke("listAuthorContent", new object[] {
                        parentId});
            return ((AuthorDescriptor[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listContentReturn")]
        public ContentDescriptor[] listContent(ObjectId parentId) {
            object[] results = this.Invoke("listContent", new object[] {
                        parentId});
            return ((ContentDescriptor[])(results[0]));
        }
    }
}
