/*
 * Exposes a remote SOAP service's operations as typed methods. Each blocking method passes its
 * arguments to the base class's Invoke, which sends them as a wrapped literal document request to
 * Url. Invoke returns the decoded response parts and raises a server fault as a SoapException.
 * Each Begin method starts the same request without blocking. The matching End method must then be
 * given the IAsyncResult it returned, to collect the result or the error.
 */
namespace RebuildWebServiceProxy.RebuildWS {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://ixrano.com/Vera/")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Service is the SOAP client for the rebuild order service; each operation has a blocking
        /// form and a Begin/End pair. The default endpoint is the loopback host, so set Url before
        /// calling anything to reach a remote service. The "RebuildServiceUrl" application setting
        /// names another endpoint.
        /// </summary>
        public Service() {
            // AppSettings yields null only when the key is absent, so the fallback address applies
            // only then. The setting is read once, when the instance is built, so a later
            // configuration change does not reach an existing client unless Url is set again.
            this.Url = System.Configuration.ConfigurationManager.AppSettings["RebuildServiceUrl"] ?? "http://127.0.0.1:3031/aMaps/WS_aMaps/Rebuild.asmx";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixrano.com/Vera/HelloWorld", RequestNamespace="http://ixrano.com/Vera/", ResponseNamespace="http://ixrano.com/Vera/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string HelloWorld() {
            // The empty argument array matches the operation's zero parameters. Invoke returns the
            // response parts with the return value at index 0.
            object[] results = this.Invoke("HelloWorld", new object[0]);
            // The cast assumes the first part is a string, and a null part yields null rather than
            // an exception.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginHelloWorld(System.AsyncCallback callback, object asyncState) {
            // The callback runs when the reply arrives. The result is available only by passing
            // the returned IAsyncResult to EndHelloWorld.
            return this.BeginInvoke("HelloWorld", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndHelloWorld(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the request begun by BeginHelloWorld and rethrows any fault it
            // hit, so errors surface here, not at Begin.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixrano.com/Vera/DownLoadSops", RequestNamespace="http://ixrano.com/Vera/", ResponseNamespace="http://ixrano.com/Vera/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DownLoadSops(string referensNoIn, string userIn) {
            // Invoke matches these values to the method's parameters by position, so their order
            // must stay that of the signature.
            object[] results = this.Invoke("DownLoadSops", new object[] {
                        referensNoIn,
                        userIn});
            // The XmlElement return attribute marks the response element as base64 text, which the
            // serializer decodes into this byte array.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDownLoadSops(string referensNoIn, string userIn, System.AsyncCallback callback, object asyncState) {
            // Takes the same two values in the same order as the blocking DownLoadSops.
            return this.BeginInvoke("DownLoadSops", new object[] {
                        referensNoIn,
                        userIn}, callback, asyncState);
        }
        
        /// <remarks/>
        public byte[] EndDownLoadSops(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // The bytes are decoded from base64 exactly as in the blocking call.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixrano.com/Vera/SetOrderStatus", RequestNamespace="http://ixrano.com/Vera/", ResponseNamespace="http://ixrano.com/Vera/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetOrderStatus(string referensNoIn, string statusIn, string userIn) {
            // No response part is read, so success means only that Invoke returned without
            // throwing.
            this.Invoke("SetOrderStatus", new object[] {
                        referensNoIn,
                        statusIn,
                        userIn});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetOrderStatus(string referensNoIn, string statusIn, string userIn, System.AsyncCallback callback, object asyncState) {
            // The three values keep the signature's order: reference, status, then user.
            return this.BeginInvoke("SetOrderStatus", new object[] {
                        referensNoIn,
                        statusIn,
                        userIn}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetOrderStatus(System.IAsyncResult asyncResult) {
            // Called only to finish the request and rethrow any fault, since there is no result to
            // return.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixrano.com/Vera/CommitRebuild", RequestNamespace="http://ixrano.com/Vera/", ResponseNamespace="http://ixrano.com/Vera/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CommitRebuild(string referensNoIn, string userIn) {
            // As with SetOrderStatus, completing without an exception is the only sign of success.
            this.Invoke("CommitRebuild", new object[] {
                        referensNoIn,
                        userIn});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCommitRebuild(string referensNoIn, string userIn, System.AsyncCallback callback, object asyncState) {
            // Mirrors the blocking CommitRebuild arguments; the callback and state pass through
            // unchanged.
            return this.BeginInvoke("CommitRebuild", new object[] {
                        referensNoIn,
                        userIn}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndCommitRebuild(System.IAsyncResult asyncResult) {
            // Must be called to observe a failed commit, because Begin itself reports none.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixrano.com/Vera/UpLoadSops", RequestNamespace="http://ixrano.com/Vera/", ResponseNamespace="http://ixrano.com/Vera/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpLoadSops([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] filebufferIn, string fileNameIn, string userIn) {
            // The XmlElement attribute on filebufferIn makes the serializer send the bytes as
            // base64 text, which is about a third larger than the raw file.
            this.Invoke("UpLoadSops", new object[] {
                        filebufferIn,
                        fileNameIn,
                        userIn});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpLoadSops(byte[] filebufferIn, string fileNameIn, string userIn, System.AsyncCallback callback, object asyncState) {
            // The buffer is serialized as base64 when the request is sent, just as in the blocking
            // upload.
            return this.BeginInvoke("UpLoadSops", new object[] {
                        filebufferIn,
                        fileNameIn,
                        userIn}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndUpLoadSops(System.IAsyncResult asyncResult) {
            // Finishes the upload and rethrows any fault, returning nothing on success.
            this.EndInvoke(asyncResult);
        }
    }
}
