/*
 * Builds processor affinity bit masks: one with a bit for every logical processor, and one from a
 * comma-separated list of 1-based core numbers.
 */
namespace ApplicationPriorityChanger
{
    using System;

    public class ProcessorInfo
    {
        /// <summary>
        /// Cached full mask. Zero means it is not yet computed, so the getter tries again on each
        /// call until the cast succeeds.
        /// </summary>
        private static IntPtr _maxProcessorAffinityNumber = IntPtr.Zero;

        public static IntPtr MaxProcessorAffinityNumber
        {
            get
            {
                if (_maxProcessorAffinityNumber == IntPtr.Zero)
                {
                    long mask = 0L;
                    // With 4 logical processors this sets bits 0 to 3, which gives 15.
                    for (int i = 0; i < Environment.ProcessorCount; i++)
                        mask |= 1L << i;
                    try
                    {
                        // In a 32-bit process the cast to IntPtr throws when the mask needs more
                        // than 32 bits, and the field then stays zero.
                        _maxProcessorAffinityNumber = (IntPtr)mask;
                    }
                    catch { }
                }

                return _maxProcessorAffinityNumber;
            }
        }

        /// <summary>
        /// Core 1 maps to bit 0, so "1,3" gives 1 + 4 = 5. A null or empty string means all
        /// processors.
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
                string[] coreTexts = processorAffinityStr.Split(new char[] { ',' });
                long mask = 0L;
                foreach (string coreText in coreTexts)
                {
                    int core;
                    // Entries that do not parse, or are below core 1, are skipped; if none is left
                    // the result is zero, which callers treat as "no affinity rule".
                    if (int.TryParse(coreText, out core) && core > 0)
                        mask |= 1L << (core - 1);
                }
                try
                {
                    // As above, a failed cast leaves the result zero.
                    result = (IntPtr)mask;
                }
                catch { }
            }
            return result;
        }
    }
}
