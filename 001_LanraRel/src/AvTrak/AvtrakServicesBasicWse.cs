/*
 * Wraps a SOAP web service in a client proxy so that callers can use plain C# methods to read
 * aircraft, alerts, due lists, squawks and down times, and to post flight logs, journals, flights,
 * down times, deletions and compliance updates. Each operation has a synchronous method plus a
 * Begin/End pair. All three call the inherited Invoke, BeginInvoke or EndInvoke, passing the
 * operation name and the arguments as an object array. The base class serializes that array into a
 * document/literal SOAP body and deserializes the reply. The only state the methods share is the
 * inherited endpoint and protocol settings, such as Url.
 */
namespace LanraRel.AvTrak {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using Microsoft.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    


    /// <summary>
    /// The debugger steps over these proxy methods instead of into them, and design tools open the
    /// class as code. The binding attribute names the service binding and its XML namespace, and
    /// every operation below refers to that namespace. Because the base is
    /// WebServicesClientProtocol rather than the plain SOAP client, outgoing and incoming messages
    /// pass through the WSE pipeline.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Avtrak.Services.BasicSoap", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public class AvtrakServicesBasicWse : Microsoft.Web.Services.WebServicesClientProtocol {
        
        /// <summary>
        /// The constructor fixes only the endpoint address. To reach a different server, assign Url
        /// after construction and before the first call.
        /// </summary>
        public AvtrakServicesBasicWse() {
            // Each call made through this instance is sent to this address unless Url is changed.
            // Changing it between a Begin call and its End call does not redirect a request that
            // is already in flight.
            this.Url = "http://203.0.113.19/AvtrakServices/Basic/Services.asmx";
        }
        
