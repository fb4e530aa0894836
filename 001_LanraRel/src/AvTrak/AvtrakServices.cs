/*
 * Client-side SOAP proxy plus the message classes it sends and receives. Each synchronous method
 * packs its arguments into an object array and passes them, with an operation name, to the base
 * SoapHttpClientProtocol.Invoke. Invoke serializes them using the XmlSerializer attributes shown,
 * posts to Url, and returns the deserialized reply as an object array whose first slot is cast to
 * the return type. Every operation also has a Begin/End pair: BeginX starts the same request and
 * returns an IAsyncResult, and EndX must be called with that handle to get the result or the
 * fault. The classes after the proxy are plain field bags whose attributes shape the XML: element
 * versus attribute, schema data types, enum wire text, and which value-type fields may be left
 * out. GetAircraft takes only a tail number, AddCompliance takes only a ComplianceUpdate batch,
 * and the other operations take a User and an Aircraft plus an entry or ID.
 */
namespace LanraRel.AvTrak {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Avtrak.Services.BasicSoap", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class AvtrakServicesBasic : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Sets a fixed default endpoint. Url is read on each call, so assigning a different Url on
        /// an instance before calling redirects that instance's requests without changing this
        /// default.
        /// </summary>
        public AvtrakServicesBasic() {
            this.Url = "http://203.0.113.19/AvtrakServices/Basic/Services.asmx";
        }
        
        /// <summary>
        /// Document/literal with Bare style: the parameter is written as its own element directly
        /// under the SOAP Body, not inside a wrapper named after the operation. The first argument
        /// is the SOAPAction header value. Every operation below uses the same Literal and Bare
        /// settings, so the server must expect unwrapped parts.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetAircraft", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("Aircraft", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public Aircraft GetAircraft([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")] string tailNumber) {
            // Invoke finds this operation's metadata by the name string, so the string has to
            // match a method in this class that carries the SoapDocumentMethod attribute; renaming
            // the method alone breaks the call. A SOAP fault from the server surfaces here as a
            // SoapException, and no result is returned.
            object[] results = this.Invoke("GetAircraft", new object[] {
                        tailNumber});
            // The reply element is nillable, so a nil Aircraft element comes back as null here,
            // and callers must check before reading its fields.
            return ((Aircraft)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. The callback runs when the reply arrives, and
        /// asyncState is handed back through the IAsyncResult. Each Begin call needs a matching End
        /// call with the returned handle to collect the result.
        /// </summary>
        public System.IAsyncResult BeginGetAircraft(string tailNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAircraft", new object[] {
                        tailNumber}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the request started by BeginGetAircraft finishes, then rethrows any fault
        /// or transport error from it. The handle must come from BeginGetAircraft, because the
        /// first result is cast to Aircraft.
        /// </summary>
        public Aircraft EndGetAircraft(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Aircraft)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetAlerts", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("Alerts", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public Alerts GetAlerts([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft) {
            // User and Aircraft are both marked nillable, so passing null sends an element with
            // xsi:nil rather than leaving it out. The array order must match the parameter order,
            // because Invoke pairs values with the method's parameters by position.
            object[] results = this.Invoke("GetAlerts", new object[] {
                        User,
                        Aircraft});
            // A nil Alerts element gives null. When present, its hours, cycles and date are value
            // types that keep 0 or DateTime.MinValue if the reply leaves them out.
            return ((Alerts)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAlerts(User User, Aircraft Aircraft, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAlerts", new object[] {
                        User,
                        Aircraft}, callback, asyncState);
        }
        
