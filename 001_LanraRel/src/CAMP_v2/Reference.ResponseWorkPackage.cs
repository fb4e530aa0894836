namespace LanraRel.CAMP_v2 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="WPI_Segment", Namespace="http://campsysResponse.com")]
    public class WPI_Segment2 {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="WorkPackageDetails", Namespace="http://campsysResponse.com")]
    public class WorkPackageDetails2 {
        
        private WPI_Segment2 wPI_SegmentField;
        
        private ScheduledMaintenanceDetails2[] scheduledMaintenanceDetailsField;
        
        /// <remarks/>
        public WPI_Segment2 WPI_Segment {
            get {
                return this.wPI_SegmentField;
            }
            set {
                this.wPI_SegmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ScheduledMaintenanceDetails")]
        public ScheduledMaintenanceDetails2[] ScheduledMaintenanceDetails {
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AID_Segment", Namespace="http://campsysResponse.com")]
    public class AID_Segment2 {
        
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
}
