/*
 * The address line is computed once in the constructor from the network info provider. Each click
 * on the firewall item checks elevation again, then either navigates to the firewall page or
 * requests an elevated restart.
 */
using System;
using System.Linq;
using TalriZo.Common;
using TalriZo.LifeCycle;
using TalriZo.Network;
using TalriZo.UAC;
using TalriZo.Utils;
using TalriZo.Views.Common;
using TalriZo.Views.Common.Cards;
using TalriZo.Views.Network.Firewall;

namespace TalriZo.Views.Network
{
    /// <summary>
    /// Network card: this PC's local addresses, and the way to the firewall page.
    /// </summary>
    public class NetworkInfoCardVM : ChildScreenBase
    {
        private readonly IPageNavigator _navigator;
        private readonly Elevation _elevation;
        private readonly RestartRequester _restartRequester;

        public NetworkInfoCardVM(NetworkInfoProvider networkInfo, IPageNavigator navigator, Elevation elevation,
            RestartRequester restartRequester)
        {
            // The provider is not stored, so the address line never refreshes after construction.
            if (networkInfo == null) throw new ArgumentNullException(nameof(networkInfo));
            _navigator = navigator ?? throw new ArgumentNullException(nameof(navigator));
            _elevation = elevation ?? throw new ArgumentNullException(nameof(elevation));
            _restartRequester = restartRequester ?? throw new ArgumentNullException(nameof(restartRequester));

            // ToList enumerates the addresses once for both the emptiness test and the join. Two
            // addresses A and B give the line "A, B".
            var addresses = networkInfo.GetLocalIpAddresses().ToList();
            Card = new CardVM("Network", new object[]
            {
                new TwoLineCardItemVM("This PC's address",
                    addresses.IsEmpty() ? "No network found" : string.Join(", ", addresses)),
                new ClickableTwoLineCardItemVM("Firewall", "Let phones reach this PC", OpenFirewallPage)
            });
        }

        public CardVM Card { get; }

        /// <summary>
        /// Firewall rules can only be changed as administrator, so the program restarts elevated
        /// first where it is not.
        /// </summary>
        private void OpenFirewallPage()
        {
            var isElevated = _elevation.IsElevated();
            // The event is sent before branching and is labelled with the elevation state found on
            // this click.
            Analytics.SendEvent("network", "clicked_on_firewall", isElevated ? "elevated" : "not_elevated");
            if (isElevated)
            {
                _navigator.NavigateTo<ApplicationFirewallPageVM>();
            }
            else
            {
                _restartRequester.RestartAsAdmin();
            }
        }
    }
}
