/*
 * Works out which licensed features are enabled by comparing serial strings stored in the company
 * record with values that SerialNumbers computes from the company's name, city, support end date
 * and licence counts. An instance is built either from a connection string, in which case Load
 * creates and loads its own CompanyInfo, or from an already loaded CompanyInfo plus a startup path
 * whose config file supplies the connection string. Load must run before the read-only properties
 * mean anything. It sets a maintenance flag first and checks the per-feature serials only when
 * that flag holds, and ProXL licences pull per-location data through Load_ProXL_Info. The static
 * helpers repeat single checks straight from the database and never touch instance state.
 */
using System;
using System.Data;

using CalvaTia;

namespace LanraRel.Config
{
    public class VersionPermissions
    {
        string dbString;
        /// <summary>
        /// Feature flags filled in by Load; on a first call they start false, and any flag that
        /// Load does not reach keeps its earlier value.
        /// </summary>
        bool bIsMaint, bIsRO, bIsSch, bIsOTC, bIsProX, bIsProXL, bIsMultiComp, bIsIntegLog, bIsAccountingMSFT, bDidEnterMSFTNumber;
        bool bIsTimeClock, bIsFingerPrint, bIsLineServices;
        int iNumUsers, iNumMLocs, iNumMComp;
        /// <summary>
        /// True only after the CompanyInfo constructor; Load then uses the supplied object as it is
        /// instead of creating and loading its own.
        /// </summary>
        bool UseOpenClass;
        CompanyInfo myComp;
        DateTime dSupportEnds;
        /// <summary>
        /// Set from CompanyName before any validation, so MainCompanyName is filled even when the
        /// licence fields are incomplete.
        /// </summary>
        private string strCompanyInfo_MainName = "";

        public VersionPermissions(string ConnectionString)
        {
            dbString = ConnectionString;
        }
        public VersionPermissions(CompanyInfo myObj, string ApplicationStartupPath)
        {
            UseOpenClass = true;
            myComp = myObj;
            // The config file is read here only for its connection string, which Load_ProXL_Info
            // later needs for location lookups.
            ConfigFile cf = new ConfigFile(ApplicationStartupPath);
            cf.LoadInfo();
            dbString = cf.ConnectionString;
        }

        /// <summary>
        /// Disposes the held CompanyInfo, whether Load created it or it was handed to the
        /// constructor.
        /// </summary>
        public void DisposeEverything()
        {
            if (myComp != null)
            {
                myComp.DisposeEverything();
            }
        }

        public void Load()
        {
            // An empty location name is passed on; it matters only when the licence turns out to
            // be ProXL.
            Load("");
        }

