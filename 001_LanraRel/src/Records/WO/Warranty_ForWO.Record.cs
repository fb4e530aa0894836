/*
 * Wraps one row of the WO_Warranty_ForWO table, the warranty company attached to a work order. The
 * row is held in a DataSet filled by stored procedures through a reused SqlDataAdapter. LoadInfo
 * selects the row either by its id or by work order id plus company name, and through AddNew can
 * insert a blank row, optionally seeded from a Warranty record of the same name. The public
 * properties read row 0 with blank or zero defaults, and their setters write row 0 and set
 * IsDirty. SaveInfo sends the changes back through a SqlCommandBuilder, stamps the last-modified
 * columns, takes a new key from statics shared on EBisGeneral_Record, converts item currency when
 * Currency changed, and raises the Inserted, Updated or Deleted event.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LanraRel.Records;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{
public partial class Warranty_ForWO : EBisGeneral_Record
{
    /// <summary>
    /// Table name handed to the static EBisGeneral_Record.TableNameForPKeyGet only while an insert
    /// is being saved; DisposeEverything clears it.
    /// </summary>
    private string tblName;
    /// <summary>
    /// These four events are invoked without a null check; SaveInfo and LoadInfo catch the
    /// exception a missing handler throws, so subscribing to any of them is optional.
    /// </summary>
    public event InsertedRecord Inserted_Record;
    public event UpdatedRecord Updated_Record;
    public event DeletedRecord Deleted_Record;
    public event LoadedRecord Loaded_Record;

    /// <summary>
    /// Currency as it stood after the last load or the last save that converted it; SaveInfo
    /// compares it with Currency to decide whether the work order's items need converting.
    /// </summary>
    private string strPrevCurrency = "";

    /// <summary>
    /// dbString is a static on EBisGeneral_Record, so setting it here changes the connection
    /// string for every record object that reads it.
    /// </summary>
    public Warranty_ForWO(string ConnectionString, string UserName)
    {
      ds = new DataSet();
      EBisGeneral_Record.dbString = ConnectionString;
      // SaveInfo later writes the base field lngUserID into last_user.
      Set_UserID(UserName);
      tblName = "WO_Warranty_ForWO";
      // The two handlers give the base class a way to reload this record by its primary key and to
      // save it, through ReloadInfo_ForForceSave and SaveInfo_ForForceSave.
      ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
      SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);
    }
    public void DisposeEverything()
    {
      tblName = "";
      tblName = null;
      Dispose_Everything();
    }

    private void ReloadInfoForForceSave()
    {
      // Reloads by the id already in row 0; if nothing is loaded PrimaryKey is 0.
      Load(PrimaryKey);
    }
    private void SaveInfoForForceSave()
    {
      SaveInfo();
    }

    /// <summary>
    /// Selects by id only and never creates a row; FoundRecord tells whether a row came back.
    /// </summary>
    public void Load(long Warranty_ID)
    {
      LoadInfo(Warranty_ID,false,0,"",false);
    }
    /// <summary>
    /// Selects by work order and company name without creating a row, even when none exists.
    /// </summary>
    public void Load(long WO_Overview_ID, string WarrantyCompanyName)
    {
      LoadInfo(0,false,WO_Overview_ID,WarrantyCompanyName,false);
    }
    /// <summary>
    /// Shared path for both Load overloads and AddNew. CreateRecord is true only from AddNew;
    /// DoNotAutoDuplicate stops copying defaults from the Warranty record when a row is created.
    /// </summary>
    private void LoadInfo(long Warranty_ID, bool CreateRecord, long WO_Overview_ID, 
                             string warrantycompanyname, bool DoNotAutoDuplicate)
    {
      // Pending edits to the current row are saved before switching records, and the DataSet is
      // cleared so Fill does not add the new rows beside the old ones.
      if(base.IsLoaded)
      {
        SaveInfo(); //takes care of update if not saved
        ds.Clear();
      }
      JustLoadedRecord();

      // The adapter is built once per object and kept. On later loads its old parameters are
      // cleared so the next procedure gets only its own; the empty command text is set just below.
      if (da == null)
      {
         da = new SqlDataAdapter("",EBisGeneral_Record.dbString);
      }
      else
      {
         da.SelectCommand.Parameters.Clear();
      }
      da.SelectCommand.CommandType = CommandType.StoredProcedure;
      // A positive work order id and a non-empty name pick the lookup by both, and Warranty_ID is
      // then ignored. For example Load(55, "Acme") runs the SelectFID procedure, while Load(12)
      // runs SelectByID with @id = 12.
      if(WO_Overview_ID > 0 && warrantycompanyname != "")
      {
        da.SelectCommand.CommandText = "WO_Warranty_ForWO_SelectFID";
        da.SelectCommand.Parameters.Add("@wo_overview_id", WO_Overview_ID);
        da.SelectCommand.Parameters.Add("@name", warrantycompanyname);
      }
      else
      {
        da.SelectCommand.CommandText = "WO_Warranty_ForWO_SelectByID";
        da.SelectCommand.Parameters.Add("@id", Warranty_ID);
      }

      // The result lands in ds.Tables[0], which every property reads from.
      da.Fill(ds);
      base.IsLoaded = true;

      if (ds.Tables[0].Rows.Count == 0)
      {
        // A row is only created when called from AddNew with a valid work order id and name; a
        // plain Load that finds nothing just reports FoundRecord = false.
        if(CreateRecord && WO_Overview_ID > 0 && warrantycompanyname != "")
        {
          SetFieldtoBlank SetField = new SetFieldtoBlank();
          DataRow newRow = ds.Tables[0].NewRow();
          int jx=0; int count = ds.Tables[0].Columns.Count;
          // Starts at column index 1, so column 0 is left as NewRow made it and every other column
          // gets a blank value from SetFieldtoBlank.
          for(jx=1;jx<count;jx++)
          {
            SetField.SetField(ds,newRow,jx);
          }
          // Set after the blanking loop so the loop cannot overwrite the work order id and company
          // name.
          newRow["fid"] = WO_Overview_ID; //set foreign key
          newRow["name"] = warrantycompanyname; //set foreign key
          ds.Tables[0].Rows.Add(newRow);

          if(DoNotAutoDuplicate == false)
          {
            //try to get a default warranty and copy it
            Warranty WarrantySearch 
                           = new Warranty(EBisGeneral_Record.dbString,"");
            WarrantySearch.Load(warrantycompanyname);
            if(WarrantySearch.DidFindRecord == true)
            {
              DataTable dt = WarrantySearch.GetActualDataTable();
              CalvaTia.Data.CopyDataTable_Row.CopyData(dt.Rows[0],ds.Tables[0].Rows[0],
                                   "id","fid","server_location","username","password");
            }
          }

          // Marking the row dirty and as an insert makes the SaveInfo call take the insert path,
          // so the new row is in the database and has its id before LoadInfo continues.
          IsDirty = true;
          WillInsert = true;
          SaveInfo();
          FoundRecord = true;
          DidAdd = true;
        }
        else
        {
          // With no row, the getters return blank, zero or false, while the setters index Rows[0]
          // and so throw until a row is loaded.
          FoundRecord = false;
        }
      }
      else
      {
        FoundRecord = true;
      }
      // Cleared here because the property setters used while building a new row set IsDirty.
      // loadedValue keeps the key for CancelUpdate, and strPrevCurrency becomes the baseline for
      // the next currency comparison.
      base.IsDirty = false;
      base.loadedValue = PrimaryKey;
      strPrevCurrency = Currency;

	  // Listeners are told a record is loaded; any exception from them, including no subscriber,
	  // is swallowed.
	  try
	  {
	      Loaded_Record();
	  }
	  catch (System.Exception)
	  {
	      //nothing
	  }
    }

    /// <summary>
    /// Writes the DataSet back only when IsDirty is set; insert, update or delete is chosen by
    /// WillInsert, WillDelete and the row state.
    /// </summary>
    public void SaveInfo()
    {
      if(base.IsDirty == true)
      {
        // A row marked for deletion cannot have fields written (DataRow throws for a deleted row),
        // so the stamps are skipped on delete and on an empty table.
        if(WillDelete == false && ds.Tables[0].Rows.Count > 0)
        {
          Last_Modified = DateTime.Now;
          Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
          Last_Modified_User = lngUserID;
        }
        bool boolAccept = false;
        // The builder makes the adapter's insert, update and delete commands on demand; it is
        // disposed at the end of every save.
        SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(da);
        if(base.WillInsert == true)
        {
          // TableNameForPKeyGet, cn and NewPKeyVal are statics on EBisGeneral_Record shared by
          // every record object, and OnRowUpdated is attached only for this insert.
          EBisGeneral_Record.TableNameForPKeyGet = tblName;
          da.RowUpdated += 
                 new SqlRowUpdatedEventHandler(OnRowUpdated);
          EBisGeneral_Record.cn = cmdBuilder.GetUpdateCommand().Connection;
        }

        // GetChanges returns null when nothing in the DataSet changed; then no command runs, no
        // event is raised, and IsDirty is still cleared below.
        DataSet DSET = ds.GetChanges();
        if(DSET != null)
        {
          // Set before the update, so the event block below also runs after a concurrency error
          // that is handled by ForceSave.
          boolAccept = true;
          try
          {
           da.Update(DSET);
           DidSave = true;
           if(base.WillInsert == true)
           {
             // The new id is written before AcceptChanges, so the row holds its database key and
             // AcceptChanges then marks it unchanged instead of modified.
             ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
           }
           ds.AcceptChanges();

           //convert currency
           if(WillDelete == false && strPrevCurrency != Currency)
           {
             ConvertCurrency_ForAllItems(EBisGeneral_Record.dbString,CompanyName,
                   ForeignID_WO_Overview_ID,strPrevCurrency,Currency);
             strPrevCurrency = Currency;
           }
          }
          catch (DBConcurrencyException e)
          {
            // The error is told apart by the adapter's message text. An update that touched no row
            // calls ForceSave, a failed delete throws "db669", and anything else is rethrown with
            // message and stack trace.
            base.IsDirty=false;
            //Some sort of concurrency error; record doesn't exist anymore, so 
            //   let the user know is necessary
  	        if (e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
  	        {
              this.ForceSave();
  	        }
  	        else if(e.Message.IndexOf("DeleteCommand") >= 0)
  	        {
  	          //means tried to delete again -> ok since always let delete when record doesn't exist
  	          throw new ApplicationException("db669");
  	        }
  	        else
  	        {
  	          throw new ApplicationException("Error Saving Record\r\n" + e.Message + 
                "\r\n" + e.StackTrace);
  	        }
          }

        }
        // Only one of the three events is raised per save, chosen in the order insert, delete,
        // update.
        if(boolAccept == true)
        {
          if(base.WillInsert == true)
          {
            // Removing a new delegate instance works because delegate removal matches on target
            // and method. The static connection is closed and the insert flags are flipped so the
            // next save is an update.
            da.RowUpdated -= 
                     new SqlRowUpdatedEventHandler(OnRowUpdated);
            EBisGeneral_Record.cn.Close();
            WillInsert = false;
            base.DidInsert = true;
            try
            {
              Inserted_Record(EBisGeneral_Record.NewPKeyVal);
            }
            catch (NullReferenceException)
            {
              //ignore if no one needs to know
            }
          }
          else if(WillDelete == true)
          {
            WillDelete = false;
            try
            {
              // NewPKeyVal still holds the id that Delete stored before marking the row deleted.
              Deleted_Record(EBisGeneral_Record.NewPKeyVal);
            }
            catch (NullReferenceException)
            {
              //ignore if no one needs to know
            }
          }
          else
          {
            try
            {
              // The id is read from row 0, which after AcceptChanges is the saved row.
              Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
            }
            catch (NullReferenceException)
            {
              //ignore if no one needs to know
            }
          }
        }

        cmdBuilder.Dispose();
        cmdBuilder = null;
        if(DSET != null)
        {
          DSET.Dispose();
          DSET = null;
        }
        // Cleared in every case, including when GetChanges found nothing to send.
        base.IsDirty = false;
      }
    }
    /// <summary>
    /// Creates the row with defaults copied from the Warranty record of the same name when one
    /// exists.
    /// </summary>
    public void AddNew(long WO_Overview_ID, string warrantycompanyname)
    {
      AddNew(WO_Overview_ID,warrantycompanyname,false);
    }
    public void AddNew(long WO_Overview_ID, string warrantycompanyname, bool DoNotAutoDuplicate)
    {
      // Does nothing for a work order id of 0 or less or an empty name. If a row for this work
      // order and name already exists, LoadInfo just loads it and no second row is added.
      if(WO_Overview_ID > 0 && warrantycompanyname != "")
      {
        LoadInfo(0,true,WO_Overview_ID,warrantycompanyname,DoNotAutoDuplicate);
      }
    }

    public void Delete()
    {
      // The id is read before Rows[0].Delete(), because a deleted row's current values can no
      // longer be read; the local copy is passed to DidDeleteRecord after saving. Needs a loaded
      // row, since Rows[0] throws on an empty table.
      EBisGeneral_Record.NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
      long Old_PrimaryKey = EBisGeneral_Record.NewPKeyVal;
      base.DidInsert = false;
      WillInsert = false;
      WillDelete = true;
      ds.Tables[0].Rows[0].Delete();
      base.IsDirty = true;
      SaveInfo();
      base.IsDirty = false;
      this.DidDeleteRecord(Old_PrimaryKey);
    }
    public void CancelUpdate()
    {
      // Clearing IsDirty first stops LoadInfo from saving the pending edits before reloading, so
      // they are discarded and the row is reread by loadedValue.
      base.IsDirty = false;
      Load(loadedValue);
    }

    /// <summary>
    /// Returns 0 when nothing is loaded. A null fid makes Convert.ToInt64 throw
    /// InvalidCastException, so 0 is written back into the row and returned; that write does not
    /// set IsDirty.
    /// </summary>
    public long ForeignID_WO_Overview_ID
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return 0;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return 0;
            }
            else
            { 
              return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["fid"] = 0;
          return 0;
        }
      }
      set
      {
        // The setters share one pattern: "ui100" when the record is locked, "ui101" when the value
        // is too long, "ui102" when IsNumeric rejects a number, and all need a loaded row.
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(base.IsNumeric(value) == false)
        {
          throw new ApplicationException("ui102");
        }
        ds.Tables[0].Rows[0]["fid"] = value;
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// Also the key used to find the master Warranty record when a row is created and in
    /// ReloadInfoFromMainDB.
    /// </summary>
    public string CompanyName
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["name"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        // Length is checked before trimming, so at most 49 characters pass; a 48-character name
        // with two trailing spaces is rejected even though it would store as 48. A null value
        // throws on Length.
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["name"] = value.Trim();
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// Changing this makes the next SaveInfo call ConvertCurrency_ForAllItems with the old and new
    /// values.
    /// </summary>
    public string Currency
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["currency"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["currency"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Terms
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["terms"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["terms"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string TaxID
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["tax_id"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["tax_id"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Contact
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["contact"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["contact"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Customer_ID
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["cust_id"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["cust_id"] = value.Trim();
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// Address, Address2 and Web allow up to 99 characters instead of 49.
    /// </summary>
    public string Address
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["address"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 100)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["address"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Address2
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["address2"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 100)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["address2"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string City
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["city"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["city"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string State
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["state"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["state"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Zip
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["zip"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["zip"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Country
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["country"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["country"] = value.Trim();
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// A null column makes Convert.ToBoolean throw InvalidCastException, so false is written back
    /// into the row and returned, without setting IsDirty; the other boolean and number getters do
    /// the same.
    /// </summary>
    public bool Country_Show
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return false;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return false;
            }
            else
            { 
              return Convert.ToBoolean(ds.Tables[0].Rows[0]["country_show"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["country_show"] = false;
          return false;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        ds.Tables[0].Rows[0]["country_show"] = value;
        base.IsDirty = true;
      }
    }
    public string Phone
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["phone"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["phone"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Phone_Alternate
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["phone_alt"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["phone_alt"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Fax
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["fax"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["fax"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Email
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["email"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["email"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Web
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["web"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 100)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["web"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public string Notes
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["notes"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        // The same untrimmed length rule with a much larger limit.
        if(value.Length >= 1073741823)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["notes"] = value.Trim();
        base.IsDirty = true;
      }
    }
    public bool Taxable
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return false;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return false;
            }
            else
            { 
              return Convert.ToBoolean(ds.Tables[0].Rows[0]["taxable"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["taxable"] = false;
          return false;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        ds.Tables[0].Rows[0]["taxable"] = value;
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// A blank stored value is replaced by "Standard" through the setter, so merely reading it can
    /// set IsDirty or throw "ui100" on a locked record.
    /// </summary>
    public string Tax_Method
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            string retval = ds.Tables[0].Rows[0]["tax_method"].ToString();
            if(retval == "")
            {
              Tax_Method = "Standard";
              // Reads again after the write; the stored value is no longer blank, so the getter
              // returns through the other branch.
              return Tax_Method;
            }
            else
            {
              return retval;
            }
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["tax_method"] = value.Trim();
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// Tax_Rate, Tax_Above, Tax_Below and Tax_Breakoff read 0 for a missing row or a null value,
    /// writing 0 back in the null case.
    /// </summary>
    public double Tax_Rate
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return 0;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return 0;
            }
            else
            { 
              return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_rate"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["tax_rate"] = 0;
          return 0;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(base.IsNumeric(value) == false)
        {
          throw new ApplicationException("ui102");
        }
        ds.Tables[0].Rows[0]["tax_rate"] = value;
        base.IsDirty = true;
      }
    }
    public double Tax_Above
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return 0;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return 0;
            }
            else
            { 
              return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_above"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["tax_above"] = 0;
          return 0;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(base.IsNumeric(value) == false)
        {
          throw new ApplicationException("ui102");
        }
        ds.Tables[0].Rows[0]["tax_above"] = value;
        base.IsDirty = true;
      }
    }
    public double Tax_Below
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return 0;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return 0;
            }
            else
            { 
              return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_below"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["tax_below"] = 0;
          return 0;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(base.IsNumeric(value) == false)
        {
          throw new ApplicationException("ui102");
        }
        ds.Tables[0].Rows[0]["tax_below"] = value;
        base.IsDirty = true;
      }
    }
    public double Tax_Breakoff
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return 0;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return 0;
            }
            else
            { 
              return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_break"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["tax_break"] = 0;
          return 0;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(base.IsNumeric(value) == false)
        {
          throw new ApplicationException("ui102");
        }
        ds.Tables[0].Rows[0]["tax_break"] = value;
        base.IsDirty = true;
      }
    }
    public bool Tax_BillCustomer
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return false;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return false;
            }
            else
            { 
              return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_bill_customer"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["tax_bill_customer"] = false;
          return false;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        ds.Tables[0].Rows[0]["tax_bill_customer"] = value;
        base.IsDirty = true;
      }
    }
    public bool Pays_Labor
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return false;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return false;
            }
            else
            { 
              return Convert.ToBoolean(ds.Tables[0].Rows[0]["pays_labor"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["pays_labor"] = false;
          return false;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        ds.Tables[0].Rows[0]["pays_labor"] = value;
        base.IsDirty = true;
      }
    }
    public bool Pays_Parts
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return false;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return false;
            }
            else
            { 
              return Convert.ToBoolean(ds.Tables[0].Rows[0]["pays_parts"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["pays_parts"] = false;
          return false;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        ds.Tables[0].Rows[0]["pays_parts"] = value;
        base.IsDirty = true;
      }
    }
    public bool Pays_Ship
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return false;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return false;
            }
            else
            { 
              return Convert.ToBoolean(ds.Tables[0].Rows[0]["pays_ship"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["pays_ship"] = false;
          return false;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        ds.Tables[0].Rows[0]["pays_ship"] = value;
        base.IsDirty = true;
      }
    }

    /// <summary>
    /// Stored as text in part_price_scheme and converted by the two methods of the other partial
    /// file; any unrecognised or blank text reads as RegularPricing.
    /// </summary>
    public Warranty_PartPriceScheme Part_Pricing_Scheme
    {
      get
      {
        return PartPriceScheme_ConvertToEnum(Part_Price_Scheme);
      }
      set
      {
        Part_Price_Scheme = PartPriceScheme_ConvertToStr(value);
      }
    }
    /// <summary>
    /// Private so callers go through the enum property, which only produces the four known strings.
    /// </summary>
    private string Part_Price_Scheme
    {
      get
      {
        if(ds.Tables.Count == 0) 
        { 
          return "";
        }
        else
        {
          if(ds.Tables[0].Rows.Count == 0)
          {
            return "";
          }
          else
          { 
            return ds.Tables[0].Rows[0]["part_price_scheme"].ToString();
          }
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(value.Length >= 50)
        {
          throw new ApplicationException("ui101");
        }
        ds.Tables[0].Rows[0]["part_price_scheme"] = value.Trim();
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// Stored in the part_overcost column.
    /// </summary>
    public double Part_OverCostPercent
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return 0;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return 0;
            }
            else
            { 
              return Convert.ToDouble(ds.Tables[0].Rows[0]["part_overcost"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["part_overcost"] = 0;
          return 0;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(base.IsNumeric(value) == false)
        {
          throw new ApplicationException("ui102");
        }
        ds.Tables[0].Rows[0]["part_overcost"] = value;
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// Stored in labor_use_spec_rate; the rate itself is Labor_Specific_Rate.
    /// </summary>
    public bool Labor_Specific_Rate_Use
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return false;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return false;
            }
            else
            { 
              return Convert.ToBoolean(ds.Tables[0].Rows[0]["labor_use_spec_rate"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["labor_use_spec_rate"] = false;
          return false;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        ds.Tables[0].Rows[0]["labor_use_spec_rate"] = value;
        base.IsDirty = true;
      }
    }
    public double Labor_Specific_Rate
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return 0;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return 0;
            }
            else
            { 
              return Convert.ToDouble(ds.Tables[0].Rows[0]["labor_rate"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["labor_rate"] = 0;
          return 0;
        }
      }
      set
      {
        if(base.IsLocked == true)
        {
          throw new ApplicationException("ui100");
        }
        if(base.IsNumeric(value) == false)
        {
          throw new ApplicationException("ui102");
        }
        ds.Tables[0].Rows[0]["labor_rate"] = value;
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// Needs a loaded row with a non-null value: there is no empty-table guard, and a null value
    /// makes Convert.ToDateTime throw uncaught.
    /// </summary>
    public DateTime Last_Modified
    {
      get
      {
        return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
      }
      // No lock check here or on the other two last-modified setters, so SaveInfo can stamp them
      // on any record.
      set
      {
        ds.Tables[0].Rows[0]["last_modified"] = value;
        base.IsDirty = true;
      }
    }
    public long Last_Modified_User
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return 0;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return 0;
            }
            else
            { 
              return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["last_user"] = 0;
          return 0;
        }
      }
      set
      {
        // The only check is IsNumeric; SaveInfo sets this from lngUserID.
        if(base.IsNumeric(value) == false)
        {
          throw new ApplicationException("ui102");
        }
        ds.Tables[0].Rows[0]["last_user"] = value;
        base.IsDirty = true;
      }
    }
    public int Last_Modified_Program
    {
      get
      {
        try
        {
          if(ds.Tables.Count == 0) 
          { 
            return 0;
          }
          else
          {
            if(ds.Tables[0].Rows.Count == 0)
            {
              return 0;
            }
            else
            { 
              return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
            }
          }
        }
        catch (InvalidCastException)
        {
          ds.Tables[0].Rows[0]["last_program"] = 0;
          return 0;
        }
      }
      set
      {
        if(base.IsNumeric(value) == false)
        {
          throw new ApplicationException("ui102");
        }
        ds.Tables[0].Rows[0]["last_program"] = value;
        base.IsDirty = true;
      }
    }
    /// <summary>
    /// Read-only; 0 when nothing is loaded, the table has no row, or id is null, and nothing is
    /// written back.
    /// </summary>
    public long PrimaryKey
    {
       get 
       {
          try 
          {
            if(ds.Tables.Count == 0) 
            { 
              return 0;
            }
            else
            {
              if(ds.Tables[0].Rows.Count == 0)
              {
                return 0;
              }
              else
              { 
                 return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
              }
            }
          }
          catch (InvalidCastException)
          {
            return 0;
          }
       }
    }
    /// <summary>
    /// Copies the master Warranty record with the same CompanyName over the current row with
    /// CopyData_IgnoreErrors, passing "id", "fid" and three empty names, then saves and raises
    /// Loaded_Record. When no master record matches, the row is left unchanged. Needs a loaded row.
    /// </summary>
    public void ReloadInfoFromMainDB()
    {
      Warranty WarrantySearch 
                     = new Warranty(EBisGeneral_Record.dbString,"");
      WarrantySearch.Load(CompanyName);
      if(WarrantySearch.DidFindRecord == true)
      {
        DataTable dt = WarrantySearch.GetActualDataTable();
        CalvaTia.Data.CopyDataTable_Row.CopyData_IgnoreErrors(dt.Rows[0],ds.Tables[0].Rows[0],
                             "id","fid","","","");
        IsDirty = true;
        SaveInfo();

	    try
	    {
	      Loaded_Record();
	    }
	    catch (System.Exception)
	    {
	      //nothing
	    }
      }
      WarrantySearch.DisposeEverything();
      WarrantySearch = null;
    }


    /// <summary>
    /// Each static helper builds its own SqlCommand, hands it with a procedure name to AccessSP,
    /// and disposes the command; none uses the record's adapter or DataSet.
    /// </summary>
    public static DataTable ListForWO(string ConnectionString, long WO_Overview_ID)
    {
      SqlCommand cmd = new SqlCommand();
      cmd.Parameters.Add("@wo_overview_id", WO_Overview_ID);
      DataTable dt = AccessSP.Table_SP(ConnectionString,"WO_Warranty_ForWO_List",cmd);
      cmd.Dispose();
      cmd = null;
      return dt;
    }
    /// <summary>
    /// Same as ListForWO but runs the WO_Warranty_ForWO_List2 procedure.
    /// </summary>
    public static DataTable ListForWO_NameOnly(string ConnectionString, long WO_Overview_ID)
    {
      SqlCommand cmd = new SqlCommand();
      cmd.Parameters.Add("@wo_overview_id", WO_Overview_ID);
      DataTable dt = AccessSP.Table_SP(ConnectionString,"WO_Warranty_ForWO_List2",cmd);
      cmd.Dispose();
      cmd = null;
      return dt;
    }
    /// <summary>
    /// Parameters are typed here (BigInt and VarChar of 50) instead of inferred from the values.
    /// </summary>
    public static bool DoesWarrantyNameExist(string ConnectionString, long WO_Overview_ID,
                                             string WarrantyCompanyName)
    {
      SqlCommand cmd = new SqlCommand();
      cmd.Parameters.Add("@wo_overview_id",SqlDbType.BigInt,8);
      cmd.Parameters.Add("@name",SqlDbType.VarChar,50);
      cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
      cmd.Parameters["@name"].Value = WarrantyCompanyName;
      bool retval = AccessSP.Boolean_SP(ConnectionString,
                                          "WO_Warranty_ForWO_DoesExist",cmd);
      cmd.Dispose();
      cmd = null;
      return retval;
    }
    public static string[] CurrencyInfo(string ConnectionString,long WO_Overview_ID,
                                        string WarrantyCompanyName)
    {
      string[] retval = new string[2];
      // Returned when the procedure finds no row: an empty first element and "1033" as the second.
      retval[0] = ""; retval[1] = "1033";

      SqlCommand cmd = new SqlCommand();
      cmd.Parameters.Add("@wo_id",SqlDbType.BigInt,8);
      cmd.Parameters.Add("@vendor",SqlDbType.VarChar,50);
      cmd.Parameters["@wo_id"].Value = WO_Overview_ID;
      cmd.Parameters["@vendor"].Value = WarrantyCompanyName;
      DataTable dt = AccessSP.Table_SP(ConnectionString,
                                        "WO_Warranty_ForWO_CurrencyInfo",cmd);
      if(dt.Rows.Count > 0)
      {
        // Takes the first two columns of the first row as strings; further rows and columns are
        // ignored.
        retval[0] = dt.Rows[0][0].ToString();
        retval[1] = dt.Rows[0][1].ToString();
      }
      cmd.Dispose();
      cmd = null;
      dt.Dispose();
      dt = null;
      return retval;
    }
    /// <summary>
    /// Called only from SaveInfo after a successful save whose Currency differs from
    /// strPrevCurrency.
    /// </summary>
    private static void ConvertCurrency_ForAllItems(string ConnectionString, 
                     string WarrantyName,long WO_Overview_ID,
                     string Before_Currency, string After_Currency)
    {
      SqlCommand cmd = new SqlCommand();
      cmd.Parameters.Add("@wo_id",SqlDbType.BigInt,8);
      cmd.Parameters.Add("@warranty_name",SqlDbType.VarChar,50);
      cmd.Parameters.Add("@from_currency",SqlDbType.VarChar,50);
      cmd.Parameters.Add("@to_currency",SqlDbType.VarChar,50);
      cmd.Parameters["@wo_id"].Value = WO_Overview_ID;
      cmd.Parameters["@warranty_name"].Value = WarrantyName;
      cmd.Parameters["@from_currency"].Value = Before_Currency;
      cmd.Parameters["@to_currency"].Value = After_Currency;
      AccessSP.NonQuery(ConnectionString,
                    "WO_Warranty_ForWO_ChangedCurrency",cmd);
      cmd.Dispose();
      cmd = null;
    }
    public static int Currency_LCID(string ConnectionString,long WO_Overview_ID,
                                        string WarrantyCompanyName)
    {
      string[] retval = new string[2];
      retval[0] = ""; retval[1] = "1033";

      SqlCommand cmd = new SqlCommand();
      cmd.Parameters.Add("@wo_id",SqlDbType.BigInt,8);
      cmd.Parameters.Add("@vendor",SqlDbType.VarChar,50);
      cmd.Parameters["@wo_id"].Value = WO_Overview_ID;
      cmd.Parameters["@vendor"].Value = WarrantyCompanyName;
      int retval2 = AccessSP.Int_SP(ConnectionString,
                                        "WO_Warranty_ForWO_CurrencyLCID",cmd);
      cmd.Dispose();
      cmd = null;
      // A result of 0 is replaced by 1033, the same default CurrencyInfo returns as its second
      // element.
      if(retval2 == 0)
      {
        retval2 = 1033;
      }
      return retval2;
    }
    /// <summary>
    /// Returns the procedure's table for the given work order as is.
    /// </summary>
    public static DataTable ListWarranties_WithCustomerPaysTax(string ConnectionString, 
                                                    long WO_Overview_ID)
    {
      System.Collections.ArrayList CostArray = new System.Collections.ArrayList();
      SqlCommand cmd = new SqlCommand();
      cmd.Parameters.Add("@wo_overview_id",WO_Overview_ID);
      DataTable dt = AccessSP.Table_SP(ConnectionString,
                              "WO_Warranty_ForWO_GetCustPaysTax",cmd);
      cmd.Dispose();
      cmd = null;
      return dt;
    }
}
}
