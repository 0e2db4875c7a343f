/*
 * Builds the results page in code, binding a regime list, an info button and an empty-state
 * message to RegimeGroups.
 */
namespace SyriRex.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    using SyriRex.Extensions;
    using SyriRex;
    using SyriRex.Controls;
    using SyriRex.Resources;
    
    
    public partial class HcvResultsView : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Holds the page itself, registered under this name in the page's name scope.
        /// </summary>
        private ContentPage TherapyListViewRoot;

        private void InitializeComponent() {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("TherapyListViewRoot", this);
            if (this.StyleId == null) {
                this.StyleId = "TherapyListViewRoot";
            }
            this.TherapyListViewRoot = this;

            this.SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            this.SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            this.BackgroundColor = Color.White;
            NavigationPage.SetIconColor(this, (Color)Application.Current.Resources["SyriRexBlue"]);

            var titleBar = new TitleBar();
            titleBar.SetBinding(TitleBar.TitleProperty, "Title");
            NavigationPage.SetTitleView(this, titleBar);

            var bottomBar = new BottomBarTemplate();

            var grid = new Grid {
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,60"),
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("50,*,80"),
                RowSpacing = 0d
            };

            var infoImage = new Image {
                Margin = new Thickness(0, 0, 20, 0),
                HeightRequest = 18d,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(infoImage, 1);
            infoImage.SetBinding(VisualElement.IsVisibleProperty, "RegimeGroups",
                converter: (IValueConverter)Application.Current.Resources["IsNotEmptyConverter"]);
            infoImage.Source = ((IMarkupExtension<ImageSource>)new ImageResourceExtension { Source = "Info.png" }).ProvideValue(null);
            grid.Children.Add(infoImage);

            var infoTapArea = new ContentView();
            Grid.SetColumn(infoTapArea, 1);
            infoTapArea.SetBinding(VisualElement.IsVisibleProperty, "RegimeGroups",
                converter: (IValueConverter)Application.Current.Resources["IsNotEmptyConverter"]);
            var infoTap = new TapGestureRecognizer();
            infoTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenHcvResultInfoCommand");
            infoTapArea.GestureRecognizers.Add(infoTap);
            grid.Children.Add(infoTapArea);

            var scrollView = new ScrollView {
                Margin = new Thickness(0, -2, 0, 0)
            };
            Grid.SetRow(scrollView, 1);
            Grid.SetRowSpan(scrollView, 2);
            Grid.SetColumnSpan(scrollView, 2);

            var regimeGrid = new ExpanderGrid {
                Padding = new Thickness(0, 0, 0, 90)
            };
            regimeGrid.SetBinding(BindableLayout.ItemsSourceProperty, "RegimeGroups");

            BindableLayout.SetItemTemplate(regimeGrid, new DataTemplate(LoadResultTemplate));

            scrollView.Content = regimeGrid;
            grid.Children.Add(scrollView);

            var notFoundLayout = new StackLayout {
                Padding = new Thickness(20, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(notFoundLayout, 1);
            Grid.SetColumnSpan(notFoundLayout, 2);
            notFoundLayout.SetBinding(VisualElement.IsVisibleProperty, "RegimeGroups",
                converter: (IValueConverter)Application.Current.Resources["IsEmptyAndNotNullConverter"]);

            var notFoundImage = new Image {
                HeightRequest = 126d,
                WidthRequest = 126d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            notFoundImage.Source = ((IMarkupExtension<ImageSource>)new ImageResourceExtension { Source = "NotFound.png" }).ProvideValue(null);
            notFoundLayout.Children.Add(notFoundImage);

            var notFoundLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)Application.Current.Resources["SmallHeaderLabel"]
            };
            notFoundLabel.Text = ((IMarkupExtension<string>)new TranslateExtension { Text = "NoProfileData" }).ProvideValue(null);
            notFoundLayout.Children.Add(notFoundLabel);
            grid.Children.Add(notFoundLayout);

            var changeProfileButton = new Button {
                Margin = new Thickness(20, 0, 20, 32)
            };
            Grid.SetRow(changeProfileButton, 2);
            Grid.SetColumnSpan(changeProfileButton, 2);
            changeProfileButton.SetBinding(Button.CommandProperty, "ChangePatientProfileCommand");
            changeProfileButton.SetBinding(VisualElement.IsVisibleProperty, "RegimeGroups",
                converter: (IValueConverter)Application.Current.Resources["IsEmptyAndNotNullConverter"]);
            changeProfileButton.Style = (Style)Application.Current.Resources["BlueButton"];
            changeProfileButton.Text = ((IMarkupExtension<string>)new TranslateExtension { Text = "ChangeProfile" }).ProvideValue(null);
            changeProfileButton.VerticalOptions = LayoutOptions.Center;
            grid.Children.Add(changeProfileButton);

            bottomBar.Children.Add(grid);
            this.Content = bottomBar;
        }
    }
}