        /// <summary>
        /// The first attribute argument becomes the SOAPAction header. Literal use with Bare style
        /// means the tailNumber element is written straight into the SOAP body, with no wrapper
        /// element named after the operation. The return attribute expects the reply element to be
        /// named Aircraft in the service namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetAircraft", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("Aircraft", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public Aircraft GetAircraft([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")] string tailNumber) {
            // Invoke finds this method's metadata by the string name, so the string must match the
            // C# method name exactly. The object array must list the arguments in the same order
            // as the parameters. A SOAP fault from the server surfaces here as an exception and
            // not as a null result.
            object[] results = this.Invoke("GetAircraft", new object[] {
                        tailNumber});
            // Element 0 of the results holds the deserialized return value. Because the element is
            // nullable, a nil reply gives a null Aircraft rather than an empty object.
            return ((Aircraft)(results[0]));
        }
        
        /// <summary>
        /// This starts the same request without blocking. The callback runs when the reply arrives,
        /// and asyncState comes back through the IAsyncResult so the caller can match replies to
        /// requests.
        /// </summary>
        public System.IAsyncResult BeginGetAircraft(string tailNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAircraft", new object[] {
                        tailNumber}, callback, asyncState);
        }
        
        /// <summary>
        /// This must be called with the IAsyncResult that BeginGetAircraft returned. It blocks
        /// until the reply arrives if the reply is not yet in, and it rethrows any fault or
        /// transport error the request hit.
        /// </summary>
        public Aircraft EndGetAircraft(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Aircraft)(results[0]));
        }
        
        /// <summary>
        /// User and Aircraft are both nullable, so passing null sends an explicit nil element
        /// instead of leaving the element out. Whether the server accepts a nil user is up to the
        /// server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetAlerts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("Alerts", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public Alerts GetAlerts([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft) {
            // Array order User then Aircraft must follow the parameter order. For example,
            // swapping them would put each object under the other parameter's element, and the
            // call would fail.
            object[] results = this.Invoke("GetAlerts", new object[] {
                        User,
                        Aircraft});
            return ((Alerts)(results[0]));
        }
        
        /// <summary>
        /// This is the non-blocking form of GetAlerts. It takes the same two arguments in the same
        /// order, and EndGetAlerts must later be called on the returned result.
        /// </summary>
        public System.IAsyncResult BeginGetAlerts(User User, Aircraft Aircraft, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAlerts", new object[] {
                        User,
                        Aircraft}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginGetAlerts request and casts the single reply element to Alerts. Passing
        /// an IAsyncResult from a different operation does not yield Alerts.
        /// </summary>
        public Alerts EndGetAlerts(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Alerts)(results[0]));
        }
        
        /// <summary>
        /// ProjectDays is an int with no IsNullable setting, so it is always sent as a number. A
        /// value of 0 is serialized as 0 and not left out. Its meaning, such as how far ahead to
        /// project, is decided by the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetDueList", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DueList", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public DueList GetDueList([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")] int ProjectDays) {
            // The three arguments travel in declaration order. For example, User u, Aircraft a and
            // ProjectDays 30 become three sibling body elements in that order.
            object[] results = this.Invoke("GetDueList", new object[] {
                        User,
                        Aircraft,
                        ProjectDays});
            // A nil DueList reply becomes null here, so callers should check for null before
            // walking the list.
            return ((DueList)(results[0]));
        }
        
        /// <summary>
        /// Carries the same three arguments as GetDueList, plus the callback and state that
        /// BeginInvoke needs.
        /// </summary>
        public System.IAsyncResult BeginGetDueList(User User, Aircraft Aircraft, int ProjectDays, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDueList", new object[] {
                        User,
                        Aircraft,
                        ProjectDays}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows on completion any fault that occurred during the request started by
        /// BeginGetDueList.
        /// </summary>
        public DueList EndGetDueList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DueList)(results[0]));
        }
        
        /// <summary>
        /// The operation is named GetSquawks, but the reply element is SquawkList. The return
        /// attribute maps that element name onto the SquawkList type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetSquawks", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SquawkList", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public SquawkList GetSquawks([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft) {
            // As with GetAlerts, null User or Aircraft values are sent as nil elements.
            object[] results = this.Invoke("GetSquawks", new object[] {
                        User,
                        Aircraft});
            return ((SquawkList)(results[0]));
        }
        
        public System.IAsyncResult BeginGetSquawks(User User, Aircraft Aircraft, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSquawks", new object[] {
                        User,
                        Aircraft}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginGetSquawks and returns null if the server sent a nil SquawkList.
        /// </summary>
        public SquawkList EndGetSquawks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SquawkList)(results[0]));
        }
        
        /// <summary>
        /// The reply element DownTimeList is mapped by the return attribute, and the arguments are
        /// serialized the same way as in GetSquawks.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetDownTimes", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DownTimeList", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public DownTimeList GetDownTimes([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft) {
            // The name string matches the method name, which lets Invoke locate this method's SOAP
            // metadata.
            object[] results = this.Invoke("GetDownTimes", new object[] {
                        User,
                        Aircraft});
            return ((DownTimeList)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDownTimes(User User, Aircraft Aircraft, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDownTimes", new object[] {
                        User,
                        Aircraft}, callback, asyncState);
        }
        
        public DownTimeList EndGetDownTimes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DownTimeList)(results[0]));
        }
        
        /// <summary>
        /// There is no return attribute, so the operation has no reply body to read. Faults are
        /// still reported as exceptions.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddFlightLog", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        public void AddFlightLog([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] FlightLogEntry FlightLogEntry) {
            // The result array from Invoke is ignored because the operation returns nothing. The
            // call still blocks until the server responds or fails.
            this.Invoke("AddFlightLog", new object[] {
                        User,
                        Aircraft,
                        FlightLogEntry});
        }
        
        public System.IAsyncResult BeginAddFlightLog(User User, Aircraft Aircraft, FlightLogEntry FlightLogEntry, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddFlightLog", new object[] {
                        User,
                        Aircraft,
                        FlightLogEntry}, callback, asyncState);
        }
        
        /// <summary>
        /// Even with no return value, calling this is the only way to learn whether
        /// BeginAddFlightLog failed, because EndInvoke rethrows the fault.
        /// </summary>
        public void EndAddFlightLog(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Has the same shape as AddFlightLog, except that the third body element carries a
        /// JournalEntry.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddJournal", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        public void AddJournal([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] JournalEntry JournalEntry) {
            // Argument order is User, Aircraft, JournalEntry, matching the parameter list.
            this.Invoke("AddJournal", new object[] {
                        User,
                        Aircraft,
                        JournalEntry});
        }
        
        public System.IAsyncResult BeginAddJournal(User User, Aircraft Aircraft, JournalEntry JournalEntry, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddJournal", new object[] {
                        User,
                        Aircraft,
                        JournalEntry}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginAddJournal and surfaces any fault. Nothing is returned.
        /// </summary>
        public void EndAddJournal(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Unlike the other Add operations, this one returns a string from the server. The return
        /// attribute gives it no explicit element name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddFlight", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
        public string AddFlight([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] FlightEntry FlightEntry) {
            object[] results = this.Invoke("AddFlight", new object[] {
                        User,
                        Aircraft,
                        FlightEntry});
            // The string reply is cast directly, so a missing value comes back as null.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginAddFlight(User User, Aircraft Aircraft, FlightEntry FlightEntry, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddFlight", new object[] {
                        User,
                        Aircraft,
                        FlightEntry}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the same string that AddFlight would have returned synchronously.
        /// </summary>
        public string EndAddFlight(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Sends a DownTimeEntry and expects no reply body, in the same way as AddFlightLog.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddDownTime", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        public void AddDownTime([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] DownTimeEntry DownTimeEntry) {
            // The reply is discarded, so success is known only because no exception was thrown.
            this.Invoke("AddDownTime", new object[] {
                        User,
                        Aircraft,
                        DownTimeEntry});
        }
        
        public System.IAsyncResult BeginAddDownTime(User User, Aircraft Aircraft, DownTimeEntry DownTimeEntry, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddDownTime", new object[] {
                        User,
                        Aircraft,
                        DownTimeEntry}, callback, asyncState);
        }
        
        public void EndAddDownTime(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// FlightID has no IsNullable setting. A null string is therefore left out of the body
        /// entirely instead of being sent as nil, which differs from how null User or Aircraft
        /// values are handled.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/DeleteFlight", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        public void DeleteFlight([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")] string FlightID) {
            // Passes the flight identifier as the third element, after User and Aircraft.
            this.Invoke("DeleteFlight", new object[] {
                        User,
                        Aircraft,
                        FlightID});
        }
        
        public System.IAsyncResult BeginDeleteFlight(User User, Aircraft Aircraft, string FlightID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteFlight", new object[] {
                        User,
                        Aircraft,
                        FlightID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginDeleteFlight. A fault from the server, for example an unknown FlightID,
        /// appears here as an exception.
        /// </summary>
        public void EndDeleteFlight(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// This is the only write operation that takes a single argument and no User or Aircraft.
        /// Any identity data must travel inside ComplianceUpdate.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddCompliance", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ComplianceResults", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public ComplianceResults AddCompliance([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] ComplianceUpdate ComplianceUpdate) {
            // The one-element array carries the ComplianceUpdate, and the reply is a
            // ComplianceResults element.
            object[] results = this.Invoke("AddCompliance", new object[] {
                        ComplianceUpdate});
            return ((ComplianceResults)(results[0]));
        }
        
        /// <summary>
        /// This is the non-blocking form of AddCompliance. Its lone argument must still be wrapped
        /// in an array for BeginInvoke.
        /// </summary>
        public System.IAsyncResult BeginAddCompliance(ComplianceUpdate ComplianceUpdate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddCompliance", new object[] {
                        ComplianceUpdate}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginAddCompliance and casts element 0 to ComplianceResults. A nil reply
        /// yields null.
        /// </summary>
        public ComplianceResults EndAddCompliance(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ComplianceResults)(results[0]));
        }
    }
}
