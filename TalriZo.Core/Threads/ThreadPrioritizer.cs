/*
 * Registers the calling thread with the Windows multimedia class scheduler under the Pro Audio
 * task and later reverts it, reporting outcomes to analytics instead of throwing.
 * StartPrioritization stores the returned handle only on success. StopPrioritization reverts with
 * that handle and then clears it, so Stop does nothing if Start failed or Stop already ran.
 */
using System;
using System.Collections.Generic;
using TalriZo.Utils;

namespace TalriZo.Threads
{
    public class ThreadPrioritizer : IThreadPrioritizer
    {
        private const string TaskName = "Pro Audio";
        private IntPtr? _taskHandle;

        public void StartPrioritization()
        {
            _taskHandle = null;
            try
            {
                // Zero asks the scheduler to assign a new task index, and the call writes the
                // assigned index back through the ref parameter.
                var taskIndex = 0U;
                var result = AvSetMmThreadCharacteristics(TaskName, ref taskIndex);

                var isSuccess = result.ToInt32() != 0;
                if (isSuccess)
                {
                    _taskHandle = result;
                    Analytics.SendEvent("threads", "priorization success");
                    return;
                }

                // SetLastError on the import keeps the Win32 error from the failed call so it can
                // be read here. Codes outside the table are reported by their number.
                var error = FindError();

                Analytics.SendEvent("threads", "priorization fail", error);
            }
            catch (Exception ex)
            {
                Analytics.SendException(ex);
            }
        }

        public void StopPrioritization()
        {
            if (!_taskHandle.HasValue) return;

            try { AvRevertMmThreadCharacteristics(_taskHandle.Value); }
            catch (Exception ex) { Analytics.SendException(ex); }
            finally { _taskHandle = null; }
        }

        private readonly Dictionary<int, string> _errorCodes = new Dictionary<int, string>()
        {
            { 1551, "ERROR_INVALID_TASK_INDEX" },
            { 1550, "ERROR_INVALID_TASK_NAME" },
            { 1314, "ERROR_PRIVILEGE_NOT_HELD" },
        };

        private string FindError()
        {
            var lastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            string value;
            return _errorCodes.TryGetValue(lastError, out value) ? value : string.Format("Unknown error: {0}", lastError);
        }

        [System.Runtime.InteropServices.DllImport("Avrt.dll", EntryPoint = "AvSetMmThreadCharacteristics", SetLastError = true)]
        private static extern IntPtr AvSetMmThreadCharacteristics(string taskName, ref uint taskIndex);

        [System.Runtime.InteropServices.DllImport("Avrt.dll", EntryPoint = "AvRevertMmThreadCharacteristics")]
        private static extern bool AvRevertMmThreadCharacteristics(IntPtr avrtHandle);
    }
}
