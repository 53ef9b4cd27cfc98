/*
 * Holds the user settings as one shared instance that is read from and written to an XML file with
 * XmlSerializer. The public read/write properties form the XML content, and the constructor
 * supplies the defaults used when no file has been loaded. CheckProcessInfo carries one saved
 * process rule.
 */
namespace ApplicationPriorityChanger
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Xml.Serialization;

    [Serializable]
    public class setting
    {
        private bool _logDisable;
        private bool _logWeightSave;
        private bool _doNotErrorLog;
        private bool _autoSave;
        private bool _hideStart;
        private bool _processWatchTimerSecondInterval;

        private int _processWatchTimerInterval;

        private string[][] _checkProcess;
        private List<CheckProcessInfo> _checkProcessList;

        /// <summary>
        /// Holds the shared instance; as a static field it is not written by XmlSerializer.
        /// </summary>
        [NonSerialized]
        private static setting _instance;

        public bool logDisable
        {
            get { return _logDisable; }
            set { _logDisable = value; }
        }

        public bool logWeightSave
        {
            get { return _logWeightSave; }
            set { _logWeightSave = value; }
        }

        public bool doNotErrorLog
        {
            get { return _doNotErrorLog; }
            set { _doNotErrorLog = value; }
        }

        public bool hideStart
        {
            get { return _hideStart; }
            set { _hideStart = value; }
        }
        public bool autoSave
        {
            get { return _autoSave; }
            set { _autoSave = value; }
        }

        public bool processWatchTimerSecondInterval
        {
            get { return _processWatchTimerSecondInterval; }
            set { _processWatchTimerSecondInterval = value; }
        }

        public int processWatchTimerInterval
        {
            get { return _processWatchTimerInterval; }
            set { _processWatchTimerInterval = value; }
        }

        public string[][] checkProcess
        {
            get { return _checkProcess; }
            set { _checkProcess = value; }
        }

        public List<CheckProcessInfo> checkProcessList
        {
            get { return _checkProcessList; }
            set { _checkProcessList = value; }
        }

        /// <summary>
        /// The defaults are an interval of 30 with the seconds flag set, which
        /// ProcessWatcher.ChangeTimer turns into 30000 ms. logWeightSave and autoSave are on, the
        /// other flags are false, and checkProcess starts as three empty arrays.
        /// </summary>
        public setting()
        {
            this._logWeightSave = true;
            this._autoSave = true;
            this._processWatchTimerSecondInterval = true;
            this._processWatchTimerInterval = 30;
            this._checkProcess = new string[][] { new string[0], new string[0], new string[0] };
            this._checkProcessList = new List<CheckProcessInfo>();
        }

        /// <summary>
        /// Numbers the fields of a saved process entry: Enable is 0, ProcessName 1, Priority 2 and
        /// ProcessorAffinity 3.
        /// </summary>
        public enum SettingCheckProcess : int
        {
            Enable,
            ProcessName,
            Priority,
            ProcessorAffinity
        }

        /// <summary>
        /// Creates an instance with the defaults on first access if nothing has been loaded or
        /// assigned. XmlIgnore keeps this property out of the XML.
        /// </summary>
        [XmlIgnore]
        public static setting Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new setting();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        /// <summary>
        /// The instance is cleared before the file is opened. If the file is missing or cannot be
        /// deserialized, the exception propagates and the next Instance access yields fresh
        /// defaults, not the old values.
        /// </summary>
        public static void LoadFromXmlFile(string path)
        {
            _instance = null;

            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(setting));
                _instance = (setting)serializer.Deserialize(fs);
            }
        }

        /// <summary>
        /// Writes the current shared instance; FileMode.Create replaces any existing file.
        /// </summary>
        public static void SaveToXmlFile(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(setting));
                serializer.Serialize(fs, _instance);
            }
        }

        /// <summary>
        /// One saved process rule: whether it is enabled, the process name, the target priority
        /// class, the processor affinity as text, and a wait time.
        /// </summary>
        public class CheckProcessInfo
        {
            private bool _enable;
            private string _name;
            private ProcessPriorityClass _priority;
            private string _processorAffinity;
            private ushort _waitTime;

            public bool Enable
            {
                get { return _enable; }
                set { _enable = value; }
            }

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public ProcessPriorityClass Priority
            {
                get { return _priority; }
                set { _priority = value; }
            }

            public string ProcessorAffinity
            {
                get { return _processorAffinity; }
                set { _processorAffinity = value; }
            }

            public ushort WaitTime
            {
                get { return _waitTime; }
                set { _waitTime = value; }
            }
        }
    }
}
