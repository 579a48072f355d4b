/*
 * Runs every held session action's Start in order, then each End in that same order; an exception
 * from one action stops the rest. The constructor snapshots the actions with ToList.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalriZo.Sessions
{
    public class Session
    {
        private readonly IReadOnlyCollection<ISessionAction> _sessionActions;

        public Session(IEnumerable<ISessionAction> sessionActions)
        {
            _sessionActions = sessionActions.ToList();
        }

        public void Start()
        {
            foreach (var sessionAction in _sessionActions)
            {
                sessionAction.Start();
            }
        }

        public void End()
        {
            foreach (var sessionAction in _sessionActions)
            {
                sessionAction.End();
            }
        }
    }
}