        public Alerts EndGetAlerts(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Alerts)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetDueList", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DueList", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public DueList GetDueList([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")] int ProjectDays) {
            // ProjectDays is an int and not nillable, so it is always written; 0 goes out as 0
            // rather than being omitted.
            object[] results = this.Invoke("GetDueList", new object[] {
                        User,
                        Aircraft,
                        ProjectDays});
            // The items sit in DueList.DueItems, which can be null when the reply carries no item
            // wrapper, so guard before looping.
            return ((DueList)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDueList(User User, Aircraft Aircraft, int ProjectDays, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDueList", new object[] {
                        User,
                        Aircraft,
                        ProjectDays}, callback, asyncState);
        }
        
        public DueList EndGetDueList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DueList)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetSquawks", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SquawkList", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public SquawkList GetSquawks([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft) {
            object[] results = this.Invoke("GetSquawks", new object[] {
                        User,
                        Aircraft});
            // Same arguments as GetAlerts. The Squawk records are in SquawkList.Squawks, which may
            // be null.
            return ((SquawkList)(results[0]));
        }
        
        public System.IAsyncResult BeginGetSquawks(User User, Aircraft Aircraft, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSquawks", new object[] {
                        User,
                        Aircraft}, callback, asyncState);
        }
        
        public SquawkList EndGetSquawks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SquawkList)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/GetDownTimes", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DownTimeList", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public DownTimeList GetDownTimes([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft) {
            object[] results = this.Invoke("GetDownTimes", new object[] {
                        User,
                        Aircraft});
            // Down times come back in DownTimeList.DownTimes; an absent wrapper leaves that array
            // null, not empty.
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddFlightLog", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        public void AddFlightLog([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] FlightLogEntry FlightLogEntry) {
            // No return value is declared, so Invoke's result array is discarded. Success is
            // signalled only by the absence of an exception.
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
        /// Completes BeginAddFlightLog and raises any error from it; skipping this call hides
        /// failures of the asynchronous write.
        /// </summary>
        public void EndAddFlightLog(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddJournal", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        public void AddJournal([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] JournalEntry JournalEntry) {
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
        
        public void EndAddJournal(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddFlight", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
        public string AddFlight([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] FlightEntry FlightEntry) {
            // Unlike AddFlightLog, AddJournal and AddDownTime, this operation declares a string
            // reply, read from the first result slot.
            object[] results = this.Invoke("AddFlight", new object[] {
                        User,
                        Aircraft,
                        FlightEntry});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginAddFlight(User User, Aircraft Aircraft, FlightEntry FlightEntry, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddFlight", new object[] {
                        User,
                        Aircraft,
                        FlightEntry}, callback, asyncState);
        }
        
        public string EndAddFlight(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddDownTime", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        public void AddDownTime([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] DownTimeEntry DownTimeEntry) {
            // Sends a DownTimeEntry. Its StartUTC and EndUTC are value types and are always
            // written, so an unset one goes out as DateTime.MinValue.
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/DeleteFlight", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        public void DeleteFlight([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] User User, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] Aircraft Aircraft, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")] string FlightID) {
            // FlightID is a plain string element without IsNullable, so a null ID is left out of
            // the message entirely instead of being sent as nil.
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
        
        public void EndDeleteFlight(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AvtrakGlobal.net/WebServices/Basic/1.0/AddCompliance", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ComplianceResults", Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)]
        public ComplianceResults AddCompliance([System.Xml.Serialization.XmlElementAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0", IsNullable=true)] ComplianceUpdate ComplianceUpdate) {
            // The only operation that takes no User or Aircraft: everything travels inside the
            // ComplianceUpdate batch, and each Compliance entry carries its own AircraftID
            // attribute.
            object[] results = this.Invoke("AddCompliance", new object[] {
                        ComplianceUpdate});
            // Per-item outcomes come back as ComplianceResult entries, each with a Status; a nil
            // reply gives null.
            return ((ComplianceResults)(results[0]));
        }
        
        public System.IAsyncResult BeginAddCompliance(ComplianceUpdate ComplianceUpdate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddCompliance", new object[] {
                        ComplianceUpdate}, callback, asyncState);
        }
        
        public ComplianceResults EndAddCompliance(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ComplianceResults)(results[0]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class Aircraft {
        
        /// <summary>
        /// Make, Model and SerialNumber are null unless set, and null strings are omitted from the
        /// XML. This type is what GetAircraft returns and is the Aircraft argument the other
        /// operations send.
        /// </summary>
        public string Make;
        
        public string Model;

        public string SerialNumber;
    }
    
    /// <summary>
    /// Wire values for a compliance outcome. Success and Overfly travel as their names, while the
    /// last two are mapped to text containing a space.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public enum ComplianceResultStatus {
        
        Success,
        
        Overfly,
        
        /// <summary>
        /// XmlEnum sets the XML text to the quoted string. A reply holding any value not listed in
        /// this enum fails deserialization with an exception.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Not Found")]
        NotFound,
        
        [System.Xml.Serialization.XmlEnumAttribute("System Error")]
        SystemError,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class ComplianceResult {
        
        public string Comments;
        
        /// <summary>
        /// A value type without a Specified companion, so it is always written. A missing element
        /// reads back as the enum's default, the first member, Success.
        /// </summary>
        public ComplianceResultStatus Status;
        
        /// <summary>
        /// Sent as an XML attribute of schema type xs:integer, so the string must hold a whole
        /// number such as 42. An attribute with the same name appears on AtaCode.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string complianceID;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class ComplianceResults {
        
        /// <summary>
        /// XmlElement flattens the array: each result is a repeated Results element directly inside
        /// ComplianceResults with no wrapper. If none arrive, the array is null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Results")]
        public ComplianceResult[] Results;
        
        /// <summary>
        /// An attribute of schema type xs:ID, which requires a name-like value that does not start
        /// with a digit. ComplianceUpdate carries an attribute of the same name.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string TransactID;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class PartRemoved {
        
        /// <summary>
        /// A null Details or null code strings are omitted from the XML. PartDetails is also used
        /// by PartInstalled.
        /// </summary>
        public PartDetails Details;
        
        public string RemovalReason;
        
        public string MalfunctionCode;
        
        public string RemarkCode;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class PartDetails {
        
        public string Make;
        
        public string Model;
        
        public string PartNumber;
        
        public string SerialNumber;
        
        public string Position;
        
        /// <summary>
        /// Each of the three times is a nested AircraftEventTime; leaving one null drops that
        /// element.
        /// </summary>
        public AircraftEventTime NewTime;
        
        public AircraftEventTime OverhaulTime;
        
        public AircraftEventTime RepairTime;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class AircraftEventTime {
        
        /// <summary>
        /// Hours keeps decimal precision and Cycles is a whole count. Both are always written, so
        /// an unset value sends 0.
        /// </summary>
        public decimal Hours;
        
        public int Cycles;
        
        /// <summary>
        /// DataType date serializes only the calendar date as xs:date, so the time of day is
        /// dropped on send and reads back as midnight.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Date;
    }
    
    /// <summary>
    /// Codes are written exactly as the member names. An unlisted code in a reply fails
    /// deserialization.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public enum PartInstalledInstalledStatus {
        
        N,
        
        O,
        
        R,
        
        RB,
        
        S,
        
        TC,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class PartInstalled {
        
        public PartDetails Details;
        
        public PartInstalledInstalledStatus InstalledStatus;
        
        public string InstallNote;
        
        /// <summary>
        /// Declared xs:integer but held as text, so the value must be digits such as "1200". Its
        /// sibling InstallCyclesComponent is a decimal, not a string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string InstallHoursComponent;
        
        public decimal InstallCyclesComponent;
        
        /// <summary>
        /// Date-only like AircraftEventTime.Date; the time part of the DateTime is not sent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime InstallDate;
        
        public bool MaintTag;
        
        /// <summary>
        /// XmlSerializer writes MaintTag only when this is true, and sets it to true on reading
        /// when the element was present. To send a MaintTag of false, set MaintTag to false and
        /// this flag to true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaintTagSpecified;
        
        public string ModStatus;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class PartType {
        
        /// <summary>
        /// Either or both of PartInstalled and PartRemoved may be set; a null one is omitted.
        /// </summary>
        public PartInstalled PartInstalled;
        
        public PartRemoved PartRemoved;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class AtaCode {
        
        public AircraftEventTime CwTimes;
        
        public string Status;
        
        public string Comments;
        
        public PartType Part;
        
        /// <summary>
        /// Attribute text of schema type xs:integer, with the same name as the attribute on
        /// ComplianceResult.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string complianceID;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class Compliance {
        
        public string Facility;
        
        public string WorkOrderNumber;
        
        public string CertNumber;
        
        /// <summary>
        /// Flattened like ComplianceResults.Results: each code is its own AtaCodes element inside
        /// Compliance, in array order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AtaCodes")]
        public AtaCode[] AtaCodes;
        
        /// <summary>
        /// AircraftID here is a string carrying xs:integer text, while Squawk and DueItem hold
        /// their AircraftID as int.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string AircraftID;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class ComplianceUpdate {
        
        /// <summary>
        /// The batch sent by AddCompliance. Each Compliance is a repeated element with no wrapper,
        /// and TransactID is an xs:ID attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Compliance")]
        public Compliance[] Compliance;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string TransactID;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class DownTimeEntry {
        
        /// <summary>
        /// Serialized as xs:dateTime. The zone marker written depends on the value's DateTimeKind:
        /// Z for Utc, an offset for Local, none for Unspecified. Set Kind to match what the field
        /// is meant to hold.
        /// </summary>
        public System.DateTime StartUTC;
        
        public System.DateTime EndUTC;
        
        public string Subject;
        
        public string Contact;
        
        public string ContactPhone;
        
        public string ContactEmail;
        
        public string Notes;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class FlightEntry {
        
        /// <summary>
        /// FlightEntry is what AddFlight sends. FlightID is a string here, as in DeleteFlight.
        /// </summary>
        public string FlightID;
        
        public System.DateTime DepartureUTC;
        
        public System.DateTime ArrivalUTC;
        
        public string FlightFrom;
        
        public string FlightTo;
        
        public int FlightLandings;
        
        /// <summary>
        /// Landings, duration and passenger count are value types, so they are always written and
        /// default to 0.
        /// </summary>
        public double FlightDuration;
        
        public int NumPassengers;
        
        public string Pilot;
        
        public string CoPilot;
        
        public string Crew;
        
        public string Notes;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class JournalEntry {
        
        /// <summary>
        /// Values sent by AddJournal. All four are value types and are always written.
        /// </summary>
        public System.DateTime CurrentLogDate;
        
        public double CurrentHours;
        
        public double CurrentHourMeter;
        
        public int CurrentLandings;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class FlightLogEntry {
        
        public System.DateTime FlightLogDate;
        
        public string FlightFrom;
        
        public string FlightTo;
        
        public int FlightLandings;
        
        public double FlightDuration;
        
        /// <summary>
        /// Block start and end are full date-times, unlike the date-only fields in part records.
        /// BlockHourDuration is a separate field that nothing here derives from the two times.
        /// </summary>
        public System.DateTime BlockHourStartTime;
        
        public System.DateTime BlockHourEndTime;
        
        public double BlockHourDuration;
        
        public int NumPassengers;
        
        public string Pilot;
        
        public string CoPilot;
        
        public string Crew;
        
        public string Notes;
        
        public string FlightLogNum;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class DownTime {
        
        /// <summary>
        /// Record returned inside DownTimeList, separate from the DownTimeEntry that AddDownTime
        /// sends.
        /// </summary>
        public string AtaCalSubject;
        
        public string AtaCalString;
        
        public System.DateTime StartUTC;
        
        public System.DateTime EndUTC;
        
        public string Contact;
        
        public string ContactPhone;
        
        public string ContactEmail;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class DownTimeList {
        
        /// <summary>
        /// Without XmlElement the array is wrapped: a DownTimes element holds one DownTime element
        /// per item.
        /// </summary>
        public DownTime[] DownTimes;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class Squawk {
        
        public int AircraftID;
        
        public string Type;
        
        public string Text;
        
        public System.DateTime CreationDate;
        
        public System.DateTime ExpirationDate;
        
        /// <summary>
        /// ExpirationDate is written only when this flag is set. On a reply without the element,
        /// the flag stays false and ExpirationDate holds DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirationDateSpecified;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class SquawkList {
        
        public Squawk[] Squawks;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class DueItem {
        
        public int AircraftID;
        
        public int ComponentID;
        
        public string AtaNumber;
        
        public string Description;
        
        /// <summary>
        /// Due and remaining amounts are decimals, while Alerts reports NextRemainHours as double
        /// and NextRemainCycles as int.
        /// </summary>
        public decimal DueHours;
        
        public decimal DueCycles;
        
        public System.DateTime DueDate;
        
        public System.DateTime EarliestDueDate;
        
        public decimal RemainHours;
        
        public decimal RemainCycles;
        
        public int EarliestDueDateD;
        
        /// <summary>
        /// SourceID is an xs:ID attribute and the only attribute on a due item.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string SourceID;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class DueList {
        
        /// <summary>
        /// Wrapped array: a DueItems element with one DueItem child per entry.
        /// </summary>
        public DueItem[] DueItems;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class Alerts {
        
        /// <summary>
        /// None of these has a Specified flag, so an absent value reads as 0 or DateTime.MinValue
        /// and cannot be told apart from a real zero.
        /// </summary>
        public double NextRemainHours;
        
        public int NextRemainCycles;
        
        public System.DateTime NextDueDate;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://AvtrakGlobal.net/WebServices/Basic/1.0")]
    public partial class User {
        
        /// <summary>
        /// Both identifiers are strings and are omitted when null. User is the first argument of
        /// most operations in the proxy.
        /// </summary>
        public string CompanyID;

        public string Username;
    }
}
