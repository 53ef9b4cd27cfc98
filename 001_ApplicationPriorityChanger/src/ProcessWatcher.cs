/*
 * Runs a background thread that periodically finds running processes by the names in the main
 * form's checked list rows and sets their priority class and processor affinity to the values in
 * those rows. The UI thread controls it through the Stop and ChangedList flags and through
 * Dispose. The worker copies the rows into CheckProcessInfo objects on the UI thread via Invoke,
 * scans them each interval, and reports counts and log lines back to the form. A rule with a wait
 * time defers each newly seen mismatched process, and ProcessChangeWait handles it once that many
 * seconds have passed. Process ids that fail are recorded per rule and skipped until no process of
 * that name is running.
 */
namespace ApplicationPriorityChanger
{
    using ApplicationPriorityChanger.Properties;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;

    internal class ProcessWatcher : IDisposable
    {
        /// <summary>
        /// Pause flag shared with the UI thread. While it is true the worker sleeps in 250 ms steps
        /// and scans nothing; Dispose also sets it.
        /// </summary>
        private bool _stop;
        /// <summary>
        /// When true, the next due scan rebuilds the rule snapshot from the list view. The worker
        /// sets it at start and SetCheckProcessList clears it.
        /// </summary>
        private bool _changedList;
        /// <summary>
        /// True until the worker starts running, and true again whenever it is idling because of
        /// Stop.
        /// </summary>
        private bool _threadWait;
        /// <summary>
        /// Scan interval in milliseconds, set by ChangeTimer and reread on every loop pass.
        /// </summary>
        private int timerInterval;
        /// <summary>
        /// Reference time for the next scan: the worker waits until timerInterval ms have passed
        /// since this moment.
        /// </summary>
        private DateTime lastCheckTime;
        /// <summary>
        /// Set while any rule has a pending wait entry; it switches the worker to checking waits
        /// between scans.
        /// </summary>
        private bool waitProcessExists;
        /// <summary>
        /// Earliest CheckTime among the pending waits, set by ProcessChangeWait.
        /// </summary>
        private DateTime firstCheckWaitTime;
        /// <summary>
        /// Ends the worker's outer loop; only Dispose sets it.
        /// </summary>
        private bool threadAbort;
        private readonly Main mainForm;
        /// <summary>
        /// Delegates are built once in the constructor and passed to mainForm.Invoke, so the list
        /// view is touched only on the UI thread.
        /// </summary>
        private readonly Delegate setCountInvoke;
        private readonly Delegate setCheckProcessList;
        private Thread thread;

        public bool Stop
        {
            get
            {
                return this._stop;
            }
            set
            {
                this._stop = value;
            }
        }

        public bool ChangedList
        {
            get
            {
                return this._changedList;
            }
            set
            {
                this._changedList = value;
            }
        }

        public bool ThreadWait
        {
            get
            {
                return this._threadWait;
            }
        }

        /// <summary>
        /// Only stores state; the worker thread does not start until CreateTimer.
        /// </summary>
        public ProcessWatcher(Main mainForm)
        {
            this._stop = false;
            this._changedList = false;
            this._threadWait = true;
            this.mainForm = mainForm;
            this.setCountInvoke = new Action<string, ushort>(this.SetCount);
            this.setCheckProcessList = new Func<CheckProcessInfo[]>(this.SetCheckProcessList);
        }

        /// <summary>
        /// Adds pID to the rule's error list at most once, and creates the list on first use.
        /// </summary>
        private void AddErrorProcess(CheckProcessInfo checkProcessInfo, int pID)
        {
            bool recorded = false;
            if (checkProcessInfo.ErrorProcessIDs == null)
            {
                checkProcessInfo.ErrorProcessIDs = new List<int>(1);
            }
            else
            {
                foreach (int errorProcessID in checkProcessInfo.ErrorProcessIDs)
                {
                    if (pID == errorProcessID)
                    {
                        recorded = true;
                        break;
                    }
                }
            }
            if (!recorded)
            {
                checkProcessInfo.ErrorProcessIDs.Add(pID);
            }
        }

        /// <summary>
        /// The interval is computed before the thread starts, because the worker reads
        /// timerInterval at once to backdate its first check time.
        /// </summary>
        public void CreateTimer()
        {
            this.ChangeTimer();
            this.thread = new Thread(new ThreadStart(this.ProcessWatchThreadMethod));
            this.thread.Start();
        }