        public void Load(string LocationLoggedInAs)
        {
            if (!UseOpenClass)
            {
                myComp = new CompanyInfo(dbString);
            }
            // Only ApplicationException is caught, which covers the failure thrown from
            // Load_ProXL_Info; other exceptions from loading or date parsing reach the caller.
            try
            {
                if (!UseOpenClass)
                {
                    myComp.Load();
                }
                strCompanyInfo_MainName = myComp.CompanyName;

                // Any blank field or a zero licence count ends Load here, so dSupportEnds, the
                // user count and every flag keep what they had, which on a first call is false, 0
                // and DateTime.MinValue.
                if (myComp.CompanyName.Length == 0 || myComp.City.Length == 0 || myComp.Support_end.Length == 0 || myComp.Licensed == 0 || myComp.Serial.Length == 0)
                {
                    return;
                }

                // The stored serial must equal the value SerialNumbers derives from name, city,
                // support end and licence count; only then is the user count taken from Licensed,
                // and every later feature check depends on this flag.
                if (myComp.Serial == SerialNumbers.SerialNumber(myComp.CompanyName, myComp.City, myComp.Support_end, myComp.Licensed.ToString()))
                {
                    bIsMaint = true;
                    iNumUsers = myComp.Licensed;
                }
                else
                {
                    bIsMaint = false;
                }

                // SET THIS TO FALSE IN CASE THEY DELETE THE SERIAL NUMBER SO IT WILL NOT LEAVE THE FLAG ON IN THEORY AFTER THE USER EDIT'S SECURITY INFORMATION
                bDidEnterMSFTNumber = false;

                // Convert.ToDateTime parses with the current culture, so a Support_end that does
                // not parse throws FormatException, which the catch at the end of Load does not
                // handle.
                if (myComp.Support_end == "") { dSupportEnds = Convert.ToDateTime("1/1/1900"); }
                else { dSupportEnds = Convert.ToDateTime(myComp.Support_end); }       

                // Feature serials are compared only for a valid maintenance serial; otherwise the
                // feature flags keep whatever values they had.
                if (bIsMaint)
                {
                    // Each feature check below hands SerialNumbers the same four inputs as the
                    // maintenance check and sets its flag from a plain string comparison.
                    if (myComp.Serial_RepairOrder == SerialNumbers.RepairOrders(myComp.CompanyName, myComp.City, myComp.Support_end, myComp.Licensed.ToString()))
                    {
                        bIsRO = true;
                    }
                    else
                    {
                        bIsRO = false;
                    }

                    if (myComp.Serial_Scheduler == SerialNumbers.Scheduler(myComp.CompanyName, myComp.City, myComp.Support_end, myComp.Licensed.ToString()))
                    {
                        bIsSch = true;
                    }
                    else
                    {
                        bIsSch = false;
                    }

                    if (myComp.Serial_OTC == SerialNumbers.OverTheCounter(myComp.CompanyName, myComp.City, myComp.Support_end, myComp.Licensed.ToString()))
                    {
                        bIsOTC = true;
                    }
                    else
                    {
                        bIsOTC = false;
                    }

                    if (myComp.Serial_TimeClock == SerialNumbers.TimeClock(myComp.CompanyName, myComp.City, myComp.Support_end, myComp.Licensed.ToString()))
                    {
                        bIsTimeClock = true;
                    }
                    else
                    {
                        bIsTimeClock = false;
                    }

                    if (myComp.Serial_FingerPrint == SerialNumbers.FingerPrint(myComp.CompanyName, myComp.City, myComp.Support_end, myComp.Licensed.ToString()))
                    {
                        bIsFingerPrint = true;
                    }
                    else
                    {
                        bIsFingerPrint = false;
                    }

                    if (myComp.Serial_LineServices == SerialNumbers.LineServices(myComp.CompanyName, myComp.City, myComp.Support_end, myComp.Licensed.ToString()))
                    {
                        bIsLineServices = true;
                    }
                    else
                    {
                        bIsLineServices = false;
                    }

                    // ProX also feeds the location count into the serial, and only a match copies
                    // MLocCompanies into iNumMLocs.
                    if (myComp.Serial_ProX == SerialNumbers.ProX_Main(myComp.CompanyName, myComp.City, myComp.Support_end, myComp.Licensed.ToString(), myComp.MLocCompanies.ToString()))
                    {
                        bIsProX = true;
                        iNumMLocs = myComp.MLocCompanies;
                    }
                    else
                    {
                        bIsProX = false;
                    }

                    // ProXL is checked after ProX and clears it, so a record whose serials match
                    // both is reported as ProXL only. Load_ProXL_Info throws ApplicationException
                    // when the location's own serial does not match; the catch at the end of Load
                    // swallows it, which skips the multi-company, integration and accounting
                    // checks for this call.
                    if (myComp.Serial_ProXL == SerialNumbers.ProXL_Main(myComp.CompanyName, myComp.City, myComp.Support_end, myComp.Licensed.ToString(), myComp.MLocCompanies.ToString()))
                    {
                        bIsProXL = true;
                        bIsProX = false;
                        iNumMLocs = myComp.MLocCompanies;
                        Load_ProXL_Info(LocationLoggedInAs);
                    }
                    else
                    {
                        bIsProXL = false;
                    }

                    // For ProXL the multi-company flag and count were already taken from the
                    // location record, so the company-wide extra-companies serial is consulted
                    // only otherwise; the city is not part of this serial.
                    if (!bIsProXL)
                    {
                        if (myComp.Serial_MultipleCompanies == SerialNumbers.MultiComp_Main(myComp.CompanyName, myComp.Support_end, myComp.Licensed.ToString(), myComp.Extra_Companies.ToString()))
                        {
                            bIsMultiComp = true;
                            iNumMComp = myComp.Extra_Companies;
                        }
                        else
                        {
                            bIsMultiComp = false;
                        }
                    }

                    // msgError only holds the stored serial for comparison; it carries no error
                    // text.
                    string msgError, calcSerial;
                    msgError = myComp.Serial_IntegrationLogging;
                    // The integration logging and accounting serials are derived from name and
                    // city alone, so they do not depend on the support date or licence count.
                    calcSerial = SerialNumbers.IntegrationLogging(myComp.CompanyName, myComp.City);
                    if (msgError == calcSerial)
                    {
                        bIsIntegLog = true;
                    }
                    else
                    {
                        bIsIntegLog = false;
                    }

                    msgError = myComp.Serial_GreatPlains;
                    calcSerial = SerialNumbers.GreatPlains_Alnevan(myComp.CompanyName, myComp.City);
                    if (msgError == calcSerial)
                    {
                        bIsAccountingMSFT = true;
                    }
                    else if (msgError == "")//demo version
                    {
                        bIsAccountingMSFT = true;
                    }
                    else
                    {
                        bIsAccountingMSFT = false;
                    }

                    // The blank case is told apart here. Example: a blank stored serial gives the
                    // integration flag true and this flag false; a wrong non-blank serial gives
                    // false and true.
                    if (msgError != "")
                    {
                        bDidEnterMSFTNumber = true;
                    }
                    else
                    {
                        bDidEnterMSFTNumber = false;
                    }
                }
            }
            catch (ApplicationException) { }
        }

