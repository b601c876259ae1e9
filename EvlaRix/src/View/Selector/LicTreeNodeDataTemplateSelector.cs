/*
 * Picks the tree-view template for each feature node, checking category first and then the
 * feature's state. Available and Special features go through a fixed priority: passive-active,
 * trial running, trial available, license applied, then trial expired. Each template comes from a
 * settable property, so one left unset is returned as null.
 */
using System.Windows.Controls;
using EvlaRix.Model;
using System.Windows;

namespace EvlaRix.View.Selector
{
    class LicTreeNodeDataTemplateSelector : DataTemplateSelector
    {
        public HierarchicalDataTemplate CategoryTemplate { get; set; }
        public HierarchicalDataTemplate FeatureAppliedTemplate { get; set; }
        public HierarchicalDataTemplate TrialAppliedTempldate { get; set; }
        public HierarchicalDataTemplate TrialExpiredTemplate { get; set; }
        public HierarchicalDataTemplate TrialAvailableTemplate { get; set; }
        public HierarchicalDataTemplate DefaultFunctionTemplate { get; set; }
        public HierarchicalDataTemplate InDevelopmenTemplate { get; set; }
        public HierarchicalDataTemplate PassiveActiveTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A direct cast: a null item reaches the check below, but an item of any other type
            // throws InvalidCastException.
            var model = (TreeModel<DisplayFeatureTreeItem>)item;

            if (null == model)
                return null;

            var itm = model.Content;

            if (null == itm)
                return null;

            // A category node always gets CategoryTemplate, whatever its State.
            if (itm.IsCategory)
                return CategoryTemplate;

            switch (itm.State)
            {
                case FeatureState.AvailableByDefault:
                    return DefaultFunctionTemplate;

                case FeatureState.InDevelopment:
                    return InDevelopmenTemplate;

                // Check order decides ties: a node with both TrialIsActiveNow and LicenseApplied
                // true gets TrialAppliedTempldate, because the trial check runs first.
                case FeatureState.Special:
                case FeatureState.Available:
                    if (itm.IsPassiveActive)
                        return PassiveActiveTemplate;
                    if (itm.TrialIsActiveNow)
                        return TrialAppliedTempldate;
                    if (itm.TrialIsAvailable)
                        return TrialAvailableTemplate;
                    if (itm.LicenseApplied)
                        return FeatureAppliedTemplate;
                    if (!itm.TrialIsAvailable)
                        return TrialExpiredTemplate;
                    break;

                // NotImplemented and any state not listed above get no template from this
                // selector.
                case FeatureState.NotImplemented:
                    return null;

                default:
                    return null;
            }
            return null;
        }
    }
}