        /// <summary>
        /// Can be called while the worker runs and takes effect on the next loop pass. With the
        /// seconds flag set, a value of 30 becomes 30000 ms; otherwise the value is used as
        /// milliseconds.
        /// </summary>
        public void ChangeTimer()
        {
            if (Config.UserSettings.processWatchTimerSecondInterval)
                this.timerInterval = Config.UserSettings.processWatchTimerInterval * 1000;
            else
                this.timerInterval = Config.UserSettings.processWatchTimerInterval;
        }

        /// <summary>
        /// Runs on the UI thread. It adds addCount to the count column of the first checked row
        /// whose name matches. An unparsable count counts as 0, and the ushort sum wraps, so 65535
        /// + 1 gives 0. Exceptions are ignored.
        /// </summary>
        private void SetCount(string pName, ushort addCount)
        {
            try
            {
                foreach (ListViewItem item in mainForm.ProcessPrioritySetList.CheckedItems)
                {
                    if (item.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text == pName)
                    {
                        ushort count = 0;
                        ushort.TryParse(item.SubItems[(int)ListItem.ProcessPriorityListIndex.ChangedCount].Text, out count);
                        count = (ushort)(count + addCount);
                        item.SubItems[(int)ListItem.ProcessPriorityListIndex.ChangedCount].Text = count.ToString();
                        break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Called from the worker; Invoke blocks the worker until the UI thread has updated the
        /// row.
        /// </summary>
        private void SetCount(CheckProcessInfo checkProcessInfo, ushort addCount)
        {
            mainForm.Invoke(setCountInvoke, new object[] { checkProcessInfo.Name, addCount });
        }

        /// <summary>
        /// Logs a failure for a rule at most once per process id. An id already in ErrorProcessIDs
        /// returns silently; otherwise the id is recorded, which also makes ChangeProcess skip that
        /// process from then on. With pId -1 nothing is recorded, so such errors are logged every
        /// time they occur.
        /// </summary>
        private void ErrorTrace(CheckProcessInfo checkProcessInfo, Exception exc, int pId, string errorMessage)
        {
            if ((checkProcessInfo.ErrorProcessIDs != null) && checkProcessInfo.ErrorProcessIDs.Contains(pId))
                return;

            if (pId > -1)
                AddErrorProcess(checkProcessInfo, pId);
            string log;
            // The format depends on what is known: an exception message and an id, a message but
            // no id, or only errorMessage when the exception or its message is missing.
            if ((exc != null) && !string.IsNullOrEmpty(exc.Message))
            {
                if (pId > -1)
                    log = string.Format(Resources.ProcessWatcher_ErrorTrace_IdExists, checkProcessInfo.Name, errorMessage, pId.ToString(), exc.Message);
                else
                    log = string.Format(Resources.ProcessWatcher_ErrorTrace_IdNotExists, checkProcessInfo.Name, errorMessage, exc.Message);
            }
            else
            {
                log = string.Format(Resources.ProcessWatcher_ErrorTrace_ErrorMessageNotExists, checkProcessInfo.Name, errorMessage);
            }
            // Errors pass true as AddLog's second argument, while the change reports pass false.
            if (!string.IsNullOrEmpty(log))
                mainForm.AddLog(log, true);
        }

        /// <summary>
        /// Returns -1 when reading Id throws; ErrorTrace treats -1 as no id and records nothing.
        /// </summary>
        private int TryGetProcessID(Process p)
        {
            try
            {
                return p.Id;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns true only when the class was actually changed. An equal class or any exception
        /// returns false, and the exception goes to ErrorTrace, so this process id is skipped
        /// later.
        /// </summary>
        private bool SetProcessPriority(CheckProcessInfo checkProcessInfo, Process p)
        {
            try
            {
                if (p.PriorityClass != checkProcessInfo.Priority)
                {
                    p.PriorityClass = checkProcessInfo.Priority;
                    mainForm.AddLog(string.Format(Resources.ProcessWatcher_SetProcessPriority_Log_Message, checkProcessInfo.Name, PriorityInfo.PriorityClassToStr(checkProcessInfo.Priority), p.Id), false);
                    return true;
                }
            }
            catch (Exception exc)
            {
                ErrorTrace(checkProcessInfo, exc, this.TryGetProcessID(p), Resources.ProcessWatcher_SetProcessPriority_Log_Error_Message);
            }
            return false;
        }

        /// <summary>
        /// Returns true when the mask was applied or already matched, and false on error. A zero
        /// mask means the row gave no usable cores, so an error is traced with the core-length
        /// message and nothing is set.
        /// </summary>
        private bool SetProcessorAffinity(CheckProcessInfo checkProcessInfo, Process p)
        {
            try
            {
                if (checkProcessInfo.AffinitySum != IntPtr.Zero)
                {
                    if (p.ProcessorAffinity != checkProcessInfo.AffinitySum)
                    {
                        p.ProcessorAffinity = checkProcessInfo.AffinitySum;
                        string affinityText = "";
                        // The log shows "All" for the full mask, otherwise the core text from the
                        // matching list row, read on the UI thread.
                        if (ProcessorInfo.MaxProcessorAffinityNumber == checkProcessInfo.AffinitySum)
                        {
                            affinityText = "All";
                        }
                        else
                        {
                            // Invoke blocks the worker until the UI thread has read the row's
                            // affinity text into affinityText.
                            mainForm.Invoke(new Action(() =>
                            {
                                foreach (ListViewItem item in mainForm.ProcessPrioritySetList.CheckedItems)
                                {
                                    if (item.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text == checkProcessInfo.Name)
                                    {
                                        affinityText = item.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessAffinity].Text;
                                        break;
                                    }
                                }
                            }));
                        }
                        mainForm.AddLog(string.Format(Resources.ProcessWatcher_SetProcessorAffinity_Log_Message, checkProcessInfo.Name, affinityText, p.Id), false);
                    }
                    return true;
                }
                ErrorTrace(checkProcessInfo, new Exception(Resources.ProcessWatcher_SetProcessorAffinity_Log_CoreLength_Error_Message), this.TryGetProcessID(p), Resources.ProcessWatcher_SetProcessorAffinity_Log_Error_Message);
            }
            catch (Exception exc)
            {
                ErrorTrace(checkProcessInfo, exc, this.TryGetProcessID(p), Resources.ProcessWatcher_SetProcessorAffinity_Log_Error_Message);
            }
            return false;
        }

        /// <summary>
        /// Builds a fresh array of rules from the checked rows, one slot per row. When called from
        /// the worker, it marshals itself onto the UI thread through Invoke and returns the array
        /// from there; with no checked rows the result is null.
        /// </summary>
        private CheckProcessInfo[] SetCheckProcessList()
        {
            // Returns null while stopped and leaves _changedList set, so the rebuild is retried
            // after resuming.
            if (_stop)
                return null;
            if (mainForm.InvokeRequired)
                return (CheckProcessInfo[])mainForm.Invoke(setCheckProcessList);

            // The caller has already disposed the old rules and their wait lists, so the wait flag
            // is reset.
            waitProcessExists = false;
            lastCheckTime = DateTime.Now;

            CheckProcessInfo[] checkProcessInfoArray = null;
            if (mainForm.ProcessPrioritySetList.CheckedItems.Count > 0)
            {
                checkProcessInfoArray = new CheckProcessInfo[mainForm.ProcessPrioritySetList.CheckedItems.Count];
                // If Stop is set during the build, the remaining slots stay null, and the scan
                // loop skips null slots.
                for (int i = 0; (i < mainForm.ProcessPrioritySetList.CheckedItems.Count) && !_stop; i++)
                {
                    try
                    {
                        ushort changedCount = 0;
                        if (!string.IsNullOrEmpty(mainForm.ProcessPrioritySetList.CheckedItems[i].SubItems[(int)ListItem.ProcessPriorityListIndex.ChangedCount].Text))
                            ushort.TryParse(mainForm.ProcessPrioritySetList.CheckedItems[i].SubItems[(int)ListItem.ProcessPriorityListIndex.ChangedCount].Text, out changedCount);
                        // If the wait time fails to parse, ushort.Parse throws and the catch
                        // leaves this slot null, so the row is not watched. Empty affinity text
                        // becomes the full mask, and unrecognised priority text becomes Normal.
                        checkProcessInfoArray[i] = new CheckProcessInfo(ProcessorInfo.GetProcessorAffinitySum(mainForm.ProcessPrioritySetList.CheckedItems[i].SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessAffinity].Text), PriorityInfo.StrToPriorityClass(mainForm.ProcessPrioritySetList.CheckedItems[i].SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessPriority].Text))
                        {
                            Name = mainForm.ProcessPrioritySetList.CheckedItems[i].SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text,
                            WaitTime = ushort.Parse(mainForm.ProcessPrioritySetList.CheckedItems[i].SubItems[(int)ListItem.ProcessPriorityListIndex.WaitTime].Text)
                        };
                    }
                    catch { }
                }
            }
            _changedList = false;

            return checkProcessInfoArray;
        }

        /// <summary>
        /// Checks one process against a rule and returns 1 if its priority or affinity was changed,
        /// else 0. The using block disposes p on every path, so callers must not use it afterwards.
        /// With waitOk false and a nonzero WaitTime, a mismatched process is not changed but queued
        /// in WaitList; ProcessChangeWait later calls back with waitOk true.
        /// </summary>
        private ushort ChangeProcess(CheckProcessInfo checkProcessInfo, Process p, bool waitOk)
        {
            using (p)
            {
                if (_stop) return 0;

                try
                {
                    // Ids that failed before are skipped, and a process whose Id cannot be read is
                    // skipped too.
                    if ((checkProcessInfo.ErrorProcessIDs != null) && checkProcessInfo.ErrorProcessIDs.Contains(p.Id))
                        return 0;
                }
                catch
                {
                    return 0;
                }

                try
                {
                    if (p.HasExited)
                        return 0;
                }
                catch
                {
                    // If HasExited throws, the id is recorded, so this process is not checked
                    // again.
                    try
                    {
                        AddErrorProcess(checkProcessInfo, p.Id);
                    }
                    catch { }
                    return 0;
                }

                bool priorityDiffers = false;
                bool affinityDiffers = false;
                // A failed read leaves the flag false, so that setting is simply not applied this
                // time.
                try
                {
                    if (p.PriorityClass != checkProcessInfo.Priority)
                        priorityDiffers = true;
                }
                catch { }
                try
                {
                    // A zero mask means there is no affinity rule, so affinity never counts as
                    // different.
                    if ((checkProcessInfo.AffinitySum != IntPtr.Zero) && (p.ProcessorAffinity != checkProcessInfo.AffinitySum))
                        affinityDiffers = true;
                }
                catch { }
                if (priorityDiffers | affinityDiffers)
                {
                    // For example, with WaitTime 10 a newly seen mismatched process gets a Wait
                    // stamped now and a log line, and nothing changes until ProcessChangeWait
                    // finds that 10 seconds have passed.
                    if (!waitOk && (checkProcessInfo.WaitTime > 0))
                    {
                        if (checkProcessInfo.WaitList == null)
                        {
                            checkProcessInfo.WaitList = new List<CheckProcessInfo.Wait>(1);
                        }
                        else
                        {
                            try
                            {
                                // A process that is already waiting is left alone, and its entry
                                // keeps its original time.
                                foreach (CheckProcessInfo.Wait wait in checkProcessInfo.WaitList)
                                {
                                    if (wait.ProcessID == p.Id)
                                        return 0;
                                }
                            }
                            catch
                            {
                                return 0;
                            }
                        }
                        try
                        {
                            checkProcessInfo.WaitList.Add(new CheckProcessInfo.Wait(DateTime.Now, p.Id));
                            mainForm.AddLog(string.Format(Resources.ProcessWatcher_ChangeProcess_Log_Message, checkProcessInfo.Name, checkProcessInfo.WaitTime, p.Id), false);
                            waitProcessExists = true;
                        }
                        catch { }
                        return 0;
                    }

                    // Both settings are tried independently; one success is enough to return 1.
                    bool changed = false;
                    if (priorityDiffers)
                    {
                        if (SetProcessPriority(checkProcessInfo, p))
                            changed = true;
                    }
                    if (affinityDiffers)
                    {
                        if (SetProcessorAffinity(checkProcessInfo, p))
                            changed = true;
                    }
                    if (changed)
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Handles due wait entries across all rules. An entry whose WaitTime seconds have passed
        /// is looked up by id, applied with waitOk true if the process still has the rule's name,
        /// and removed whatever the outcome. Entries not yet due keep the flag set and supply the
        /// earliest time.
        /// </summary>
        private void ProcessChangeWait(ref CheckProcessInfo[] checkProcessList)
        {
            bool waiting = false;
            DateTime earliestCheckTime = DateTime.Now;
            foreach (CheckProcessInfo info in checkProcessList)
            {
                if (_stop)
                    break;
                if (info == null)
                    continue;

                if (info.WaitList != null)
                {
                    for (int i = 0; (i < info.WaitList.Count) && !_stop; i++)
                    {
                        if (info.WaitList[i] != null)
                        {
                            ushort changedCount = 0;
                            // For example, with WaitTime 10 an entry stamped at t=0 is due at any
                            // call from t=10 s on.
                            if ((DateTime.Now - info.WaitList[i].CheckTime).TotalSeconds >= info.WaitTime)
                            {
                                try
                                {
                                    using (Process process = Process.GetProcessById(info.WaitList[i].ProcessID))
                                    {
                                        // The name is checked because the id may now belong to a
                                        // different program.
                                        if ((process != null) && (process.ProcessName == info.Name))
                                            changedCount = (ushort)(changedCount + ChangeProcess(info, process, true));
                                    }
                                }
                                catch (ArgumentException)
                                {
                                    // GetProcessById throws ArgumentException when no process with
                                    // that id is running; that case is logged with the rule name
                                    // and the id.
                                    mainForm.AddLog(string.Format(Resources.ProcessWatcher_ProcessChangeWait_Log_WaitNotExists_Error_Message, info.Name, info.WaitList[i].ProcessID), false);
                                }
                                catch { }
                                // Stepping i back keeps the entry that moves into this index from
                                // being skipped.
                                info.WaitList.RemoveAt(i);
                                i--;
                            }
                            else
                            {
                                if (earliestCheckTime > info.WaitList[i].CheckTime)
                                    earliestCheckTime = info.WaitList[i].CheckTime;
                                waiting = true;
                            }
                            if ((changedCount > 0) && !_stop)
                                SetCount(info, changedCount);
                        }
                        else
                        {
                            info.WaitList.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
            // With nothing pending, the worker returns to plain interval sleeps. Otherwise the
            // 1-second check in the loop is measured from the oldest pending entry.
            if (!waiting)
                waitProcessExists = false;
            else
                firstCheckWaitTime = earliestCheckTime;
        }

        /// <summary>
        /// Worker loop. While not stopped, it sleeps in slices of at most 250 ms so that Stop is
        /// noticed quickly, and it runs a scan each time timerInterval ms have passed since
        /// lastCheckTime. A scan rebuilds the rules when ChangedList is set, then applies each rule
        /// to every process of that name and reports the number changed per rule.
        /// </summary>
        private void ProcessWatchThreadMethod()
        {
            CheckProcessInfo[] checkProcessList = null;
            int remaining;
            ushort changedCount;
            Process[] processesByName;
            // Forces the first scan to build the rule snapshot.
            _changedList = true;
            // Backdating by one interval makes the first scan due at once.
            lastCheckTime = DateTime.Now.AddMilliseconds(-timerInterval);
            firstCheckWaitTime = DateTime.Now;
            while (!threadAbort)
            {
                if (_stop)
                {
                    _threadWait = true;
                    // Keeping lastCheckTime at now while paused means that a resume waits a full
                    // interval before scanning.
                    lastCheckTime = DateTime.Now;
                    Thread.Sleep(250);
                }
                else
                {
                    _threadWait = false;
                    while (!_stop)
                    {
                        // For example, with an interval of 30000 ms and 29900 ms elapsed this
                        // gives 100, so one 100 ms sleep and then the scan.
                        remaining = timerInterval - (int)(DateTime.Now - lastCheckTime).TotalMilliseconds;
                        if (waitProcessExists)
                        {
                            if (remaining > 250)
                            {
                                Thread.Sleep(250);
                            }
                            else
                            {
                                if (remaining > 0)
                                {
                                    Thread.Sleep(remaining);
                                    remaining = 0;
                                }
                            }
                            // Pending waits are checked in every slice, not only when a scan is
                            // due, once a second has passed since the earliest of them.
                            if ((DateTime.Now - firstCheckWaitTime).TotalSeconds >= 1d)
                                ProcessChangeWait(ref checkProcessList);
                        }
                        else if (remaining > 250)
                        {
                            Thread.Sleep(250);
                        }
                        else if (remaining > 0)
                        {
                            Thread.Sleep(remaining);
                            remaining = 0;
                        }
                        if (_stop)
                            break;
                        if (remaining <= 0)
                        {
                            if (_changedList)
                            {
                                if (checkProcessList != null)
                                {
                                    // The old rules are disposed first, which drops their error
                                    // and wait lists before the new snapshot replaces them.
                                    for (int i = 0; checkProcessList.Length > i; i++)
                                    {
                                        if (checkProcessList[i] != null)
                                        {
                                            checkProcessList[i].Dispose();
                                            checkProcessList[i] = null;
                                        }
                                    }
                                    checkProcessList = null;
                                }
                                checkProcessList = SetCheckProcessList();
                            }
                            if (checkProcessList != null)
                            {
                                foreach (CheckProcessInfo checkProcessInfo in checkProcessList)
                                {
                                    if (_stop)
                                        break;
                                    if (checkProcessInfo == null)
                                        continue;

                                    try
                                    {
                                        processesByName = Process.GetProcessesByName(checkProcessInfo.Name);
                                    }
                                    catch (Exception exc)
                                    {
                                        processesByName = null;
                                        ErrorTrace(checkProcessInfo, exc, -1, Resources.ProcessWatcher_ProcessWatchThreadMethod_Log_Error_Message);
                                    }

                                    // When no process of this name is running, the rule forgets
                                    // its error ids and pending waits, so a later instance that
                                    // reuses an old id is treated as new. Pending waits are logged
                                    // as lost.
                                    if ((processesByName == null) || (processesByName.Length == 0))
                                    {
                                        if (checkProcessInfo.ErrorProcessIDs != null)
                                        {
                                            checkProcessInfo.ErrorProcessIDs.Clear();
                                            checkProcessInfo.ErrorProcessIDs = null;
                                        }
                                        if (checkProcessInfo.WaitList != null)
                                        {
                                            if (checkProcessInfo.WaitList.Count > 0)
                                                mainForm.AddLog(string.Format(Resources.ProcessWatcher_ProcessWatchThreadMethod_Log_WaitNotExists_Error_Message, checkProcessInfo.Name), false);
                                            checkProcessInfo.WaitList.Clear();
                                            checkProcessInfo.WaitList = null;
                                        }
                                    }
                                    else
                                    {
                                        changedCount = 0;
                                        foreach (Process p in processesByName)
                                        {
                                            try
                                            {
                                                changedCount = (ushort)(changedCount + ChangeProcess(checkProcessInfo, p, false));
                                            }
                                            catch
                                            {
                                                // If ChangeProcess throws, the process object is
                                                // disposed here.
                                                if (p != null)
                                                {
                                                    try
                                                    {
                                                        p.Dispose();
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                        if (_stop)
                                            break;
                                        // One count update per rule per scan, holding the number
                                        // of processes changed.
                                        if (changedCount > 0)
                                            SetCount(checkProcessInfo, changedCount);
                                    }
                                }
                            }
                            // The next interval is measured from the end of this scan.
                            lastCheckTime = DateTime.Now;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Signals the worker to leave its loops and waits up to 3 seconds for it. The reference is
        /// dropped even if the thread is still running by then, and a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (thread != null)
            {
                threadAbort = true;
                _stop = true;
                thread.Join(3000);
                thread = null;
            }
        }

        /// <summary>
        /// Snapshot of one checked row, used by the worker thread. An AffinitySum of zero means no
        /// affinity rule, and WaitTime is in seconds. ErrorProcessIDs holds the ids to skip, and
        /// WaitList holds the processes waiting for WaitTime to pass.
        /// </summary>
        private class CheckProcessInfo : IDisposable
        {
            public string Name { get; set; }
            public IntPtr AffinitySum { get; private set; }
            public ProcessPriorityClass Priority { get; private set; }
            public ushort WaitTime { get; set; }
            public List<int> ErrorProcessIDs { get; set; }
            public List<Wait> WaitList { get; set; }

            public CheckProcessInfo(IntPtr affinitySum, ProcessPriorityClass priority)
            {
                AffinitySum = affinitySum;
                Priority = priority;
            }

            /// <summary>
            /// Only drops the lists; the worker disposes the old rules before rebuilding.
            /// </summary>
            public void Dispose()
            {
                if (ErrorProcessIDs != null)
                    ErrorProcessIDs = null;
                if (WaitList != null)
                    WaitList = null;
            }

            /// <summary>
            /// One deferred process: its id and the time it was first found mismatched.
            /// </summary>
            public class Wait
            {
                public DateTime CheckTime { get; set; }
                public int ProcessID { get; set; }

                public Wait(DateTime checkTime, int processID)
                {
                    CheckTime = checkTime;
                    ProcessID = processID;
                }
            }
        }
    }
}