        /// <summary>
        /// Loads the location named by the caller and validates its own serial, built from the
        /// company name, the location name, support end and licence count. A match then sets
        /// multiple-company access for this location from the location's extra-companies serial,
        /// resetting the count to 0 on a mismatch; a mismatch on the location serial throws
        /// ApplicationException "cfg101".
        /// </summary>
        private void Load_ProXL_Info(string LocationLoggedInAs)
        {
            Company_MLocations cml = new Company_MLocations(dbString);
            cml.Load(LocationLoggedInAs);

            if (cml.Serial == SerialNumbers.ProXXL_Individual(myComp.CompanyName, cml.Name, myComp.Support_end, myComp.Licensed.ToString()))
            {
                if (cml.Serial_ExtraCompanies == SerialNumbers.MultiComp_Main(cml.Name, myComp.Support_end, myComp.Licensed.ToString(), cml.Extra_Companies.ToString()))
                {
                    bIsMultiComp = true;
                    iNumMComp = cml.Extra_Companies;
                }
                else
                {
                    bIsMultiComp = false;
                    iNumMComp = 0;
                }
            }

            else
            {
                throw new ApplicationException("cfg101");
            }
        }

        private void ClearAll()
        {
            bIsMaint = false;
            bIsRO = false;
            bIsSch = false;
            bIsOTC = false;
            bIsFingerPrint = false;
            bIsProX = false;
            bIsProXL = false;
            bIsMultiComp = false;
            bIsIntegLog = false;
            bIsLineServices = false;
            bDidEnterMSFTNumber = false;
            iNumUsers = 0;
            iNumMComp = 0;
            iNumMLocs = 0;
        }

        /// <summary>
        /// Rebuilds CompanyInfo and the named location from the database and reports whether the
        /// location's serial matches; both loaded objects are disposed before returning.
        /// </summary>
        public static Boolean IsMLoc_Valid(string ConnectionString, string LocationName)
        {
            Boolean retVal = false;
            CompanyInfo Comp = new CompanyInfo(ConnectionString);
            Comp.Load();
            Company_MLocations cml = new Company_MLocations(ConnectionString);
            cml.Load(LocationName);
            if (cml.Serial == SerialNumbers.ProXXL_Individual(Comp.CompanyName, cml.Name, Comp.Support_end, Comp.Licensed.ToString()))
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }
            Comp.DisposeEverything();
            cml.DisposeEverything();
            return retVal;
        }

