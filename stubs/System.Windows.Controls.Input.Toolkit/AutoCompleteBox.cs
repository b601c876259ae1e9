// Stand-in for the WPF Toolkit's AutoCompleteBox (System.Windows.Controls.Input.Toolkit is not served
// by any registry here): a text box whose drop-down suggests the items of ItemsSource that start with
// the typed text. Only the members that the client's code and XAML use are here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace System.Windows.Controls
{
    /// <summary>
    /// A text box with a drop-down list of suggestions taken from <see cref="ItemsSource"/>.
    /// Typing filters the suggestions and opens the list; Up and Down move through it, Enter or a
    /// click picks an item, Escape closes the list. <see cref="SelectedItem"/> is set only by
    /// picking or moving through the list, never by typed text.
    /// </summary>
    [TemplatePart(Name = TextBoxPartName, Type = typeof(TextBox))]
    [TemplatePart(Name = SelectorPartName, Type = typeof(ListBox))]
    public class AutoCompleteBox : Control
    {
        private const string TextBoxPartName = "PART_TextBox";
        private const string SelectorPartName = "PART_Selector";

        /// <summary>
        /// Identifies the <see cref="Text"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(AutoCompleteBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(AutoCompleteBox), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="SelectedItem"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(AutoCompleteBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Identifies the <see cref="IsDropDownOpen"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            nameof(IsDropDownOpen), typeof(bool), typeof(AutoCompleteBox),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsDropDownOpenChanged));

        /// <summary>
        /// Identifies the <see cref="TextChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent TextChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(TextChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AutoCompleteBox));

        private TextBox textBox;
        private ListBox selector;
        private bool isPicking;

        static AutoCompleteBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AutoCompleteBox), new FrameworkPropertyMetadata(typeof(AutoCompleteBox)));
            // Tab moves straight into the inner text box.
            IsTabStopProperty.OverrideMetadata(typeof(AutoCompleteBox), new FrameworkPropertyMetadata(false));
        }

        /// <summary>
        /// Occurs when <see cref="Text"/> changes.
        /// </summary>
        public event RoutedEventHandler TextChanged
        {
            add { AddHandler(TextChangedEvent, value); }
            remove { RemoveHandler(TextChangedEvent, value); }
        }

        /// <summary>
        /// Gets or sets the text in the box.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the items that are suggested.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the suggestion that is highlighted or was picked; null after typing.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the list of suggestions is open.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            if (selector != null)
            {
                selector.PreviewMouseLeftButtonUp -= OnSelectorMouseUp;
            }

            base.OnApplyTemplate();
            textBox = GetTemplateChild(TextBoxPartName) as TextBox;
            selector = GetTemplateChild(SelectorPartName) as ListBox;

            if (selector != null)
            {
                selector.PreviewMouseLeftButtonUp += OnSelectorMouseUp;
            }
        }

        /// <summary>
        /// Focus given to the box itself goes on to its text box.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            if (ReferenceEquals(e.OriginalSource, this) && textBox != null)
            {
                textBox.Focus();
            }
        }

        /// <summary>
        /// The list closes when the keyboard focus leaves the box.
        /// </summary>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);

            if (!(bool)e.NewValue)
            {
                IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Up, Down and Escape are taken before the text box sees them.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (e.Handled || selector == null)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Down:
                case Key.Up:
                    if (IsDropDownOpen)
                    {
                        MoveSelection(e.Key == Key.Down ? 1 : -1);
                    }
                    else
                    {
                        IsDropDownOpen = true;
                    }

                    e.Handled = true;
                    break;
                case Key.Escape:
                    if (IsDropDownOpen)
                    {
                        IsDropDownOpen = false;
                        e.Handled = true;
                    }

                    break;
            }
        }

        /// <summary>
        /// Enter picks the highlighted suggestion. It is handled on the bubbling pass, so that a
        /// PreviewKeyDown handler of the box's user sees the open list and the highlighted item first.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (!e.Handled && e.Key == Key.Enter && IsDropDownOpen && SelectedItem != null)
            {
                Pick(SelectedItem);
                e.Handled = true;
            }
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteBox)d;

            if (!box.isPicking)
            {
                box.SelectedItem = null;

                // Only typing opens the list; a value set by a binding while the box has no focus
                // does not.
                if (box.IsKeyboardFocusWithin)
                {
                    box.RefreshSuggestions();
                    box.IsDropDownOpen = !string.IsNullOrEmpty(box.Text) && box.selector != null && box.selector.HasItems;
                }
            }

            box.RaiseEvent(new RoutedEventArgs(TextChangedEvent, box));
        }

        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteBox)d;

            if ((bool)e.NewValue)
            {
                box.RefreshSuggestions();

                // An empty list is not shown.
                if (box.selector == null || !box.selector.HasItems)
                {
                    box.IsDropDownOpen = false;
                }
            }
        }

        /// <summary>
        /// Fills the list with the items whose text starts with the typed text, ignoring case; all
        /// items while the box is empty.
        /// </summary>
        private void RefreshSuggestions()
        {
            if (selector == null)
            {
                return;
            }

            string text = Text ?? string.Empty;
            IEnumerable<object> items = ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>();
            selector.ItemsSource = items
                .Where(item => item != null && item.ToString().StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                .ToList();
        }

        private void MoveSelection(int step)
        {
            int index = Math.Max(-1, Math.Min(selector.Items.Count - 1, selector.SelectedIndex + step));
            selector.SelectedIndex = index;

            if (selector.SelectedItem != null)
            {
                selector.ScrollIntoView(selector.SelectedItem);
            }

            SelectedItem = selector.SelectedItem;
        }

        private void OnSelectorMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (ItemsControl.ContainerFromElement(selector, (DependencyObject)e.OriginalSource) is ListBoxItem container)
            {
                Pick(selector.ItemContainerGenerator.ItemFromContainer(container));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Puts the picked item's text into the box and closes the list.
        /// </summary>
        private void Pick(object item)
        {
            isPicking = true;

            try
            {
                Text = item.ToString();
            }
            finally
            {
                isPicking = false;
            }

            SelectedItem = item;
            IsDropDownOpen = false;

            if (textBox != null)
            {
                textBox.CaretIndex = textBox.Text.Length;
            }
        }
    }
}
