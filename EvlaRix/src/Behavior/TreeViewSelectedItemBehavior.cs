using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace EvlaRix.Behavior
{
  /// <summary>
  /// Exposes TreeView.SelectedItem, which is read-only, as a dependency property so it can be bound
  /// in XAML.
  /// </summary>
  internal class TreeViewSelectedItemBehavior : Behavior<TreeView>
  {
    // DP for AssociatedObject.SelectedItem property to make this readable binding object
    public object SelectedItem
    {
      get { return GetValue(SelectedItemProperty); }
      set { SetValue(SelectedItemProperty, value); }
    }

    // Register DP
    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.Register("SelectedItem", typeof(object), typeof(TreeViewSelectedItemBehavior),
            new UIPropertyMetadata(null, OnSelectedItemChanged));

    // Called when SelectedItem DP changed by binding
    private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      // Only a TreeViewItem container can be selected this way; a bound data item is stored but
      // does not change the tree's selection.
      var item = e.NewValue as TreeViewItem;
      if (item != null)
      {
        item.SetValue(TreeViewItem.IsSelectedProperty, true);
      }
    }

    // Called when attach
    protected override void OnAttached()
    {
      base.OnAttached();
      AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
    }

    // Called when dettach
    protected override void OnDetaching()
    {
      base.OnDetaching();
      // The behavior may detach after its tree is gone, so a null check comes before
      // unsubscribing.
      if (AssociatedObject == null)
        return;
      AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
    }

    // refrect AssociatedObject's SelectedItem change to this readable binding object property
    private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      // Writing the property also runs OnSelectedItemChanged, which only acts on TreeViewItem
      // values.
      SelectedItem = e.NewValue;
    }
  }
}
