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
    [System.Web.Services.WebServiceBindingAttribute(Name="MediaRepositorySoapBinding", Namespace="urn:cds")]
    public partial class WSMediaRepositoryImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public WSMediaRepositoryImplService(string url) {
            this.Url = url;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("uploadAudioReturn")]
        public ObjectId uploadAudio(ObjectId owner, string externalId, int format, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] audio) {
            object[] results = this.Invoke("uploadAudio", new object[] {
                        owner,
                        externalId,
                        format,
                        audio});
            return ((ObjectId)(results[0]));
        }
    }
}
