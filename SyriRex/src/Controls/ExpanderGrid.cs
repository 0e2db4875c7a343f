/*
 * A Grid that stacks its content children in auto-height rows, tracks the ResultExpander inside
 * each LazyView child, and lets only one of them be expanded at a time. When its parent is a
 * ScrollView, that view's size and scroll events mark LazyViews that come near the visible area.
 * Expanding an expander collapses the others and dims the rows above and below it with two
 * translucent black boxes. Collapsing it hides both boxes.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    public class ExpanderGrid : Grid
    {
        private const double _boxViewOpacity = 0.4;
        private int _realChildCount;
        /// <summary>
        /// Extra distance below the visible bottom edge within which a LazyView still counts as on
        /// screen.
        /// </summary>
        private int _offScreenLoadingMargin;
        private readonly BoxView _topBoxView;
        private readonly BoxView _bottomBoxView;
        private bool _boxesAdded;
        private List<ResultExpander> _childExpanders = new List<ResultExpander>();

        public ExpanderGrid()
        {
            RowSpacing = 0;

            _topBoxView = new BoxView { BackgroundColor = Color.Black, Opacity = 0, InputTransparent = true };
            _bottomBoxView = new BoxView { BackgroundColor = Color.Black, Opacity = 0, InputTransparent = true };

            ChildAdded += AddRowDefinition;
        }

        private void AddRowDefinition(object sender, ElementEventArgs e)
        {
            // BoxView children get no row and are not counted, so the overlay boxes do not add
            // rows.
            if (e.Element is BoxView)
                return;

            if(e.Element is LazyView lazyView)
            {
                if(lazyView.LazyContent is ResultExpander childExpander)
                {
                    childExpander.IsExpandedChanged += CollapseOtherExpanders;
                    _childExpanders.Add(childExpander);
                }
            }

            // A row is added only when content children outnumber the existing row definitions, so
            // rows defined in advance are reused. For example, with 2 predefined rows, the third
            // child adds a third row.
            if (++_realChildCount > RowDefinitions.Count)
                RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent is ScrollView scrollView)
            {
                scrollView.SizeChanged += CheckLazyViewOnScreen;
                scrollView.Scrolled += CheckLazyViewOnScreen;
            }
        }

        public void CheckLazyViewOnScreen(object sender, EventArgs e)
        {
            // Parent must be a ScrollView here, as these handlers are only attached in
            // OnParentSet.
            var scrollView = Parent as ScrollView;
            // For example, height 600 and ScrollY 200 with a margin of 0 give 800. A LazyView at Y
            // 750 is marked and one at 900 is not. The flag is only ever set, never cleared.
            var bottomOfScrollView = scrollView.Height + scrollView.ScrollY + _offScreenLoadingMargin;
            
            foreach (var child in Children)
            {
                if(child is LazyView lazyView && lazyView.Y < bottomOfScrollView)
                {
                    lazyView.WasEverOnScreen = true;
                }
            }
        }

        private void CollapseOtherExpanders(object sender, bool e)
        {
            // The boxes are added once, after the content children, so they are drawn over the
            // rows.
            if (!_boxesAdded)
            {
                Children.Add(_topBoxView);
                Children.Add(_bottomBoxView);
                _boxesAdded = true;
            }

            var changedExpander = sender as ResultExpander;

            if (changedExpander != null)
            {
                int row = GetRow(changedExpander.Parent);
                if (changedExpander.IsExpanded)
                {
                    // The box opacities are set after this loop. If the collapses raise change
                    // events that zero the boxes, the boxes still end up visible.
                    foreach (var expander in _childExpanders)
                    {
                        if (expander != changedExpander)
                        {
                            expander.IsExpanded = false;
                        }
                    }

                    if (row > 0)
                    {
                        _topBoxView.Opacity = _boxViewOpacity;
                        // The negative bottom margin stretches the box over the expanded row's top
                        // margin gap. Row 3 gives a box spanning rows 0 to 2.
                        _topBoxView.Margin = new Thickness(0, 0, 0, -((View)changedExpander.Parent).Margin.Top);
                        SetRowSpan(_topBoxView, row);
                    }

                    if (row < _childExpanders.Count - 1)
                    {
                        _bottomBoxView.Opacity = _boxViewOpacity;
                        SetRow(_bottomBoxView, row + 1);
                        // This treats the expander count as the row count. With 5 expanders and
                        // row 1, the box covers rows 2 to 4.
                        SetRowSpan(_bottomBoxView, _childExpanders.Count - 1 - row);
                    }
                }
                else
                {
                    _topBoxView.Opacity = 0;
                    _bottomBoxView.Opacity = 0;
                }
            }
        }

        public void CollapseAll()
        {
            if (_childExpanders == null)
            {
                return;
            }

            foreach (var expander in _childExpanders)
            {
                expander.IsExpanded = false;
            }
        }

    }
}
