namespace LanraRel.CAMP_v2
{
    #pragma warning disable 1591

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ScheduledMaintenanceEvents", Namespace = "http://campsysResponse.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class ScheduledMaintenanceEvents1
    {

        private AID_Segment2 aID_SegmentField;

        private WorkPackageDetails2[] workPackageDetailsField;

        /// <remarks/>
        public AID_Segment2 AID_Segment
        {
            get
            {
                return this.aID_SegmentField;
            }
            set
            {
                this.aID_SegmentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WorkPackageDetails")]
        public WorkPackageDetails2[] WorkPackageDetails
        {
            get
            {
                return this.workPackageDetailsField;
            }
            set
            {
                this.workPackageDetailsField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "HDR_Segment", Namespace = "http://campsysResponse.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class HDR_Segment2
    {

        private string cHGField;

        private string rOCField;

        private string rDTField;

        private string rSDField;

        private string rONField;

        /// <remarks/>
        public string CHG
        {
            get
            {
                return this.cHGField;
            }
            set
            {
                this.cHGField = value;
            }
        }

        /// <remarks/>
        public string ROC
        {
            get
            {
                return this.rOCField;
            }
            set
            {
                this.rOCField = value;
            }
        }

        /// <remarks/>
        public string RDT
        {
            get
            {
                return this.rDTField;
            }
            set
            {
                this.rDTField = value;
            }
        }

        /// <remarks/>
        public string RSD
        {
            get
            {
                return this.rSDField;
            }
            set
            {
                this.rSDField = value;
            }
        }

        /// <remarks/>
        public string RON
        {
            get
            {
                return this.rONField;
            }
            set
            {
                this.rONField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ScheduledMaintenance", Namespace = "http://campsysResponse.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class ScheduledMaintenance1
    {

        private HDR_Segment2 hDR_SegmentField;

        private ScheduledMaintenanceEvents1[] scheduledMaintenanceEventsField;

        /// <remarks/>
        public HDR_Segment2 HDR_Segment
        {
            get
            {
                return this.hDR_SegmentField;
            }
            set
            {
                this.hDR_SegmentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ScheduledMaintenanceEvents")]
        public ScheduledMaintenanceEvents1[] ScheduledMaintenanceEvents
        {
            get
            {
                return this.scheduledMaintenanceEventsField;
            }
            set
            {
                this.scheduledMaintenanceEventsField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class LNK_Segment
    {

        private string oEIField;

        private string mTNField;

        /// <remarks/>
        public string OEI
        {
            get
            {
                return this.oEIField;
            }
            set
            {
                this.oEIField = value;
            }
        }

        /// <remarks/>
        public string MTN
        {
            get
            {
                return this.mTNField;
            }
            set
            {
                this.mTNField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class CMR_Segment
    {

        private string cMNField;

        /// <remarks/>
        public string CMN
        {
            get
            {
                return this.cMNField;
            }
            set
            {
                this.cMNField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "IAT_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class IAT_Segment1
    {

        private string tRFField;

        private System.Nullable<double> oTTField;

        private System.Nullable<double> oPCField;

        private System.Nullable<double> oDTField;

        /// <remarks/>
        public string TRF
        {
            get
            {
                return this.tRFField;
            }
            set
            {
                this.tRFField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> OTT
        {
            get
            {
                return this.oTTField;
            }
            set
            {
                this.oTTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> OPC
        {
            get
            {
                return this.oPCField;
            }
            set
            {
                this.oPCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> ODT
        {
            get
            {
                return this.oDTField;
            }
            set
            {
                this.oDTField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "IPT_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class IPT_Segment1
    {

        private System.DateTime dOIField;

        private string pNRField;

        private string mPNField;

        private string sERField;

        private string mFRField;

        private string cPIField;

        private string oPNField;

        private string aSNField;

        private string uCNField;

        private IAT_Segment1[] iAT_SegmentField;

        /// <remarks/>
        public System.DateTime DOI
        {
            get
            {
                return this.dOIField;
            }
            set
            {
                this.dOIField = value;
            }
        }

        /// <remarks/>
        public string PNR
        {
            get
            {
                return this.pNRField;
            }
            set
            {
                this.pNRField = value;
            }
        }

        /// <remarks/>
        public string MPN
        {
            get
            {
                return this.mPNField;
            }
            set
            {
                this.mPNField = value;
            }
        }

        /// <remarks/>
        public string SER
        {
            get
            {
                return this.sERField;
            }
            set
            {
                this.sERField = value;
            }
        }

        /// <remarks/>
        public string MFR
        {
            get
            {
                return this.mFRField;
            }
            set
            {
                this.mFRField = value;
            }
        }

        /// <remarks/>
        public string CPI
        {
            get
            {
                return this.cPIField;
            }
            set
            {
                this.cPIField = value;
            }
        }

        /// <remarks/>
        public string OPN
        {
            get
            {
                return this.oPNField;
            }
            set
            {
                this.oPNField = value;
            }
        }

        /// <remarks/>
        public string ASN
        {
            get
            {
                return this.aSNField;
            }
            set
            {
                this.aSNField = value;
            }
        }

        /// <remarks/>
        public string UCN
        {
            get
            {
                return this.uCNField;
            }
            set
            {
                this.uCNField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IAT_Segment")]
        public IAT_Segment1[] IAT_Segment
        {
            get
            {
                return this.iAT_SegmentField;
            }
            set
            {
                this.iAT_SegmentField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ATT_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class ATT_Segment1
    {

        private string tRFField;

        private System.Nullable<double> oTTField;

        private System.Nullable<double> oPCField;

        private System.Nullable<double> oDTField;

        /// <remarks/>
        public string TRF
        {
            get
            {
                return this.tRFField;
            }
            set
            {
                this.tRFField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> OTT
        {
            get
            {
                return this.oTTField;
            }
            set
            {
                this.oTTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> OPC
        {
            get
            {
                return this.oPCField;
            }
            set
            {
                this.oPCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> ODT
        {
            get
            {
                return this.oDTField;
            }
            set
            {
                this.oDTField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "PAR_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class PAR_Segment1
    {

        private System.DateTime rEDField;

        private System.DateTime dOIField;

        private string mFRField;

        private string pNRField;

        private string mPNField;

        private string cPIField;

        private string sERField;

        private string oPNField;

        private string rMTField;

        private string aSNField;

        private string uCNField;

        private ATT_Segment1 aTT_SegmentField;

        /// <remarks/>
        public System.DateTime RED
        {
            get
            {
                return this.rEDField;
            }
            set
            {
                this.rEDField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DOI
        {
            get
            {
                return this.dOIField;
            }
            set
            {
                this.dOIField = value;
            }
        }

        /// <remarks/>
        public string MFR
        {
            get
            {
                return this.mFRField;
            }
            set
            {
                this.mFRField = value;
            }
        }

        /// <remarks/>
        public string PNR
        {
            get
            {
                return this.pNRField;
            }
            set
            {
                this.pNRField = value;
            }
        }

        /// <remarks/>
        public string MPN
        {
            get
            {
                return this.mPNField;
            }
            set
            {
                this.mPNField = value;
            }
        }

        /// <remarks/>
        public string CPI
        {
            get
            {
                return this.cPIField;
            }
            set
            {
                this.cPIField = value;
            }
        }

        /// <remarks/>
        public string SER
        {
            get
            {
                return this.sERField;
            }
            set
            {
                this.sERField = value;
            }
        }

        /// <remarks/>
        public string OPN
        {
            get
            {
                return this.oPNField;
            }
            set
            {
                this.oPNField = value;
            }
        }

        /// <remarks/>
        public string RMT
        {
            get
            {
                return this.rMTField;
            }
            set
            {
                this.rMTField = value;
            }
        }

        /// <remarks/>
        public string ASN
        {
            get
            {
                return this.aSNField;
            }
            set
            {
                this.aSNField = value;
            }
        }

        /// <remarks/>
        public string UCN
        {
            get
            {
                return this.uCNField;
            }
            set
            {
                this.uCNField = value;
            }
        }

        /// <remarks/>
        public ATT_Segment1 ATT_Segment
        {
            get
            {
                return this.aTT_SegmentField;
            }
            set
            {
                this.aTT_SegmentField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "HCD_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class HCD_Segment1
    {

        private string hRIField;

        private string oSTField;

        private string mIIField;

        private string mCIField;

        private string tCDField;

        private string mTIField;

        private string mTDField;

        private string oIIField;

        private string oCDField;

        private System.DateTime tSDField;

        private System.DateTime tEDField;

        private System.Nullable<double> cTHField;

        private System.Nullable<double> cTYField;

        private System.Nullable<double> eTHField;

        private System.Nullable<double> eTCField;

        private System.Nullable<double> aTHField;

        private System.Nullable<double> aTCField;

        private string oTIField;

        private string oTDField;

        private string iMCField;

        private string iMDField;

        private string tSEField;

        private string tSTField;

        private string aPFField;

        private string aPDField;

        private string fDTField;

        private string nTCField;

        private string nTDField;

        private string rAPField;

        private string mAZField;

        private string rEMField;

        /// <remarks/>
        public string HRI
        {
            get
            {
                return this.hRIField;
            }
            set
            {
                this.hRIField = value;
            }
        }

        /// <remarks/>
        public string OST
        {
            get
            {
                return this.oSTField;
            }
            set
            {
                this.oSTField = value;
            }
        }

        /// <remarks/>
        public string MII
        {
            get
            {
                return this.mIIField;
            }
            set
            {
                this.mIIField = value;
            }
        }

        /// <remarks/>
        public string MCI
        {
            get
            {
                return this.mCIField;
            }
            set
            {
                this.mCIField = value;
            }
        }

        /// <remarks/>
        public string TCD
        {
            get
            {
                return this.tCDField;
            }
            set
            {
                this.tCDField = value;
            }
        }

        /// <remarks/>
        public string MTI
        {
            get
            {
                return this.mTIField;
            }
            set
            {
                this.mTIField = value;
            }
        }

        /// <remarks/>
        public string MTD
        {
            get
            {
                return this.mTDField;
            }
            set
            {
                this.mTDField = value;
            }
        }

        /// <remarks/>
        public string OII
        {
            get
            {
                return this.oIIField;
            }
            set
            {
                this.oIIField = value;
            }
        }

        /// <remarks/>
        public string OCD
        {
            get
            {
                return this.oCDField;
            }
            set
            {
                this.oCDField = value;
            }
        }

        /// <remarks/>
        public System.DateTime TSD
        {
            get
            {
                return this.tSDField;
            }
            set
            {
                this.tSDField = value;
            }
        }

        /// <remarks/>
        public System.DateTime TED
        {
            get
            {
                return this.tEDField;
            }
            set
            {
                this.tEDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> CTH
        {
            get
            {
                return this.cTHField;
            }
            set
            {
                this.cTHField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> CTY
        {
            get
            {
                return this.cTYField;
            }
            set
            {
                this.cTYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> ETH
        {
            get
            {
                return this.eTHField;
            }
            set
            {
                this.eTHField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> ETC
        {
            get
            {
                return this.eTCField;
            }
            set
            {
                this.eTCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> ATH
        {
            get
            {
                return this.aTHField;
            }
            set
            {
                this.aTHField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<double> ATC
        {
            get
            {
                return this.aTCField;
            }
            set
            {
                this.aTCField = value;
            }
        }

        /// <remarks/>
        public string OTI
        {
            get
            {
                return this.oTIField;
            }
            set
            {
                this.oTIField = value;
            }
        }

        /// <remarks/>
        public string OTD
        {
            get
            {
                return this.oTDField;
            }
            set
            {
                this.oTDField = value;
            }
        }

        /// <remarks/>
        public string IMC
        {
            get
            {
                return this.iMCField;
            }
            set
            {
                this.iMCField = value;
            }
        }

        /// <remarks/>
        public string IMD
        {
            get
            {
                return this.iMDField;
            }
            set
            {
                this.iMDField = value;
            }
        }

        /// <remarks/>
        public string TSE
        {
            get
            {
                return this.tSEField;
            }
            set
            {
                this.tSEField = value;
            }
        }

        /// <remarks/>
        public string TST
        {
            get
            {
                return this.tSTField;
            }
            set
            {
                this.tSTField = value;
            }
        }

        /// <remarks/>
        public string APF
        {
            get
            {
                return this.aPFField;
            }
            set
            {
                this.aPFField = value;
            }
        }

        /// <remarks/>
        public string APD
        {
            get
            {
                return this.aPDField;
            }
            set
            {
                this.aPDField = value;
            }
        }

        /// <remarks/>
        public string FDT
        {
            get
            {
                return this.fDTField;
            }
            set
            {
                this.fDTField = value;
            }
        }

        /// <remarks/>
        public string NTC
        {
            get
            {
                return this.nTCField;
            }
            set
            {
                this.nTCField = value;
            }
        }

        /// <remarks/>
        public string NTD
        {
            get
            {
                return this.nTDField;
            }
            set
            {
                this.nTDField = value;
            }
        }

        /// <remarks/>
        public string RAP
        {
            get
            {
                return this.rAPField;
            }
            set
            {
                this.rAPField = value;
            }
        }

        /// <remarks/>
        public string MAZ
        {
            get
            {
                return this.mAZField;
            }
            set
            {
                this.mAZField = value;
            }
        }

        /// <remarks/>
        public string REM
        {
            get
            {
                return this.rEMField;
            }
            set
            {
                this.rEMField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "API_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class API_Segment1
    {

        private string aETField;

        private string eMSField;

        private string aEMField;

        private string mFRField;

        /// <remarks/>
        public string AET
        {
            get
            {
                return this.aETField;
            }
            set
            {
                this.aETField = value;
            }
        }

        /// <remarks/>
        public string EMS
        {
            get
            {
                return this.eMSField;
            }
            set
            {
                this.eMSField = value;
            }
        }

        /// <remarks/>
        public string AEM
        {
            get
            {
                return this.aEMField;
            }
            set
            {
                this.aEMField = value;
            }
        }

        /// <remarks/>
        public string MFR
        {
            get
            {
                return this.mFRField;
            }
            set
            {
                this.mFRField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "EID_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class EID_Segment1
    {

        private string aETField;

        private string ePCField;

        private string eMSField;

        private string aEMField;

        private string mFRField;

        /// <remarks/>
        public string AET
        {
            get
            {
                return this.aETField;
            }
            set
            {
                this.aETField = value;
            }
        }

        /// <remarks/>
        public string EPC
        {
            get
            {
                return this.ePCField;
            }
            set
            {
                this.ePCField = value;
            }
        }

        /// <remarks/>
        public string EMS
        {
            get
            {
                return this.eMSField;
            }
            set
            {
                this.eMSField = value;
            }
        }

        /// <remarks/>
        public string AEM
        {
            get
            {
                return this.aEMField;
            }
            set
            {
                this.aEMField = value;
            }
        }

        /// <remarks/>
        public string MFR
        {
            get
            {
                return this.mFRField;
            }
            set
            {
                this.mFRField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ScheduledMaintenanceDetails", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class ScheduledMaintenanceDetails1
    {

        private EID_Segment1 eID_SegmentField;

        private API_Segment1 aPI_SegmentField;

        private HCD_Segment1 hCD_SegmentField;

        private PAR_Segment1 pAR_SegmentField;

        private IPT_Segment1 iPT_SegmentField;

        private CMR_Segment cMR_SegmentField;

        private LNK_Segment lNK_SegmentField;

        /// <remarks/>
        public EID_Segment1 EID_Segment
        {
            get
            {
                return this.eID_SegmentField;
            }
            set
            {
                this.eID_SegmentField = value;
            }
        }

        /// <remarks/>
        public API_Segment1 API_Segment
        {
            get
            {
                return this.aPI_SegmentField;
            }
            set
            {
                this.aPI_SegmentField = value;
            }
        }

        /// <remarks/>
        public HCD_Segment1 HCD_Segment
        {
            get
            {
                return this.hCD_SegmentField;
            }
            set
            {
                this.hCD_SegmentField = value;
            }
        }

        /// <remarks/>
        public PAR_Segment1 PAR_Segment
        {
            get
            {
                return this.pAR_SegmentField;
            }
            set
            {
                this.pAR_SegmentField = value;
            }
        }

        /// <remarks/>
        public IPT_Segment1 IPT_Segment
        {
            get
            {
                return this.iPT_SegmentField;
            }
            set
            {
                this.iPT_SegmentField = value;
            }
        }

        /// <remarks/>
        public CMR_Segment CMR_Segment
        {
            get
            {
                return this.cMR_SegmentField;
            }
            set
            {
                this.cMR_SegmentField = value;
            }
        }

        /// <remarks/>
        public LNK_Segment LNK_Segment
        {
            get
            {
                return this.lNK_SegmentField;
            }
            set
            {
                this.lNK_SegmentField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "WPI_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class WPI_Segment1
    {

        private string wONField;

        private string wDTField;

        private System.DateTime wODField;

        private System.DateTime wOEField;

        private double cTHField;

        private double cTYField;

        private double aTHField;

        private double aTCField;

        /// <remarks/>
        public string WON
        {
            get
            {
                return this.wONField;
            }
            set
            {
                this.wONField = value;
            }
        }

        /// <remarks/>
        public string WDT
        {
            get
            {
                return this.wDTField;
            }
            set
            {
                this.wDTField = value;
            }
        }

        /// <remarks/>
        public System.DateTime WOD
        {
            get
            {
                return this.wODField;
            }
            set
            {
                this.wODField = value;
            }
        }

        /// <remarks/>
        public System.DateTime WOE
        {
            get
            {
                return this.wOEField;
            }
            set
            {
                this.wOEField = value;
            }
        }

        /// <remarks/>
        public double CTH
        {
            get
            {
                return this.cTHField;
            }
            set
            {
                this.cTHField = value;
            }
        }

        /// <remarks/>
        public double CTY
        {
            get
            {
                return this.cTYField;
            }
            set
            {
                this.cTYField = value;
            }
        }

        /// <remarks/>
        public double ATH
        {
            get
            {
                return this.aTHField;
            }
            set
            {
                this.aTHField = value;
            }
        }

        /// <remarks/>
        public double ATC
        {
            get
            {
                return this.aTCField;
            }
            set
            {
                this.aTCField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "WorkPackageDetails", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class WorkPackageDetails1
    {

        private WPI_Segment1 wPI_SegmentField;

        private ScheduledMaintenanceDetails1[] scheduledMaintenanceDetailsField;

        /// <remarks/>
        public WPI_Segment1 WPI_Segment
        {
            get
            {
                return this.wPI_SegmentField;
            }
            set
            {
                this.wPI_SegmentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ScheduledMaintenanceDetails")]
        public ScheduledMaintenanceDetails1[] ScheduledMaintenanceDetails
        {
            get
            {
                return this.scheduledMaintenanceDetailsField;
            }
            set
            {
                this.scheduledMaintenanceDetailsField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "AID_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class AID_Segment1
    {

        private string mFNField;

        private string mFRField;

        private string aMCField;

        private string aINField;

        private string rEGField;

        private string oINField;

        /// <remarks/>
        public string MFN
        {
            get
            {
                return this.mFNField;
            }
            set
            {
                this.mFNField = value;
            }
        }

        /// <remarks/>
        public string MFR
        {
            get
            {
                return this.mFRField;
            }
            set
            {
                this.mFRField = value;
            }
        }

        /// <remarks/>
        public string AMC
        {
            get
            {
                return this.aMCField;
            }
            set
            {
                this.aMCField = value;
            }
        }

        /// <remarks/>
        public string AIN
        {
            get
            {
                return this.aINField;
            }
            set
            {
                this.aINField = value;
            }
        }

        /// <remarks/>
        public string REG
        {
            get
            {
                return this.rEGField;
            }
            set
            {
                this.rEGField = value;
            }
        }

        /// <remarks/>
        public string OIN
        {
            get
            {
                return this.oINField;
            }
            set
            {
                this.oINField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class ScheduledMaintenanceEvents
    {

        private AID_Segment1 aID_SegmentField;

        private WorkPackageDetails1[] workPackageDetailsField;

        /// <remarks/>
        public AID_Segment1 AID_Segment
        {
            get
            {
                return this.aID_SegmentField;
            }
            set
            {
                this.aID_SegmentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WorkPackageDetails")]
        public WorkPackageDetails1[] WorkPackageDetails
        {
            get
            {
                return this.workPackageDetailsField;
            }
            set
            {
                this.workPackageDetailsField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "HDR_Segment", Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class HDR_Segment1
    {

        private string cHGField;

        private string rOCField;

        private string rDTField;

        private string rSDField;

        private string rONField;

        /// <remarks/>
        public string CHG
        {
            get
            {
                return this.cHGField;
            }
            set
            {
                this.cHGField = value;
            }
        }

        /// <remarks/>
        public string ROC
        {
            get
            {
                return this.rOCField;
            }
            set
            {
                this.rOCField = value;
            }
        }

        /// <remarks/>
        public string RDT
        {
            get
            {
                return this.rDTField;
            }
            set
            {
                this.rDTField = value;
            }
        }

        /// <remarks/>
        public string RSD
        {
            get
            {
                return this.rSDField;
            }
            set
            {
                this.rSDField = value;
            }
        }

        /// <remarks/>
        public string RON
        {
            get
            {
                return this.rONField;
            }
            set
            {
                this.rONField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://campsys.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class ScheduledMaintenance
    {

        private HDR_Segment1 hDR_SegmentField;

        private ScheduledMaintenanceEvents[] scheduledMaintenanceEventsField;

        /// <remarks/>
        public HDR_Segment1 HDR_Segment
        {
            get
            {
                return this.hDR_SegmentField;
            }
            set
            {
                this.hDR_SegmentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ScheduledMaintenanceEvents")]
        public ScheduledMaintenanceEvents[] ScheduledMaintenanceEvents
        {
            get
            {
                return this.scheduledMaintenanceEventsField;
            }
            set
            {
                this.scheduledMaintenanceEventsField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://campsystems.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class LINK_Segment
    {

        private string oEIField;

        private string mTNField;

        /// <remarks/>
        public string OEI
        {
            get
            {
                return this.oEIField;
            }
            set
            {
                this.oEIField = value;
            }
        }

        /// <remarks/>
        public string MTN
        {
            get
            {
                return this.mTNField;
            }
            set
            {
                this.mTNField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://campsystems.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    public class IAT_Segment
    {

        private string tRFField;

        private double oTTField;

        private double oPCField;

        private double oDTField;

        /// <remarks/>
        public string TRF
        {
            get
            {
                return this.tRFField;
            }
            set
            {
                this.tRFField = value;
            }
        }

        /// <remarks/>
        public double OTT
        {
            get
            {
                return this.oTTField;
            }
            set
            {
                this.oTTField = value;
            }
        }

        /// <remarks/>
        public double OPC
        {
            get
            {
                return this.oPCField;
            }
            set
            {
                this.oPCField = value;
            }
        }

        /// <remarks/>
        public double ODT
        {
            get
            {
                return this.oDTField;
            }
            set
            {
                this.oDTField = value;
            }
        }
    }
}
