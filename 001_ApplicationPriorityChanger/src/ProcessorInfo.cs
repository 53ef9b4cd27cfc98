namespace ApplicationPriorityChanger
{
    using System;

    public class ProcessorInfo
    {
        private static IntPtr _maxProcessorAffinityNumber = IntPtr.Zero;

        /// <summary>
        /// Bitmask with one bit per logical processor, e.g. 4 processors give 0b1111 = 15; it is
        /// cached after the first nonzero result.
        /// </summary>
        public static IntPtr MaxProcessorAffinityNumber
        {
            get
            {
                if (_maxProcessorAffinityNumber == IntPtr.Zero)
                {
                    long num = 0L;
                    // Shifting a long keeps counts up to 63 valid; 64 or more would wrap the shift
                    // amount.
                    for (int i = 0; i < Environment.ProcessorCount; i++)
                        num |= 1L << i;
                    try
                    {
                        _maxProcessorAffinityNumber = (IntPtr)num;
                    }
                    catch { }
                }

                return _maxProcessorAffinityNumber;
            }
        }

        /// <summary>
        /// Turns a comma list of 1-based core numbers into a mask, e.g. "1,3" gives 0b101 = 5.
        /// Empty or null means all cores.
        /// </summary>
        public static IntPtr GetProcessorAffinitySum(string processorAffinityStr)
        {
            IntPtr result = IntPtr.Zero;

            if (string.IsNullOrEmpty(processorAffinityStr))
            {
                result = MaxProcessorAffinityNumber;
            }
            else
            {
                string[] strArray = processorAffinityStr.Split(new char[] { ',' });
                long num = 0L;
                foreach (string str in strArray)
                {
                    int num2;
                    // Entries that do not parse, or are below core 1, are skipped; if none is left
                    // the result is zero, which callers treat as "no affinity rule".
                    if (int.TryParse(str, out num2) && num2 > 0)
                        num |= 1L << (num2 - 1);
                }
                try
                {
                    result = (IntPtr)num;
                }
                catch { }
            }
            return result;
        }
    }
}
