/*
 * Builds a vertical stack with one horizontal row per string added to ItemsSource: a bullet label
 * whose colour follows BulletColor, next to a label styled by the application-wide TextLabel
 * resource. Rows are made in the collection's change handler, so items must be added after
 * construction, and the TextLabel style must exist in the application resources by then.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    /// <summary>
    /// One line with a bullet for each item, in the order the items are written.
    /// </summary>
    public class BulletList : StackLayout
    {
        public static readonly BindableProperty BulletColorProperty = BindableProperty.Create(nameof(BulletColor), typeof(Color), typeof(BulletList), Color.Default);

        public BulletList()
        {
            // e.NewItems holds the strings added by this change, and each one appends a row below
            // the rows already there.
            ItemsSource.CollectionChanged += (sender, e) =>
            {
                foreach (string item in e.NewItems)
                {
                    var bullet = new Label { Text = "\u2022" };
                    // This is a binding rather than a copied value, so setting BulletColor later
                    // also recolours bullets already shown.
                    bullet.SetBinding(Label.TextColorProperty, new Binding(nameof(BulletColor), source: this));
                    Children.Add(new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { bullet, new Label { Text = item, Style = (Style)Application.Current.Resources["TextLabel"] } }
                    });
                }
            };
        }

        public ObservableCollection<string> ItemsSource { get; } = new ObservableCollection<string>();

        public Color BulletColor
        {
            get => (Color)GetValue(BulletColorProperty);
            set => SetValue(BulletColorProperty, value);
        }
    }
}