        /// <summary>
        /// Checks one extra company of a main company by comparing its stored serial with one built
        /// from the main company name, the wanted name and the support end date. The
        /// Company_MCompanies record is looked up with the name as passed, before any ProXL
        /// translation.
        /// </summary>
        public static Boolean IsMComp_Valid(string ConnectionString, string MainCompany, string CompanyNameWanted)
        {
            Company_MCompanies mc = new Company_MCompanies(ConnectionString);
            mc.Load(MainCompany, CompanyNameWanted);

            // IsProXL_Version loads CompanyInfo again; under ProXL the name passed in is treated
            // as a location and swapped for the owning company name before the serial is computed.
            if (IsProXL_Version(ConnectionString))
            {
                // WE KNOW IT IS A PROX + LOC SO FIND OUT WHICH IS WHICH
                MainCompany = Company_MLocations.GetCompanyNameFromLocName(ConnectionString, MainCompany);
            }

            CompanyInfo ci = new CompanyInfo(ConnectionString);
            ci.Load();
            if (mc.Serial == SerialNumbers.MultiComp_Individual(MainCompany, CompanyNameWanted, ci.Support_end))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Decides whether the given main company may have extra companies: under ProXL the
        /// per-location extra-companies serial is checked, otherwise the company-wide one, matching
        /// the two branches in Load.
        /// </summary>
        public static Boolean IsMComp_MainCompany(string ConnectionString, string MainCompanyName, Boolean IsProXL)
        {
            CompanyInfo cMCInfo = new CompanyInfo(ConnectionString);
            cMCInfo.Load();

            if (IsProXL)
            {
                Company_MLocations cml = new Company_MLocations(ConnectionString);
                cml.Load(MainCompanyName);
                if (cml.Serial_ExtraCompanies == SerialNumbers.MultiComp_Main(cml.Name, cMCInfo.Support_end, cMCInfo.Licensed.ToString(), cml.Extra_Companies.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (cMCInfo.Serial_MultipleCompanies == SerialNumbers.MultiComp_Main(cMCInfo.CompanyName, cMCInfo.Support_end, cMCInfo.Licensed.ToString(), cMCInfo.Extra_Companies.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// True when either the ProX or the ProXL serial matches; unlike Load, no maintenance check
        /// comes first.
        /// </summary>
        public static Boolean IsMultipleLocationVersion(string ConnectionString)
        {
            CompanyInfo Comp = new CompanyInfo(ConnectionString);
            Comp.Load();

            if (Comp.Serial_ProX == 
                SerialNumbers.ProX_Main(Comp.CompanyName, 
                    Comp.City, Comp.Support_end, Comp.Licensed.ToString(), 
                    Comp.MLocCompanies.ToString()) 
                || 
                Comp.Serial_ProXL == 
                SerialNumbers.ProXL_Main(Comp.CompanyName, 
                    Comp.City, Comp.Support_end, Comp.Licensed.ToString(), 
                    Comp.MLocCompanies.ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same ProXL comparison as Load, done on a freshly loaded CompanyInfo without the
        /// maintenance gate.
        /// </summary>
        public static Boolean IsProXL_Version(string ConnectionString)
        {
            CompanyInfo Comp = new CompanyInfo(ConnectionString);
            Comp.Load();

            if (Comp.Serial_ProXL == 
                SerialNumbers.ProXL_Main(Comp.CompanyName, Comp.City, 
                    Comp.Support_end, Comp.Licensed.ToString(), 
                    Comp.MLocCompanies.ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads name, city and logging serial with a direct query instead of CompanyInfo and
        /// compares them case-insensitively, unlike the exact match in Load. A blank stored serial
        /// is rejected explicitly, and an empty Company table gives false.
        /// </summary>
        public static Boolean HasIntegrationLog_Version(string ConnectionString)
        {
            Boolean retVal = false;
            DataTable dtComp = CalvaTia.Data.AccessSP.Manual_Query_DataSet(ConnectionString, "SELECT TOP 1 name, city, serial_logging FROM Company", null).Tables[0];
            if (dtComp.Rows.Count > 0)
            {
                string strName = dtComp.Rows[0][0].ToString();
                string strCity = dtComp.Rows[0][1].ToString();
                string strSerial_Log = dtComp.Rows[0][2].ToString();

                if (strSerial_Log.ToLower() == SerialNumbers.IntegrationLogging(strName, strCity).ToLower() && strSerial_Log != "")
                {
                    retVal |= true;
                }
            }
            return retVal;
        }

        public Boolean IsMaintenance
        {
            get { return bIsMaint; }
        }
        public Boolean IsRepairOrder
        {
            get { return bIsRO; }
        }
        public Boolean IsOTC
        {
            get { return bIsOTC; }
        }
        public Boolean IsFingerPrint
        {
            get { return bIsFingerPrint; }
        }
        public Boolean IsLineServices
        {
            get { return bIsLineServices; }
        }
        public Boolean IsTimeClock
        {
            get { return bIsTimeClock; }
        }
        public Boolean IsScheduler
        {
            get { return bIsSch; }
        }
        public Boolean IsProX
        {
            get { return bIsProX; }
        }
        public Boolean IsProXL
        {
            get { return bIsProXL; }
        }
        public Boolean IsIntegrationLogging
        {
            get { return bIsIntegLog; }
        }
        public Boolean IsMicrosoftAccountingIntegration
        {
            get { return bIsAccountingMSFT; }
        }
        public Boolean IsMicrosoftAccountingIntegration_DidEnterNumberInPrefs
        {
            get { return bDidEnterMSFTNumber; }
        }
        public Boolean IsMultipleCompanies
        {
            get { return bIsMultiComp; }
        }
        /// <summary>
        /// Set only when the maintenance serial matches; otherwise it keeps its earlier value, 0 on
        /// a first Load.
        /// </summary>
        public int NumberLicensed
        {
            get { return iNumUsers; }
        }
        public int NumberMCompanies
        {
            get { return iNumMComp; }
        }
        public int NumberProXXL_Locations
        {
            get { return iNumMLocs; }
        }
        public string MainCompanyName
        {
            get { return strCompanyInfo_MainName; }
        }
        /// <summary>
        /// DateTime.MinValue until Load gets past the field check.
        /// </summary>
        public DateTime SupportEnds
        {
            get { return dSupportEnds; }
        }
    }
}
