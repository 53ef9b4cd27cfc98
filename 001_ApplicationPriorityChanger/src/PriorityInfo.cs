/*
 * Converts between ProcessPriorityClass values and their localized display names from Resources in
 * both directions, and gives a 0–5 rank for a display name. Unknown input falls back to Normal, or
 * to -1 for the rank.
 */
namespace ApplicationPriorityChanger
{
    using ApplicationPriorityChanger.Properties;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    public class PriorityInfo
    {
        /// <summary>
        /// One localized name per priority class. PriorityClassToStr and StrToPriorityClass both
        /// read this table, so a class missing here maps to Normal in both directions.
        /// </summary>
        private static readonly Dictionary<ProcessPriorityClass, string> priorityClassToStringDic = new Dictionary<ProcessPriorityClass, string>
        {
            { 
                ProcessPriorityClass.RealTime, 
                Resources.ProcessPriorityClass_RealTime 
            },
            { 
                ProcessPriorityClass.High,
                Resources.ProcessPriorityClass_High
            },
            { 
                ProcessPriorityClass.AboveNormal,
                Resources.ProcessPriorityClass_AboveNormal
            },
            { 
                ProcessPriorityClass.Normal,
                Resources.ProcessPriorityClass_Normal
            },
            { 
                ProcessPriorityClass.BelowNormal,
                Resources.ProcessPriorityClass_BelowNormal
            },
            { 
                ProcessPriorityClass.Idle,
                Resources.ProcessPriorityClass_Idle
            }
        };

        /// <summary>
        /// Ranks a display name from lowest to highest priority: Idle is 0 and RealTime is 5, so
        /// the High text gives 4. Text matching none of the six names, including null, yields -1.
        /// The comparison is exact and case-sensitive, against the names for the current resource
        /// culture.
        /// </summary>
        public static int PriorityStrToInt(string str)
        {
            int returnValue = -1;
            if (str == Resources.ProcessPriorityClass_Idle)
                returnValue = 0;
            else if (str == Resources.ProcessPriorityClass_BelowNormal)
                returnValue = 1;
            else if (str == Resources.ProcessPriorityClass_Normal)
                returnValue = 2;
            else if (str == Resources.ProcessPriorityClass_AboveNormal)
                returnValue = 3;
            else if (str == Resources.ProcessPriorityClass_High)
                returnValue = 4;
            else if (str == Resources.ProcessPriorityClass_RealTime)
                returnValue = 5;
            return returnValue;
        }

        /// <summary>
        /// A class that is not in the table falls back to the Normal text instead of throwing.
        /// </summary>
        public static string PriorityClassToStr(ProcessPriorityClass pClass)
        {
            if (priorityClassToStringDic.ContainsKey(pClass))
                return priorityClassToStringDic[pClass];
            else
                return Resources.ProcessPriorityClass_Normal;
        }

        public static ProcessPriorityClass StrToPriorityClass(string str)
        {
            // Reverse lookup by a linear scan over the table. Text that is not one of the current
            // names gives Normal.
            if (priorityClassToStringDic.ContainsValue(str))
                return priorityClassToStringDic.First(x => x.Value == str).Key;
            else
                return ProcessPriorityClass.Normal;
        }
    }
}
