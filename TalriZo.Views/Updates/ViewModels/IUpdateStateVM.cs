/*
 * Update state views accept a status and report whether it matches them.
 */
using TalriZo.Views.Updates.Status;

namespace TalriZo.Views.Updates.ViewModels
{
    internal interface IUpdateStateVM
    {
        void SetStatus(IStatus status);

        bool IsTypeMatch(IStatus status);
    }
}
