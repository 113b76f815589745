/*
 * SOAP 1.1 client proxy for the advisor service's four rating operations, together with the
 * EventArgs types that carry the results of completed asynchronous calls. Each method packs its
 * arguments, in declaration order, into an object array for SoapHttpClientProtocol.Invoke. Invoke
 * serializes them into the wrapped, literal request element in the service namespace and returns
 * the deserialized response parts, of which the first is the result. The rating operations return
 * a nullable int, so a nil result element comes back as null rather than a number. The detail
 * operations return a GameRatingDetail, or null in the same way. The Ex variants differ only by
 * the trimNonExactRatingResults flag sent with the request.
 */
namespace AlbeZo.WelteDor.Engine.WelteDorAdvisorService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.1 client of the WelteDor advisor web service, which rates a game from its title,
    /// publisher, file and folder names. Url is set by the caller (the Services table).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WelteDorAdvisorSoap", Namespace="http://www.advisor-vendor.example/weltedoradvisor/")]
    public partial class WelteDorAdvisorService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.advisor-vendor.example/weltedoradvisor/GetESRBRating", RequestNamespace="http://www.advisor-vendor.example/weltedoradvisor/", ResponseNamespace="http://www.advisor-vendor.example/weltedoradvisor/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> GetESRBRating(string title, string publisher, string fileName, string directoryName, string productName) {
            // Invoke pairs these values with the method's parameters by position. Swapping
            // fileName and directoryName in the array would therefore send each value under the
            // other's element name.
            object[] results = this.Invoke("GetESRBRating", new object[] { title, publisher, fileName, directoryName, productName });
            // The cast unboxes results[0]. A nil element deserializes to null, which becomes an
            // empty Nullable<int>; any other value is the int the service returned.
            return ((System.Nullable<int>)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.advisor-vendor.example/weltedoradvisor/GetESRBRatingEx", RequestNamespace="http://www.advisor-vendor.example/weltedoradvisor/", ResponseNamespace="http://www.advisor-vendor.example/weltedoradvisor/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> GetESRBRatingEx(string title, string publisher, string fileName, string directoryName, string productName, bool trimNonExactRatingResults) {
            // Same as GetESRBRating, with the boolean added as a sixth, trailing argument that is
            // sent as the trimNonExactRatingResults element.
            object[] results = this.Invoke("GetESRBRatingEx", new object[] { title, publisher, fileName, directoryName, productName, trimNonExactRatingResults });
            return ((System.Nullable<int>)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.advisor-vendor.example/weltedoradvisor/GetESRBGameDetail", RequestNamespace="http://www.advisor-vendor.example/weltedoradvisor/", ResponseNamespace="http://www.advisor-vendor.example/weltedoradvisor/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GameRatingDetail GetESRBGameDetail(string title, string publisher, string fileName, string directoryName, string productName) {
            object[] results = this.Invoke("GetESRBGameDetail", new object[] { title, publisher, fileName, directoryName, productName });
            // A nil result element gives null here, so callers must check for null before reading
            // the detail.
            return ((GameRatingDetail)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.advisor-vendor.example/weltedoradvisor/GetESRBGameDetailEx", RequestNamespace="http://www.advisor-vendor.example/weltedoradvisor/", ResponseNamespace="http://www.advisor-vendor.example/weltedoradvisor/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GameRatingDetail GetESRBGameDetailEx(string title, string publisher, string fileName, string directoryName, string productName, bool trimNonExactRatingResults) {
            // Works like GetESRBGameDetail plus the trim flag, and likewise returns null when the
            // response element is nil.
            object[] results = this.Invoke("GetESRBGameDetailEx", new object[] { title, publisher, fileName, directoryName, productName, trimNonExactRatingResults });
            return ((GameRatingDetail)(results[0]));
        }
    }

    /// <remarks/>
    public partial class GetESRBRatingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        /// <summary>
        /// Raw response parts from the completed call; only the first element is read, as the
        /// result.
        /// </summary>
        private object[] results;

        /// <summary>
        /// This constructor is internal, so only code in this assembly creates these arguments when
        /// an asynchronous call finishes.
        /// </summary>
        internal GetESRBRatingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public System.Nullable<int> Result {
            get {
                // Before results is read, this throws a TargetInvocationException wrapping the
                // call's error, or an InvalidOperationException if the call was cancelled.
                this.RaiseExceptionIfNecessary();
                return ((System.Nullable<int>)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class GetESRBRatingExCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal GetESRBRatingExCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public System.Nullable<int> Result {
            get {
                // Same guard as GetESRBRatingCompletedEventArgs.Result: errors and cancellation
                // surface when Result is read, not when the event is raised.
                this.RaiseExceptionIfNecessary();
                return ((System.Nullable<int>)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class GetESRBGameDetailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal GetESRBGameDetailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public GameRatingDetail Result {
            get {
                // A nil detail element gives null here even when the call itself succeeded.
                this.RaiseExceptionIfNecessary();
                return ((GameRatingDetail)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class GetESRBGameDetailExCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal GetESRBGameDetailExCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public GameRatingDetail Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GameRatingDetail)(this.results[0]));
            }
        }
    }
}
