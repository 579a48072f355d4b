/*
 * User control whose Rules dependency property carries the firewall rules it displays, defaulting
 * to null.
 */
using System.Collections.Generic;
using System.Windows;

namespace TalriZo.Views.Network.Firewall.Parts
{
    public partial class RulesListView
    {
        public static readonly DependencyProperty RulesProperty = DependencyProperty.Register(
            "Rules",
            typeof(IReadOnlyCollection<FirewallRuleVM>),
            typeof(RulesListView),
            new PropertyMetadata(null)
        );

        public RulesListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and styles set the value through the dependency property system without calling
        /// this wrapper, so extra logic here would be skipped.
        /// </summary>
        public IReadOnlyCollection<FirewallRuleVM> Rules
        {
            get => (IReadOnlyCollection<FirewallRuleVM>) GetValue(RulesProperty);
            set => SetValue(RulesProperty, value);
        }
    }
}
