namespace LanraRel.CAMP_v2
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class ATT_Segment {
        
        private string tRFField;
        
        private double oTTField;
        
        private double oPCField;
        
        private double oDTField;

        /// <remarks/>
        public string TRF {
            get {
                return this.tRFField;
            }
            set {
                this.tRFField = value;
            }
        }

        /// <remarks/>
        public double OTT {
            get {
                return this.oTTField;
            }
            set {
                this.oTTField = value;
            }
        }

        /// <remarks/>
        public double OPC {
            get {
                return this.oPCField;
            }
            set {
                this.oPCField = value;
            }
        }

        /// <remarks/>
        public double ODT {
            get {
                return this.oDTField;
            }
            set {
                this.oDTField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class PAR_Segment {
        
        private System.DateTime rEDField;
        
        private System.DateTime dOIField;
        
        private string pNRField;
        
        private string mPNField;
        
        private string sERField;
        
        private string mFRField;
        
        private string aPTField;
        
        private string cPIField;
        
        private string oPNField;
        
        private string aSNField;
        
        private string uCNField;
        
        private string rMTField;
        
        private ATT_Segment[] aTT_SegmentField;

        /// <remarks/>
        public System.DateTime RED {
            get {
                return this.rEDField;
            }
            set {
                this.rEDField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DOI {
            get {
                return this.dOIField;
            }
            set {
                this.dOIField = value;
            }
        }

        /// <remarks/>
        public string PNR {
            get {
                return this.pNRField;
            }
            set {
                this.pNRField = value;
            }
        }

        /// <remarks/>
        public string MPN {
            get {
                return this.mPNField;
            }
            set {
                this.mPNField = value;
            }
        }

        /// <remarks/>
        public string SER {
            get {
                return this.sERField;
            }
            set {
                this.sERField = value;
            }
        }

        /// <remarks/>
        public string MFR {
            get {
                return this.mFRField;
            }
            set {
                this.mFRField = value;
            }
        }

        /// <remarks/>
        public string APT {
            get {
                return this.aPTField;
            }
            set {
                this.aPTField = value;
            }
        }

        /// <remarks/>
        public string CPI {
            get {
                return this.cPIField;
            }
            set {
                this.cPIField = value;
            }
        }

        /// <remarks/>
        public string OPN {
            get {
                return this.oPNField;
            }
            set {
                this.oPNField = value;
            }
        }

        /// <remarks/>
        public string ASN {
            get {
                return this.aSNField;
            }
            set {
                this.aSNField = value;
            }
        }

        /// <remarks/>
        public string UCN {
            get {
                return this.uCNField;
            }
            set {
                this.uCNField = value;
            }
        }

        /// <remarks/>
        public string RMT {
            get {
                return this.rMTField;
            }
            set {
                this.rMTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ATT_Segment")]
        public ATT_Segment[] ATT_Segment {
            get {
                return this.aTT_SegmentField;
            }
            set {
                this.aTT_SegmentField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class HCD_Segment {
        
        private string hRIField;
        
        private string oSTField;
        
        private string mIIField;
        
        private string mRBField;
        
        private string tCDField;
        
        private string mTIField;
        
        private string mTDField;
        
        private string oIIField;
        
        private string oCDField;
        
        private string mCIField;
        
        private string mCVField;
        
        private string oMNField;
        
        private double cTHField;
        
        private double cTYField;
        
        private double eTHField;
        
        private double eTCField;
        
        private double aTHField;
        
        private double aTCField;
        
        private double oTTField;
        
        private double oPCField;
        
        private double oDTField;
        
        private System.DateTime pRVField;
        
        private string oTIField;
        
        private string oTDField;
        
        private string iMCField;
        
        private string iMDField;
        
        private string sKLField;
        
        private string mAZField;
        
        private string rEMField;

        /// <remarks/>
        public string HRI {
            get {
                return this.hRIField;
            }
            set {
                this.hRIField = value;
            }
        }

        /// <remarks/>
        public string OST {
            get {
                return this.oSTField;
            }
            set {
                this.oSTField = value;
            }
        }

        /// <remarks/>
        public string MII {
            get {
                return this.mIIField;
            }
            set {
                this.mIIField = value;
            }
        }

        /// <remarks/>
        public string MRB {
            get {
                return this.mRBField;
            }
            set {
                this.mRBField = value;
            }
        }

        /// <remarks/>
        public string TCD {
            get {
                return this.tCDField;
            }
            set {
                this.tCDField = value;
            }
        }

        /// <remarks/>
        public string MTI {
            get {
                return this.mTIField;
            }
            set {
                this.mTIField = value;
            }
        }

        /// <remarks/>
        public string MTD {
            get {
                return this.mTDField;
            }
            set {
                this.mTDField = value;
            }
        }

        /// <remarks/>
        public string OII {
            get {
                return this.oIIField;
            }
            set {
                this.oIIField = value;
            }
        }

        /// <remarks/>
        public string OCD {
            get {
                return this.oCDField;
            }
            set {
                this.oCDField = value;
            }
        }

        /// <remarks/>
        public string MCI {
            get {
                return this.mCIField;
            }
            set {
                this.mCIField = value;
            }
        }

        /// <remarks/>
        public string MCV {
            get {
                return this.mCVField;
            }
            set {
                this.mCVField = value;
            }
        }

        /// <remarks/>
        public string OMN {
            get {
                return this.oMNField;
            }
            set {
                this.oMNField = value;
            }
        }

        /// <remarks/>
        public double CTH {
            get {
                return this.cTHField;
            }
            set {
                this.cTHField = value;
            }
        }

        /// <remarks/>
        public double CTY {
            get {
                return this.cTYField;
            }
            set {
                this.cTYField = value;
            }
        }

        /// <remarks/>
        public double ETH {
            get {
                return this.eTHField;
            }
            set {
                this.eTHField = value;
            }
        }

        /// <remarks/>
        public double ETC {
            get {
                return this.eTCField;
            }
            set {
                this.eTCField = value;
            }
        }

        /// <remarks/>
        public double ATH {
            get {
                return this.aTHField;
            }
            set {
                this.aTHField = value;
            }
        }

        /// <remarks/>
        public double ATC {
            get {
                return this.aTCField;
            }
            set {
                this.aTCField = value;
            }
        }

        /// <remarks/>
        public double OTT {
            get {
                return this.oTTField;
            }
            set {
                this.oTTField = value;
            }
        }

        /// <remarks/>
        public double OPC {
            get {
                return this.oPCField;
            }
            set {
                this.oPCField = value;
            }
        }

        /// <remarks/>
        public double ODT {
            get {
                return this.oDTField;
            }
            set {
                this.oDTField = value;
            }
        }

        /// <remarks/>
        public System.DateTime PRV {
            get {
                return this.pRVField;
            }
            set {
                this.pRVField = value;
            }
        }

        /// <remarks/>
        public string OTI {
            get {
                return this.oTIField;
            }
            set {
                this.oTIField = value;
            }
        }

        /// <remarks/>
        public string OTD {
            get {
                return this.oTDField;
            }
            set {
                this.oTDField = value;
            }
        }

        /// <remarks/>
        public string IMC {
            get {
                return this.iMCField;
            }
            set {
                this.iMCField = value;
            }
        }

        /// <remarks/>
        public string IMD {
            get {
                return this.iMDField;
            }
            set {
                this.iMDField = value;
            }
        }

        /// <remarks/>
        public string SKL {
            get {
                return this.sKLField;
            }
            set {
                this.sKLField = value;
            }
        }

        /// <remarks/>
        public string MAZ {
            get {
                return this.mAZField;
            }
            set {
                this.mAZField = value;
            }
        }

        /// <remarks/>
        public string REM {
            get {
                return this.rEMField;
            }
            set {
                this.rEMField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class API_Segment {
        
        private string aETField;
        
        private string eMSField;
        
        private string aEMField;
        
        private string mFRField;

        /// <remarks/>
        public string AET {
            get {
                return this.aETField;
            }
            set {
                this.aETField = value;
            }
        }

        /// <remarks/>
        public string EMS {
            get {
                return this.eMSField;
            }
            set {
                this.eMSField = value;
            }
        }

        /// <remarks/>
        public string AEM {
            get {
                return this.aEMField;
            }
            set {
                this.aEMField = value;
            }
        }

        /// <remarks/>
        public string MFR {
            get {
                return this.mFRField;
            }
            set {
                this.mFRField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class EID_Segment {
        
        private string aETField;
        
        private string ePCField;
        
        private string eMSField;
        
        private string aEMField;
        
        private string mFRField;

        /// <remarks/>
        public string AET {
            get {
                return this.aETField;
            }
            set {
                this.aETField = value;
            }
        }

        /// <remarks/>
        public string EPC {
            get {
                return this.ePCField;
            }
            set {
                this.ePCField = value;
            }
        }

        /// <remarks/>
        public string EMS {
            get {
                return this.eMSField;
            }
            set {
                this.eMSField = value;
            }
        }

        /// <remarks/>
        public string AEM {
            get {
                return this.aEMField;
            }
            set {
                this.aEMField = value;
            }
        }

        /// <remarks/>
        public string MFR {
            get {
                return this.mFRField;
            }
            set {
                this.mFRField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class ScheduledMaintenanceDetails {
        
        private EID_Segment eID_SegmentField;
        
        private API_Segment aPI_SegmentField;
        
        private HCD_Segment hCD_SegmentField;
        
        private PAR_Segment pAR_SegmentField;
        
        private IPT_Segment iPT_SegmentField;
        
        private LINK_Segment lINK_SegmentField;

        /// <remarks/>
        public EID_Segment EID_Segment {
            get {
                return this.eID_SegmentField;
            }
            set {
                this.eID_SegmentField = value;
            }
        }

        /// <remarks/>
        public API_Segment API_Segment {
            get {
                return this.aPI_SegmentField;
            }
            set {
                this.aPI_SegmentField = value;
            }
        }

        /// <remarks/>
        public HCD_Segment HCD_Segment {
            get {
                return this.hCD_SegmentField;
            }
            set {
                this.hCD_SegmentField = value;
            }
        }

        /// <remarks/>
        public PAR_Segment PAR_Segment {
            get {
                return this.pAR_SegmentField;
            }
            set {
                this.pAR_SegmentField = value;
            }
        }

        /// <remarks/>
        public IPT_Segment IPT_Segment {
            get {
                return this.iPT_SegmentField;
            }
            set {
                this.iPT_SegmentField = value;
            }
        }

        /// <remarks/>
        public LINK_Segment LINK_Segment {
            get {
                return this.lINK_SegmentField;
            }
            set {
                this.lINK_SegmentField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class WPI_Segment {
        
        private string wONField;
        
        private string wDTField;
        
        private System.DateTime wODField;
        
        private System.DateTime wOEField;
        
        private double cTHField;
        
        private double cTYField;
        
        private double aTHField;
        
        private double aTCField;

        /// <remarks/>
        public string WON {
            get {
                return this.wONField;
            }
            set {
                this.wONField = value;
            }
        }

        /// <remarks/>
        public string WDT {
            get {
                return this.wDTField;
            }
            set {
                this.wDTField = value;
            }
        }

        /// <remarks/>
        public System.DateTime WOD {
            get {
                return this.wODField;
            }
            set {
                this.wODField = value;
            }
        }

        /// <remarks/>
        public System.DateTime WOE {
            get {
                return this.wOEField;
            }
            set {
                this.wOEField = value;
            }
        }

        /// <remarks/>
        public double CTH {
            get {
                return this.cTHField;
            }
            set {
                this.cTHField = value;
            }
        }

        /// <remarks/>
        public double CTY {
            get {
                return this.cTYField;
            }
            set {
                this.cTYField = value;
            }
        }

        /// <remarks/>
        public double ATH {
            get {
                return this.aTHField;
            }
            set {
                this.aTHField = value;
            }
        }

        /// <remarks/>
        public double ATC {
            get {
                return this.aTCField;
            }
            set {
                this.aTCField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class WorkPackageDetails {
        
        private WPI_Segment wPI_SegmentField;
        
        private ScheduledMaintenanceDetails[] scheduledMaintenanceDetailsField;

        /// <remarks/>
        public WPI_Segment WPI_Segment {
            get {
                return this.wPI_SegmentField;
            }
            set {
                this.wPI_SegmentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ScheduledMaintenanceDetails")]
        public ScheduledMaintenanceDetails[] ScheduledMaintenanceDetails {
            get {
                return this.scheduledMaintenanceDetailsField;
            }
            set {
                this.scheduledMaintenanceDetailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class IPT_Segment {
        
        private System.DateTime dOIField;
        
        private string pNRField;
        
        private string mPNField;
        
        private string sERField;
        
        private string mFRField;
        
        private string cPIField;
        
        private string oPNField;
        
        private string aSNField;
        
        private string uCNField;
        
        private IAT_Segment[] iAT_SegmentField;

        /// <remarks/>
        public System.DateTime DOI {
            get {
                return this.dOIField;
            }
            set {
                this.dOIField = value;
            }
        }

        /// <remarks/>
        public string PNR {
            get {
                return this.pNRField;
            }
            set {
                this.pNRField = value;
            }
        }

        /// <remarks/>
        public string MPN {
            get {
                return this.mPNField;
            }
            set {
                this.mPNField = value;
            }
        }

        /// <remarks/>
        public string SER {
            get {
                return this.sERField;
            }
            set {
                this.sERField = value;
            }
        }

        /// <remarks/>
        public string MFR {
            get {
                return this.mFRField;
            }
            set {
                this.mFRField = value;
            }
        }

        /// <remarks/>
        public string CPI {
            get {
                return this.cPIField;
            }
            set {
                this.cPIField = value;
            }
        }

        /// <remarks/>
        public string OPN {
            get {
                return this.oPNField;
            }
            set {
                this.oPNField = value;
            }
        }

        /// <remarks/>
        public string ASN {
            get {
                return this.aSNField;
            }
            set {
                this.aSNField = value;
            }
        }

        /// <remarks/>
        public string UCN {
            get {
                return this.uCNField;
            }
            set {
                this.uCNField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IAT_Segment")]
        public IAT_Segment[] IAT_Segment {
            get {
                return this.iAT_SegmentField;
            }
            set {
                this.iAT_SegmentField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class ScheduledTasks {
        
        private AID_Segment aID_SegmentField;
        
        private WorkPackageDetails[] workPackageDetailsField;

        /// <remarks/>
        public AID_Segment AID_Segment {
            get {
                return this.aID_SegmentField;
            }
            set {
                this.aID_SegmentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WorkPackageDetails")]
        public WorkPackageDetails[] WorkPackageDetails {
            get {
                return this.workPackageDetailsField;
            }
            set {
                this.workPackageDetailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class AID_Segment {
        
        private string mFNField;
        
        private string mFRField;
        
        private string aMCField;
        
        private string aINField;
        
        private string rEGField;
        
        private string oINField;

        /// <remarks/>
        public string MFN {
            get {
                return this.mFNField;
            }
            set {
                this.mFNField = value;
            }
        }

        /// <remarks/>
        public string MFR {
            get {
                return this.mFRField;
            }
            set {
                this.mFRField = value;
            }
        }

        /// <remarks/>
        public string AMC {
            get {
                return this.aMCField;
            }
            set {
                this.aMCField = value;
            }
        }

        /// <remarks/>
        public string AIN {
            get {
                return this.aINField;
            }
            set {
                this.aINField = value;
            }
        }

        /// <remarks/>
        public string REG {
            get {
                return this.rEGField;
            }
            set {
                this.rEGField = value;
            }
        }

        /// <remarks/>
        public string OIN {
            get {
                return this.oINField;
            }
            set {
                this.oINField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class WORKPACAKGETASKCODESRESPONSE {
        
        private ScheduledTasks scheduledTasksField;

        /// <remarks/>
        public ScheduledTasks ScheduledTasks {
            get {
                return this.scheduledTasksField;
            }
            set {
                this.scheduledTasksField = value;
            }
        }
    }
}
