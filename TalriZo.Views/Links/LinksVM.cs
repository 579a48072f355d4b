/*
 * Loads the link list from remote configuration and shows each entry as a LinkVM.
 * OnChildInitialize subscribes to the config source and sends each value it produces to Render.
 * Render sets the panel's visibility and fills Links. OnLinkClick opens a chosen link if it is an
 * absolute web address and reports any failure to analytics and the snackbar.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using TalriZo.Common;
using TalriZo.Links;
using TalriZo.Rx;
using TalriZo.Utils;
using TalriZo.Views.Common;
using MaterialDesignThemes.Wpf;

namespace TalriZo.Views.Links
{
    public class LinksVM : ChildScreenBase
    {
        private readonly IRemoteConfig<LinkCollection> _linkConfig;
        private readonly ISnackbarMessageQueue _snackbarQueue;
        private readonly ISchedulers _schedulers;

        public ObservableValue<Visibility> Visibility { get; } = new ObservableValue<Visibility>();

        public LinksVM(
            IRemoteConfig<LinkCollection> linkConfig,
            ISnackbarMessageQueue snackbarQueue,
            ISchedulers schedulers
        )
        {
            _linkConfig = linkConfig ?? throw new ArgumentNullException(nameof(linkConfig));
            _snackbarQueue = snackbarQueue ?? throw new ArgumentNullException(nameof(snackbarQueue));
            _schedulers = schedulers ?? throw new ArgumentNullException(nameof(schedulers));
        }

        public ObservableCollection<LinkVM> Links { get; } = new ObservableCollection<LinkVM>();

        /// <summary>
        /// The returned subscription is the only handle on the config stream, so disposing it stops
        /// further Render calls; a new LinkCollection is passed to Get.
        /// </summary>
        public override IDisposable OnChildInitialize() =>
            _linkConfig.Get(new LinkCollection())
                .SubscribeOnIoObserveOnMain(_schedulers)
                .Subscribe(Render);

        /// <summary>
        /// Public so it can also be called directly; each call recomputes visibility from the given
        /// collection before filling Links.
        /// </summary>
        public void Render(LinkCollection links)
        {
            if (links == null) throw new ArgumentNullException(nameof(links));
            // An empty collection collapses the whole panel rather than showing an empty list.
            Visibility.Value = links.IsNotEmpty()
                ? System.Windows.Visibility.Visible
                : System.Windows.Visibility.Collapsed;
            Links.Set(links.Select(Create));
        }

        /// <summary>
        /// A null entry inside the collection throws here, which aborts the Render call.
        /// </summary>
        private LinkVM Create(Link link)
        {
            if (link == null) throw new ArgumentNullException(nameof(link));
            return new LinkVM(link);
        }

        public void OnLinkClick(LinkVM link)
        {
            if (link == null) throw new ArgumentNullException(nameof(link));
            // The click event is sent before validation, so rejected or failing links are still
            // counted as clicks.
            Analytics.SendEvent("links", "clicked_on_link", link.Id);
            try
            {
                if (!Uri.TryCreate(link.Url, UriKind.Absolute, out var uri)
                    || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                    throw new InvalidOperationException("Unsupported link address.");
                Process.Start(uri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                Analytics.SendEvent("links", "link_failed", ex.Message);
                Analytics.SendException(ex);
                _snackbarQueue.Enqueue($"Couldn't launch the link: {ex.Message}");
            }
        }
    }
}
