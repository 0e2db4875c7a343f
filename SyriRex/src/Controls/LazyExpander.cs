/*
 * Stacks a tappable header container over a content container. A tap flips IsExpanded. Its change
 * handler, and the change handlers of both content properties, run ShowContent, which puts the
 * view for the current state into the content container; after that, IsExpandedChanged is raised.
 * IsExpanded binds two-way by default, so a tap also writes back to a bound source. Only the view
 * for the current state is a child: switching replaces one view with the other rather than hiding
 * it.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    /// <summary>
    /// A header over CollapsedContent, or over ExpandedContent while IsExpanded; tapping the header
    /// toggles it. The expanded content joins the page only when it is first shown.
    /// </summary>
    public class LazyExpander : ContentView
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(
            nameof(Header), typeof(View), typeof(LazyExpander),
            propertyChanged: (bindable, oldValue, newValue) => ((LazyExpander)bindable)._header.Content = (View)newValue);

        public static readonly BindableProperty CollapsedContentProperty = BindableProperty.Create(
            nameof(CollapsedContent), typeof(View), typeof(LazyExpander), propertyChanged: ShowContent);

        public static readonly BindableProperty ExpandedContentProperty = BindableProperty.Create(
            nameof(ExpandedContent), typeof(View), typeof(LazyExpander), propertyChanged: ShowContent);

        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(
            nameof(IsExpanded), typeof(bool), typeof(LazyExpander), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var expander = (LazyExpander)bindable;
                // The content is swapped before the event is raised, so handlers already see the
                // new view in place.
                ShowContent(bindable, oldValue, newValue);
                expander.IsExpandedChanged?.Invoke(expander, (bool)newValue);
            });

        private readonly ContentView _header = new ContentView();
        private readonly ContentView _content = new ContentView();

        public LazyExpander()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => IsExpanded = !IsExpanded;
            _header.GestureRecognizers.Add(tap);
            Content = new StackLayout { Spacing = 0, Children = { _header, _content } };
            // InvalidateMeasure is protected on VisualElement. This command exposes it so that
            // bound content can ask for the expander to be measured again.
            ForceUpdateSizeCommand = new Command(InvalidateMeasure);
        }

        public event EventHandler<bool> IsExpandedChanged;

        /// <summary>
        /// Measures the expander again after its content changed size.
        /// </summary>
        public ICommand ForceUpdateSizeCommand { get; }

        public View Header
        {
            get => (View)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public View CollapsedContent
        {
            get => (View)GetValue(CollapsedContentProperty);
            set => SetValue(CollapsedContentProperty, value);
        }

        public View ExpandedContent
        {
            get => (View)GetValue(ExpandedContentProperty);
            set => SetValue(ExpandedContentProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        private static void ShowContent(BindableObject bindable, object oldValue, object newValue)
        {
            var expander = (LazyExpander)bindable;
            // Runs when either content property or IsExpanded changes. Setting the content that is
            // not currently chosen still runs this, but it only assigns the view already shown.
            expander._content.Content = expander.IsExpanded ? expander.ExpandedContent : expander.CollapsedContent;
        }
    }
}
