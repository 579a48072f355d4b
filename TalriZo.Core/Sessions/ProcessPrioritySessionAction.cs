/*
 * Raises the current process to AboveNormal priority when a session starts and returns it to
 * Normal when it ends. A failed priority change is reported to Analytics and swallowed, so session
 * start and end carry on.
 */
using System;
using System.Diagnostics;
using TalriZo.Utils;

namespace TalriZo.Sessions
{
    public class ProcessPrioritySessionAction : ISessionAction
    {
        public void Start()
        {
            SetPriority(ProcessPriorityClass.AboveNormal);
        }

        public void End()
        {
            SetPriority(ProcessPriorityClass.Normal);
        }

        private void SetPriority(ProcessPriorityClass newPriority)
        {
            try
            {
                var currentProcess = Process.GetCurrentProcess();
                currentProcess.PriorityClass = newPriority;
            }
            catch (Exception ex)
            {
                Analytics.SendEvent("session", "can't change the process' priority", ex.Message);
                Analytics.SendException(ex);
            }
        }
    }
}
