namespace LanraRel.Records
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Threading;
    using System.Timers;

    /// <summary>
    /// Raised with true once every record is loaded and queued edits have been replayed.
    /// </summary>
    public delegate void LoadingDone(bool LoadedData);

    /// <summary>
    /// Receives the number of rows loaded so far and the cap of the current pass.
    /// </summary>
    public delegate void LoadingOnItem(float RecordOnNum, float RecordsToGo);

    public delegate void RefreshDone(bool Completed);

    /// <summary>
    /// Raised with true when the background pass begins.
    /// </summary>
    public delegate void StartedMultiThreadLoad(bool MultiThreaded);

    /// <summary>
    /// An in-memory cursor over keys and text values read from a stored procedure. The key list and
    /// the text list run in parallel, so an entry at the same index in each belongs to the same
    /// record. Edits made while a load is running go into the MultiTask table and are applied after
    /// loading finishes.
    /// </summary>
    public class DCG
    {
        public event LoadingDone Loading_Done;
        public event LoadingOnItem Loading_OnItem;
        public event StartedMultiThreadLoad Started_MultiThreadLoad;
        public event RefreshDone Refresh_Done;
        
        string dbString;
        string strStoredProcName = "";
        string strStoredProcName_DCG = "";
        string strFieldName = "";
        string strParamName = "";
        string strParamValue = "";
        string strParamName_Load = "";
        string strParamValue_Load = "";
        bool boolLoadPartialFirst;
        bool UsePrimaryKey;
        bool UseTextField;
        bool UseExtraParam;
        bool UseExtraParam_Load;
        int DCG_InitialAmnt = 100;
        int onItem;
        int timesAccessed;
        int intRefreshNum;
        bool didFind;
        int intPauseAmount;         // how long to pause the worker thread
        int intTimerCycle;          // how many timer ticks the thread needs to wait
        int intTimerCount;          // keeps track of the number of timer ticks.
        System.Timers.Timer dcgTimer;   
        bool ThreadIsPaused;

        SqlConnection cn;
        SqlCommand cmd;
        SqlDataReader dr;
        Thread thr;
        bool KillThread;

        ArrayList arrPKey;
        ArrayList arrField;
        /// <summary>
        /// Float so they can be passed straight to LoadingOnItem.
        /// </summary>
        float intRecords_On, intRecords_Total;
        bool DataLoaded_Initial, DataLoaded_All;

        bool bIsLoadingData;

        /* here are the variables used so a limited amount of records
         * are deleted/changed after ALL the records have been loaded
         * typically happens when you use the Add/Delete/ChangeCurrentFieldValue
         * methods ie when your code goes to add a new record a ChangeCurrentFieldValue
         * amd a delete record while the records are still loading into the arraylists */
        int MTLoopCounter;          // keeps track of how many iterations it's made
        /// <summary>
        /// The index the cursor returns to when skipping queued deletes goes past 50 steps.
        /// </summary>
        int MTLastGoodItem;         // the last item in the list that was okay to change

        DataSet dsMultiTask;
        DataTable dtMultiTask;


        public DCG(string ConnectionString, string StoredProcedureName, string DCG_Reload_SPName, string FieldName)
        {
             dbString = ConnectionString;
             strStoredProcName = StoredProcedureName;
             strStoredProcName_DCG = DCG_Reload_SPName;
             strFieldName = FieldName;
             
             // By default the first InitialAmount rows load first and the rest load on a
             // background thread, with both keys and text tracked.
             boolLoadPartialFirst = true;
             UsePrimaryKey = true;
             UseTextField = true;

             CreateMultiTaskTable();
        }

        public DCG(string ConnectionString, string StoredProcedureName, string DCG_Reload_SPName, string FieldName, bool LoadPartialFirst, bool TrackPrimaryKey, bool TrackTextField)
        {
             dbString = ConnectionString;
             strStoredProcName = StoredProcedureName;
             strStoredProcName_DCG = DCG_Reload_SPName;
             strFieldName = FieldName;
             boolLoadPartialFirst = LoadPartialFirst;
             UsePrimaryKey = TrackPrimaryKey;
             UseTextField = TrackTextField;

             CreateMultiTaskTable();
        }

        public void DisposeEverything()
        {
            dbString = "";
            strFieldName = "";
            strParamName = "";
            strParamName_Load = "";
            strParamValue = "";
            strParamValue_Load = "";
            strStoredProcName = "";
            strStoredProcName_DCG = "";

            if (dcgTimer != null) {dcgTimer.Dispose(); dcgTimer = null;}
            arrPKey = null;
            arrField = null;
            if (cn != null) { cn.Dispose(); cn = null; }
            // The command is disposed but not set to null.
            if (cmd != null) { cmd.Dispose(); cmd.Dispose(); }
            if (dr != null) dr= null;

            if (dsMultiTask != null) {dsMultiTask.Dispose(); dsMultiTask = null;}
            if (dtMultiTask != null) {dtMultiTask.Dispose(); dtMultiTask = null;}
        }


        public void AddSP_Param_ForReload(string ParameterName, string ParameterValue)
        {
            UseExtraParam = true;
            strParamName = ParameterName;
            strParamValue = ParameterValue;
        }

        public void AddSP_Param_WhenLoad(string ParameterName, string ParameterValue)
        {
            UseExtraParam_Load = true;
            strParamName_Load = ParameterName;
            strParamValue_Load = ParameterValue;
        }

        public void CloseOpeningThread()
        {
            try
            {
		        // Only the background loading thread is stopped. This throws, and the empty catch
		        // swallows it, if no partial load ever started a thread.
		        if (thr.IsAlive)
		        {
                    KillThread = true;
                    thr.Abort();
		        }
            }
	        catch
            {
	        }

        }

        public void Load()
        {
            DataLoaded_Initial = false;
            DataLoaded_All = false;

            int LoadType;
            // 2 loads a first batch and then the rest in the background. 1 loads every row in one
            // pass.
            if (boolLoadPartialFirst) { LoadType = 2; } else { LoadType = 1; }
            ActualLoad(LoadType);
            
        }

        private void LoadRestofItems() {ActualLoad(3);}

        private void ActualLoad(int Option)
        {
            /* Loading options are :
            *    1.) Load ALL items
            *    2.) Load a partial amount of records to show & allow user to interpret one value.
            *          This is also the first step of "Load" if the user opted to load partial items then all.
            *    3.) Here's where all the rest of the records get loaded into the DCG
            */

            try
            {
                /* start the timer if the user has opted to use it */
                if (intPauseAmount > 0) {InitializeTimer();}

                bIsLoadingData = true;
                // Any option outside 1 to 3 is treated as a full load.
                if (Option < 1 || Option > 3) { Option = 1; }
                // Reset the counters before the lists are rebuilt, so progress and status read
                // zero until rows come back. Option 3 keeps them, because the background pass adds
                // to the counts from the first pass.
                if (Option == 1 || Option == 2) {intRecords_On = 0; intRecords_Total = 0;}    // so users can't get in before we say all the records are loaded
                if (Option == 1 || Option == 2)
                {
                    if (arrPKey != null) { arrPKey = null; }
                    arrPKey = new ArrayList();
                    if (arrField != null) { arrField = null; }
                    arrField = new ArrayList();
                    cn = new SqlConnection(dbString);
                    cmd = new SqlCommand();
                    cn.Open();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = strStoredProcName;
                    if (UseExtraParam_Load) { cmd.Parameters.Add(strParamName_Load, strParamValue_Load); }
                    cmd.Connection = cn;
                    dr = cmd.ExecuteReader();
                    // The procedure must return two result sets: first a single row whose first
                    // column is the total record count, then the records themselves. NextResult
                    // moves the reader on to the records.
                    dr.Read();
                    intRecords_Total = Convert.ToInt32(dr[0]);
                    dr.NextResult();
                }

                int counter = 0;
                int LoadMax;
                if (Option == 2) { LoadMax = DCG_InitialAmnt; }
                else { LoadMax = Convert.ToInt32(intRecords_Total) + 100; }

                if (Option == 3)
                {
                    try { Started_MultiThreadLoad.Invoke(true); }
                    catch(NullReferenceException) { }
                }

                // Stops after LoadMax rows or when the reader runs out. For a partial load LoadMax
                // is InitialAmount (100 by default), so with 250 rows the first pass stops at 100
                // and the background pass on the same open reader goes on from row 101.
                while (counter < LoadMax && dr.Read())
                {
                    // Column layout depends on what is tracked. A key only or text only puts the
                    // value in column 0. Tracking both reads the key from column 0 and the text
                    // from column 1.
                    if (UsePrimaryKey == true && UseTextField == false)
                    {
                        arrPKey.Add(dr[0].ToString());
                    }
                    else if (UsePrimaryKey == false && UseTextField == true)
                    {
                        arrField.Add(dr[0].ToString());
                    }
                    else
                    {
                        arrPKey.Add(dr[0].ToString());
                        arrField.Add(dr[1].ToString());
                    }
                    ++intRecords_On;
                    ++counter;
                    // The handler gets the running count and the cap, not the real total. For a
                    // background load the cap is total + 100, so the ratio never quite reaches 1.
                    try { Loading_OnItem.Invoke(intRecords_On, LoadMax); }       // still need to keep track so when the "done loading" is fired we know how many total records we have loaded
                    catch(NullReferenceException) { }
                }

                if (Option == 1 || Option == 3)
                {
                    dr.Close();
                    dr = null;
                    cn.Close();
                    cn.Dispose();
                    cn = null;
                    DataLoaded_Initial = true;
                    DataLoaded_All = true;
                    onItem = 0;
                    bIsLoadingData = false;
                    try { Loading_Done.Invoke(true); }
                    catch(NullReferenceException) { }

                    // Edits queued while loading are replayed only here, after every row is in the
                    // lists and bIsLoadingData is false, so the replayed calls apply directly
                    // instead of being queued again.
                    ProcessMultiTaskEvents();
                }
                else
                {
                    DataLoaded_Initial = true;
                    DataLoaded_All = false;
                    // The background thread calls ActualLoad(3) and uses the shared cn and dr
                    // fields.
                    thr = new Thread(new ThreadStart(LoadRestofItems));
                    thr.Name = "EBis_DCG";
                    thr.Start();
                }
            }
            catch (SqlException)
            {
                DataLoaded_Initial = false;
                DataLoaded_All = false;
                throw new ApplicationException("db666");
            }
        }

        public void DeleteCurrentRecord() 
        {
            try
            {
                // While loading, the delete is only queued, and the cursor is moved off the
                // deleted item. It is applied when loading ends.
                if (bIsLoadingData)
                {
                    LogMultiTaskEvent("3", arrPKey[onItem].ToString(), arrField[onItem].ToString(), "");
                    NavigationWhenLoading(2);
                }
                else
                {
                    // Removes the entry at onItem from each list.
                    if (UseTextField) { arrField.RemoveAt(onItem); }
                    if (UsePrimaryKey) { arrPKey.RemoveAt(onItem); }
                    // Keeps the cursor in range after the list shrinks. An empty list leaves it at
                    // 0.
                    if (onItem >= Count) { onItem = Count - 1; }
                    if (onItem < 0) { onItem = 0; }
                }
            }
            catch (Exception e){}
        }

        public void DeleteSpecificRecord(string ID)
        {
            try
            {
                bool FoundIt = false;
                // The search starts five entries before the cursor and runs forward to the end. If
                // nothing is found and the start was above 0, it then walks backward from the end
                // toward index 0.
                int counter = onItem - 5;
                if (counter < 0) { counter = 0; }
                int j = counter;

                // Bounded by the key list's count, since keys are compared.
                while (counter < arrPKey.Count && FoundIt == false)
                {
                    if (arrPKey[counter].ToString() == ID)
                    {
                        if (UseTextField) { arrField.RemoveAt(counter); }
                        if (UsePrimaryKey) { arrPKey.RemoveAt(counter); }
                        FoundIt = true;
                    }
                    ++counter;
                }

                if (j > 0 && FoundIt == false)
                {
                    --counter;
                    while (counter >= 0 && FoundIt == false)
                    {
                        if (arrPKey[counter].ToString() == ID)
                        {
                            if (UseTextField) { arrField.RemoveAt(counter); }
                            if (UsePrimaryKey) { arrPKey.RemoveAt(counter); }
                            FoundIt = true;
                        }
                        --counter;
                    }
                }
            }
            catch (Exception e){}
        }

        public void DeleteSpecificRecord_FieldValue(string FieldValue)
        {
            try
            {
                bool FoundIt = false;
                int counter = onItem - 5;
                if (counter < 0) { counter = 0; }
                int j = counter;

                // The same two-way search as DeleteSpecificRecord, but it matches on the text
                // value.
                while (counter < arrField.Count && FoundIt == false)
                {
                    if (arrField[counter].ToString() == FieldValue)
                    {
                        if (UseTextField) { arrField.RemoveAt(counter); }
                        if (UsePrimaryKey) { arrPKey.RemoveAt(counter); }
                        FoundIt = true;
                    }
                    ++counter;
                }

                if (j > 0 && FoundIt == false)
                {
                    --counter;
                    while (counter >= 0 && FoundIt == false)
                    {
                        if (arrField[counter].ToString() == FieldValue)
                        {
                            if (UseTextField) { arrField.RemoveAt(counter); }
                            if (UsePrimaryKey) { arrPKey.RemoveAt(counter); }
                            FoundIt = true;
                        }
                        --counter;
                    }
                }

            }
            catch (Exception e){}

        }

        public void AddedNewRecord(long PrimaryKeyValue, string TextFieldValue)
        {
            if (UsePrimaryKey)
            {
                // Keys without text cannot be placed, because the position lookup is by text, so
                // the record is ignored.
                if (!UseTextField) { return; }      // can't insert with SP if we're not use text field option
                else
                {
                    // During a load the add is queued as type "2" and replayed by
                    // ProcessMultiTaskEvents after the load finishes.
                    if (bIsLoadingData)
                    {
                        LogMultiTaskEvent("2", PrimaryKeyValue.ToString(), TextFieldValue, "");
                        return;
                    }
                    ////////////////////////////////////////////////////
                    int pos = 0;                        // used in main loop of finding proper insert spot                  - 11/30
                    int startPos = 0;                   // keeps track of the beginning of our insert pos compare (if loaded in chunks)
                    string currString = "";             // evaluated entry to compare to the new string
                    string NextString = "";             // the next entry to be evaluated 
                    int counter = 0;                    // counts how many times we've looped through (stops after we've reached the amount loaded)
                    bool foundit = false;               // there's 4 different things we do depending on the sp - duplicate issue, this is an EASY way to stop
                    // getting the position we need from the stored procedure we use to tell us where to insert the record

                    /* 12/2/2009 conn/cmd were previously defined before TRY/CATCH ... a bug was found where complex object like TextBox
                     * are used and the ASP.Net page will get desposed() before this gets fully processed, this give an object null err */
                    SqlConnection cn = new SqlConnection(dbString);
                    SqlCommand cmd = new SqlCommand();
                    try
                    {
                        /* we want to select the position the item needs to be placed in the list
                         *  - if it's beyond all the list items then set a flag and we'll put it there
                         *  - if it's within all the items then we still need to verify it goes where we put it etc */
                        cn.Open();
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = cn;
                        cmd.CommandText = strStoredProcName_DCG;
                        // The new text is sent as an NVarChar(100) parameter named "@" plus the
                        // field name.
                        cmd.Parameters.Add("@" + strFieldName, SqlDbType.NVarChar, 100, strFieldName);
                        cmd.Parameters["@" + strFieldName].Value = TextFieldValue;
                        if (UseExtraParam) { cmd.Parameters.Add(strParamName, strParamValue); }
                    }
                    catch { throw new System.ApplicationException("db666"); }

                    // don't need to check if it's null b/c and error would have been thrown
                    SqlDataReader dr = cmd.ExecuteReader();

                    dr.Read();
                    pos = dr.GetInt32(0);
                    startPos = pos;
                    ///////////////////////////////////////////////////////////////////////
                    // got to clean everything up
                    dr.Close();
                    dr = null;
                    cn.Close();
                    cn.Dispose();
                    cn = null;
                    cmd.Dispose();
                    cmd = null;

                    // The procedure returns a 1-based position for the new text. A position past
                    // the end of the list means the new text sorts after everything loaded, so it
                    // is appended.
                    if (pos > arrField.Count)
                    {
                        arrField.Add(TextFieldValue);
                        arrPKey.Add(PrimaryKeyValue.ToString());
                        onItem = Count - 1;
                    }
                    else if (pos > 0)
                    {
                        // The returned position is only a starting guess. The search checks the
                        // pair at pos-2 and pos-1 and moves one step per try, for at most 20
                        // tries. For example, pos 5 compares entries 3 and 4 and inserts at index
                        // 4 if the new text falls between them.
                        while (counter < 20 && foundit == false)
                        {
                            try
                            {
                                currString = arrField[pos - 2].ToString();
                                NextString = arrField[pos - 1].ToString();
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                foundit = true;
                                if (arrField.Count == 1)        // B/C they're strings we have to set the position this way
                                {
                                    if (String.Compare(TextFieldValue, (string)arrField[0], true) > 0)
                                    {
                                        arrField.Insert(1, TextFieldValue);
                                        arrPKey.Insert(1, PrimaryKeyValue.ToString());
                                    }
                                    else
                                    {
                                        arrField.Insert(0, TextFieldValue);
                                        arrPKey.Insert(0, PrimaryKeyValue.ToString());
                                    }
                                }
                                else if (arrField.Count == 2)     // B/C they're strings we have to set the position this way
                                {
                                    if (String.Compare(TextFieldValue, (string)arrField[0], true) > 0 && String.Compare(TextFieldValue, (string)arrField[1], true) > 0)
                                    {
                                        arrField.Add(TextFieldValue);
                                        arrPKey.Add(PrimaryKeyValue.ToString());
                                    }
                                    else if (String.Compare(TextFieldValue, (string)arrField[0], true) < 0)
                                    {
                                        arrField.Insert(0, TextFieldValue);
                                        arrPKey.Insert(0, PrimaryKeyValue.ToString());
                                    }
                                    else
                                    {
                                        arrField.Insert(1, TextFieldValue);
                                        arrPKey.Insert(1, PrimaryKeyValue.ToString());
                                    }
                                }
                                else
                                {
                                    arrField.Add(TextFieldValue);
                                    arrPKey.Add(PrimaryKeyValue.ToString());
                                }
                            }
                            if (foundit == false)
                            {
                                if (String.Compare(TextFieldValue, currString, true) > 0 && String.Compare(TextFieldValue, NextString, true) < 0)
                                {
                                    arrField.Insert(pos - 1, TextFieldValue);
                                    arrPKey.Insert(pos - 1, PrimaryKeyValue.ToString());
                                    onItem = pos - 1;
                                    foundit = true;
                                }
                                else if (IsNumeric(currString) && !IsNumeric(NextString) && String.Compare(TextFieldValue, NextString, true) < 0)
                                {
                                    // this is basically checking to see if we came from a numbers to a non numbers
                                    arrField.Insert(pos - 1, TextFieldValue);
                                    arrPKey.Insert(pos - 1, PrimaryKeyValue.ToString());
                                    onItem = pos - 1;
                                    foundit = true;
                                }
                                else if (currString.ToLower() == TextFieldValue.ToLower() || NextString.ToLower() == TextFieldValue.ToLower())
                                {
                                    foundit = true;     // duplicated value - we can't insert it and this will effectivley stop the search
                                }
                                else
                                {
                                    if (String.Compare(TextFieldValue, currString, true) > 0) { ++pos; }
                                    else { --pos; }
                                    ++counter;
                                }
                            }
                        }
                        // After 20 tries with no gap found, the entry goes in at the position the
                        // procedure first returned.
                        if (foundit == false)
                        {
                            arrField.Insert(startPos, TextFieldValue);
                            arrPKey.Insert(startPos, PrimaryKeyValue.ToString());
                            onItem = pos;
                        }
                    }
                    else
                    {
                        // Position 0 inserts at the front. A negative position appends at the end.
                        if (pos == 0) // special case - b4 and after 0 - b/c of errors 1 off
                        {
                            arrField.Insert(0, TextFieldValue);
                            arrPKey.Insert(0, PrimaryKeyValue.ToString());
                            onItem = 0;
                        }
                        else
                        {
                            arrField.Add(TextFieldValue);
                            arrPKey.Add(PrimaryKeyValue.ToString());
                            onItem = arrField.Count - 1;
                        }
                    }
                }
            }
        }

        private void SetIndexAfterRefresh(string TextValue)
        {
            int count = 0;
            if (UsePrimaryKey) { count = arrPKey.IndexOf(TextValue); }
            else { count = arrField.IndexOf(TextValue); }

            // A match at index 0 and no match both give 0.
            if (count > 0) { onItem = count; }
            else { onItem = 0; }
        }

        /// <summary>
        /// Reloads every row in one pass and puts the cursor back on the same key (or text) it was
        /// on. It does nothing while a load is running.
        /// </summary>
        public void Refresh()
        {
            if (!bIsLoadingData)
            {
                ArrayList arrField2 = new ArrayList();
                ArrayList arrPKey2 = new ArrayList();

                cn = new SqlConnection(dbString);
                cmd = new SqlCommand();
                cn.Open();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = strStoredProcName;
                if (UseExtraParam_Load) { cmd.Parameters.Add(strParamName_Load, strParamValue_Load); }
                cmd.Connection = cn;
                dr = cmd.ExecuteReader();

                // load the records
                dr.Read();
                intRecords_Total = dr.GetInt32(0);
                dr.NextResult();

                while (dr.Read())
                {
                    if (UsePrimaryKey == true && UseTextField == false) { arrPKey2.Add(dr[0].ToString()); }
                    else if (UsePrimaryKey == false && UseTextField == true) { arrField2.Add(dr[0].ToString()); }
                    else
                    {
                        arrPKey2.Add(dr[0].ToString());
                        arrField2.Add(dr[1].ToString());
                    }
                    ++intRecords_On;
                }

                dr.Close();
                dr = null;
                cn.Close();
                cn.Dispose();
                cn = null;
                cmd.Dispose();
                cmd = null;

                // now we want to transfer the records to our arraylist
                int MaxRecords = arrField2.Count;
                string TextFieldValue = "";
                // The current key or text is captured before the lists are cleared, so the cursor
                // can be restored afterwards. An empty list or out-of-range cursor leaves it empty.
                if (onItem >= 0 && onItem < Count)
                {
                    if (UsePrimaryKey) { TextFieldValue = (string)arrPKey[onItem]; }
                    else { TextFieldValue = (string)arrField[onItem]; }
                }

                // With key-only tracking arrField2 is empty, so the copy length comes from the key
                // list.
                if (MaxRecords == 0) {MaxRecords = arrPKey2.Count; }

                arrField.Clear();
                arrPKey.Clear();

                for (int i=0; i<MaxRecords; ++i)
                {
                    if (UseTextField) { arrField.Add(arrField2[i].ToString()); }
                    if (UsePrimaryKey) { arrPKey.Add(arrPKey2[i].ToString()); }
                }

                SetIndexAfterRefresh(TextFieldValue);
                // Resets the access count that triggers the automatic refresh after RefreshCount
                // moves.
                timesAccessed = 0;
                arrField2.Clear();
                arrPKey2.Clear();

                try { Refresh_Done.Invoke(true); }
                catch (NullReferenceException) { }
            }
        }

        public void MoveFirst() 
        {
            ++timesAccessed;
            onItem = 0;          // we want to make sure we don't go out of bounds

            NavigationWhenLoading(1);

            // Automatic refresh only runs when RefreshCount is above 0 and the moves since the
            // last refresh exceed it.
            if (timesAccessed > intRefreshNum && intRefreshNum > 0) {Refresh(); }
           
        }

        public void MoveNext()
        {
            ++onItem;
            ++timesAccessed;
            // Clamps at the last item. On an empty list Count - 1 makes onItem -1.
            if (onItem >= Count) { onItem = Count - 1; }
            NavigationWhenLoading(2);

            if (timesAccessed > intRefreshNum && intRefreshNum > 0) { Refresh(); }
        }

        public void MovePrevious() 
        {
            --onItem;
            ++timesAccessed;
            if (onItem <= 0) {onItem = 0; }
            NavigationWhenLoading(1);

            if (timesAccessed > intRefreshNum && intRefreshNum > 0) { Refresh(); }
        }

        public void MoveLast() 
        {
            ++timesAccessed;
            onItem = Count - 1;          // we want to make sure we don't go out of bounds

            NavigationWhenLoading(2);

            if (timesAccessed > intRefreshNum && intRefreshNum > 0) { Refresh(); }
        }

        private void NavigationWhenLoading(int DirectionToMove)
        {
            if (bIsLoadingData)
            {
                /* there is a small timing issue where the record is in the array before all records are loaded
                 * so the user can call navigation and delete/change current item... so we check for those 
                 * three events in the user's MultiTask table (which is built after all records are loaded) 
                 * and adjust our onitem var as we go.
                 * 
                 * If there are 50 changes/deletes at once it stops and sets our onItem var to the last good item
                 * and then finishes up the MultiTask Table according to what it's already planned to do */
                MTLastGoodItem = onItem;
                MTLoopCounter = 0;
                ActualNavigationWhenLoading(DirectionToMove);
            }
        }

        private void ActualNavigationWhenLoading(int DirectionToMove)
        {
            if (bIsLoadingData)
            {
                if (MTLoopCounter > 50) { onItem = MTLastGoodItem; return; }
                else
                {
                    int i;
                    int Max = dsMultiTask.Tables[0].Rows.Count;
                    for (i = 0; i < Max; ++i)
                    {
                        // reminder : 1 - change 2- add 3 - delete
                        //            rows : 0 - type  1 - id   2 - field1  3 - field2
                        if ((string)arrPKey[onItem] == (string)dsMultiTask.Tables[0].Rows[i][1])
                        {
                            if ((string)dsMultiTask.Tables[0].Rows[i][0] == "3")
                            {
                                if (onItem == 0)
                                {
                                    onItem++;
                                    DirectionToMove = 2;
                                }
                                else if (DirectionToMove == 2) { ++onItem; }
                                else { --onItem; }
                                if (onItem >= arrPKey.Count) { onItem = MTLastGoodItem; return; }

                                // Setting i past Max ends this loop, so only the recursive call
                                // goes on scanning.
                                i = Max + 1;
                                ++MTLoopCounter;
                                ActualNavigationWhenLoading(DirectionToMove);
                            }
                        }
                    }
                }
            }
        }

        public void ChangeCurrentFieldValue(string NewValue)
        {
            if (bIsLoadingData)
            {
                /* get reminded that we can't change it b4 all records are loaded
                 * instead store it and test for it when all the records are loaded */
                LogMultiTaskEvent("1", arrPKey[onItem].ToString(), NewValue, arrField[onItem].ToString());
                return;
            }
            arrField[onItem] = NewValue;
        }

        private bool IsNumeric(object value)
        {
            try
            {
                // NumberStyles.Any accepts currency symbols, thousands separators and exponents,
                // using the current culture.
                double.Parse(value.ToString(), System.Globalization.NumberStyles.Any);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void GotoValue(long val)
        {
            didFind = false;
            int TempOnItem = onItem;
            int counter = 0;
            long l;
            bool boolFound = false;
            while (counter < arrPKey.Count && boolFound == false)
            {
                // Every key has to parse as a 64-bit integer. A non-numeric key throws
                // FormatException here. The loop is bounded by the key list's count.
                l = Convert.ToInt64((string)arrPKey[counter]);
                if (val == l)
                {
                    onItem = counter;
                    boolFound = true;
                    didFind = true;
                }
                else { ++counter; }
            }
            // If nothing is found the cursor stays where it was. Check DidFind() afterwards.
            if (boolFound == false) { didFind = false; onItem = TempOnItem; }
        }

        public void GotoValue(string val)
        {
            didFind = false;
            int TempOnItem = onItem;
            // A case-insensitive exact match on the trimmed input. Stored values are not trimmed.
            val = val.Trim();
            int counter = 0;
            string s;
            bool boolFound = false;
            while (counter < arrField.Count && boolFound == false)
            {
                s = (string)arrField[counter];
                if (val.ToLower() == s.ToLower())
                {
                    onItem = counter;
                    boolFound = true;
                    didFind = true;
                }
                else { ++counter; }
            }
            if (boolFound == false) { didFind = false; onItem = TempOnItem; }
        }

        private void CreateMultiTaskTable()
        {
            // Every column is a string. The key is kept as text and parsed when a queued add is
            // replayed.
            dtMultiTask = new DataTable("MultiTask");
            dtMultiTask.Columns.Add("type", System.Type.GetType("System.String"));
            dtMultiTask.Columns.Add("id", System.Type.GetType("System.String"));
            dtMultiTask.Columns.Add("field1", System.Type.GetType("System.String"));
            dtMultiTask.Columns.Add("field2", System.Type.GetType("System.String"));

            dsMultiTask = new DataSet();
            dsMultiTask.DataSetName = "dsMultiTask";
            dsMultiTask.Tables.Add(dtMultiTask);
        }

        private void LogMultiTaskEvent(string TypeofEvent, string ID, string Field1, string Field2)
        {
            DataRow dr;
            dr = dtMultiTask.NewRow();      // add to the multitask table, so we can process the records once everything is loaded
            dr["type"] = TypeofEvent;
            dr["id"] = ID;
            dr["field1"] = Field1;
            dr["field2"] = Field2;
            dtMultiTask.Rows.Add(dr);
        }

        private void ProcessMultiTaskEvents()
        {
            int i;
            int Max = dsMultiTask.Tables[0].Rows.Count;
            for (i = 0; i < Max; ++i)
            {
                switch (dsMultiTask.Tables[0].Rows[i][0].ToString())
                {
                    case "1":
                        SetIndexAfterRefresh(dsMultiTask.Tables[0].Rows[i][1].ToString());
                        // SetIndexAfterRefresh falls back to 0 when no match is found, so this
                        // test always passes. An edit whose key has gone away is checked against
                        // item 0, and it only goes ahead if that item still holds the expected
                        // text.
                        if (onItem >= 0)
                        {
                            if ((arrField[onItem].ToString().ToLower() == dsMultiTask.Tables[0].Rows[i][3].ToString().ToLower() && dsMultiTask.Tables[0].Rows[i][0].ToString() == "1")
                                || (arrField[onItem].ToString().ToLower() == dsMultiTask.Tables[0].Rows[i][2].ToString().ToLower() && dsMultiTask.Tables[0].Rows[i][0].ToString() == "3"))
                            {
                                if (dsMultiTask.Tables[0].Rows[i][0].ToString() == "1" )
                                    { ChangeCurrentFieldValue(dsMultiTask.Tables[0].Rows[i][2].ToString()); }
                                else
                                    { DeleteCurrentRecord(); }
                            }
                        }
                        break;
                    case "2":
                        AddedNewRecord(Convert.ToInt64(dsMultiTask.Tables[0].Rows[i][1].ToString()),dsMultiTask.Tables[0].Rows[i][2].ToString());
                        break;
                    case "3":
                        SetIndexAfterRefresh(dsMultiTask.Tables[0].Rows[i][1].ToString());
                        if (onItem >= 0)
                        {
                            if ((arrField[onItem].ToString().ToLower() == dsMultiTask.Tables[0].Rows[i][3].ToString().ToLower() && dsMultiTask.Tables[0].Rows[i][0].ToString() == "1")
                                || (arrField[onItem].ToString().ToLower() == dsMultiTask.Tables[0].Rows[i][2].ToString().ToLower()) && dsMultiTask.Tables[0].Rows[i][0].ToString() == "3")
                            {
                                if (dsMultiTask.Tables[0].Rows[i][0].ToString() == "1")
                                { ChangeCurrentFieldValue(dsMultiTask.Tables[0].Rows[i][2].ToString()); }
                                else
                                { DeleteCurrentRecord(); }
                            }
                        }
                        break;
                }
            }
            // The queue is cleared after one pass, so every queued edit is tried once.
            dsMultiTask.Tables[0].Rows.Clear();
        }

        private void InitializeTimer()
        {
            if (intPauseAmount > 0)
            {
                dcgTimer = new System.Timers.Timer((double) intPauseAmount);
                dcgTimer.Elapsed +=new ElapsedEventHandler(TimerEvent);
                dcgTimer.Start();
            }
        }

        /// <summary>
        /// Every PausedAmount milliseconds the first tick suspends the loading thread. The next
        /// TimerCycle ticks count while it is paused, and then the thread is resumed, or aborted if
        /// a close was requested.
        /// </summary>
        private void TimerEvent(object source, ElapsedEventArgs e)
        {
            /* this event pauses thread.  It'll pause while doing a db lookup but not between viewing records 
             * (I can't find a way to get it to pause/unpause when viewing records) */
            if (intPauseAmount > 0)
            {
                try
                {
                    if (!ThreadIsPaused)
                    {
                        intTimerCount = 0;
                        // Thread.Suspend, Resume and Abort are deprecated in .NET, and any failure
                        // here is swallowed by the empty catch.
                        thr.Suspend();
                        ThreadIsPaused = true;
                    }
                    else
                    {
                        ++intTimerCount;
                        if (intTimerCount >= intTimerCycle)
                        {
                            if (KillThread == true)
                            {
                                thr.Abort();
                            }
                            else
                            {
                                thr.Resume();
                            }
                            ThreadIsPaused = false;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        #region Properties

        /// <summary>
        /// Timer interval in milliseconds. 0 turns pausing off.
        /// </summary>
        public int PausedAmount {      // in milliseconds
            get { return intPauseAmount; }
            set { intPauseAmount = value; }
        }

        /// <summary>
        /// How many ticks the paused thread waits before it is resumed.
        /// </summary>
        public int TimerCycle {
            get { return intTimerCycle; }
            set { intTimerCycle = value; }
        }

        public long PKeyValue 
        {
            get
            {
                // Returns 0 when keys are not tracked or the list is empty. Reading it also clamps
                // the cursor to the last item.
                if (UsePrimaryKey == false) { return 0; }
                else if (arrPKey.Count == 0) { return 0; }
                else
                {
                    if (onItem >= arrPKey.Count) { onItem = arrPKey.Count - 1; }
                    return Convert.ToInt64((string)arrPKey[onItem]);
                }
            }
        }

        public string FieldValue 
        {
            get
            {
                // Count follows the text list when text is tracked, otherwise the key list. Both
                // checks return "" for an empty list.
                if (Count == 0) { return ""; }
                else if (arrField.Count == 0) { return ""; }
                else
                {
                    if (onItem >= arrField.Count) { onItem = arrField.Count - 1; }
                    return (string)arrField[onItem];
                }
            }
        }

        public bool DidFind()
        {
            return didFind;
        }

        public int Count 
        {
            get
            {
                if (UseTextField) { return arrField.Count; }
                else { return arrPKey.Count; }
            }
        }

        public int RefreshCount 
        {
            get { return intRefreshNum; }
            set { intRefreshNum = value; }
        }

        /// <summary>
        /// Not checked against the list size. Callers must keep it in range.
        /// </summary>
        public int Index
        {
            get { return onItem; }
            set { onItem = value; }
        }

        public int InitialAmount
        {
            get { return DCG_InitialAmnt ; }
            set { DCG_InitialAmnt = value; }
        }

        public bool WillLoadPartialFirst
        {
            get { return boolLoadPartialFirst; }
        }
        
        public bool Status_LoadedAll
        {
            get { return DataLoaded_All; }
        }

        public bool Status_LoadedInitial
        {
            get { return DataLoaded_Initial; }
        }

        public float Status_Loading_OnRecord
        {
            get { return intRecords_On; }
        }

        public float Status_Loading_TotalRecords
        {
            get { return intRecords_Total; }
        }

        public void Set_ConnectionString(string ConnectionString)
        {
            dbString = ConnectionString;
        }

        public void Set_StoredProcedureName(string SPName)
        {
            strStoredProcName = SPName;
        }

        public void Set_FieldName(string FieldName)
        {
            strFieldName = FieldName;
        }
	
        /// <summary>
        /// Gives empty lists so Count and the value properties work when Load was never called.
        /// </summary>
        public void Set_WhenNoData()
        {
            arrPKey = new ArrayList();
            arrField = new ArrayList();
        }
        #endregion
    }
}
