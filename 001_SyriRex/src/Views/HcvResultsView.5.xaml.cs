using System;
using SyriRex.Controls;
using SyriRex.ViewModels;
using SyriRex.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SyriRex.Helpers;
using System.Threading.Tasks;
using Xamarin.Essentials;
using SyriRex.Shared.Models.Results;

namespace SyriRex.Views
{
	public partial class HcvResultsView : ContentPage
	{
		/// <summary>
		/// Set only after a PDF path is returned, so later taps skip regeneration and reopen
		/// nothing; a failed attempt leaves it false and can be retried.
		/// </summary>
		bool _pdfBuilt = false;
		public HcvResultsView()
		{
			InitializeComponent();
			BindingContext = BuildHcvResultsViewModel();
			NavigationPage.SetHasNavigationBar(this, false);
			// Any stored theme other than Light, including none stored yet, falls through to the
			// dark tab bar colours.
			if (Preferences.Get(nameof(Settings.Theme), "") == Theme.Light.ToString())
			{
				Shell.SetTabBarBackgroundColor(this, (Color)Application.Current.Resources["BackgroundLight"]);
				Shell.SetTabBarTitleColor(this, (Color)Application.Current.Resources["ColorAccentDark"]);
			}
			else
			{
				Shell.SetTabBarBackgroundColor(this, (Color)Application.Current.Resources["ColorPrimaryDark"]);
				Shell.SetTabBarTitleColor(this, (Color)Application.Current.Resources["BackgroundLight"]);
			}
		}
		private async Task GeneratePDF()
		{
			try
			{
				if (_pdfBuilt)
					return;
				var htnResult = BindingContext as HcvResultsViewModel;
				// Throws if the binding context is not an HcvResultsViewModel, which the catch
				// turns into the error toast.
				string path = await htnResult.GeneratePdf();
				// Marked before the file is opened, so an error while launching still blocks
				// regeneration on later taps.
				_pdfBuilt = true;
				await Launcher.OpenAsync(new OpenFileRequest
				{
					Title = "Aufklärungsbogen",
					File = new ReadOnlyFile(path)
				});
			}
			catch (Exception)
			{
				ToastHelper.MakeToastFenvidexFonts(LocalizationResourceManager.Instance["PDFGenerationError"]);
			}
		}
		/// <summary>
		/// Async void is needed for the event handler signature; GeneratePDF catches its own
		/// exceptions so none escape here.
		/// </summary>
		async void ButtonPatientInforamtionSheet_Clicked(System.Object sender, System.EventArgs e) =>
			await GeneratePDF();

		void ShowRegimen(object sender, EventArgs e)
		{
			// Toggles the description: collapsing restores the dark text and down arrow, expanding
			// uses the accent colour and up arrow.
			if (RegimenDescribtion.IsVisible)
			{
				Regimen.TextColor = Color.FromHex("#030303");
				RegimenArrow.Source = ImageSource.FromFile("purpleDownArrow.png");
				RegimenDescribtion.IsVisible = false;
			}
			else if (RegimenDescribtion.IsVisible == false)
			{
				Regimen.TextColor = Color.FromHex("#8646F4");
				RegimenArrow.Source = ImageSource.FromFile("purpleUpArrow.png");
				RegimenDescribtion.IsVisible = true;
			}
		}

		HcvResultsViewModel BuildHcvResultsViewModel()
		{
			Result result = (App.Current as App).CurrentResult;
			HcvResultsViewModel htnResultsViewModel = new HcvResultsViewModel(result);
			// The price disclaimer is only switched on, never off, so it stays at the view model's
			// default when no therapy is eligible.
			if (result.IsAtLeastOneTherapyEligable())
				htnResultsViewModel.HasPriceDisclaimer = true;
			return htnResultsViewModel;
		}

		View CreateRegimenStepView(DataTemplate therapyTemplate)
		{
			var root = new StackLayout { Spacing = 0 };

			var grid = new Grid
			{
				Margin = new Thickness(16, 12, 8, 6),
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = 30 },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				}
			};

			var regimenName = new Label
			{
				Padding = new Thickness(0, 0, 0, 2),
				Style = FindResource<Style>("RegimeHeader")
			};
			regimenName.SetBinding(Label.TextProperty, new Binding("Name", converter: FindResource<IValueConverter>("TranslateConverter")));
			grid.Children.Add(regimenName);

			var header = new Grid
			{
				Padding = new Thickness(11, 5, 8, 5),
				BackgroundColor = FindResource<Color>("BackgroundBlueLight"),
				ColumnSpacing = 0,
				RowSpacing = 8,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1.1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1.3, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(30) },
					new ColumnDefinition { Width = new GridLength(.8, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(20) }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = 30 }
				}
			};
			// Rows: 0 regimen name, 1 column header, 2 therapy list, 3 separator line.
			Grid.SetRow(header, 1);
			header.Children.Add(CreateHeaderLabel("WeekProper"), 0, 0);
			header.Children.Add(CreateHeaderLabel("SVRPercentage"), 1, 0);
			header.Children.Add(CreateHeaderLabel("AEPercentage"), 2, 0);
			header.Children.Add(CreateHeaderLabel("CostHeader"), 3, 0);
			// The quality-of-evidence header spans columns 4 and 5, the fixed 30 unit column and
			// the 0.8 star column, leaving the last 20 unit column empty.
			header.Children.Add(CreateHeaderLabel("QoE"), 4, 6, 0, 1);
			grid.Children.Add(header);

			var therapies = new StackLayout
			{
				Padding = new Thickness(11, 0, 8, 0),
				BackgroundColor = FindResource<Color>("BackgroundBlue"),
				Spacing = 0
			};
			Grid.SetRow(therapies, 2);
			therapies.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Therapies"));
			BindableLayout.SetItemTemplate(therapies, therapyTemplate);
			grid.Children.Add(therapies);

			var separator = new BoxView
			{
				BackgroundColor = FindResource<Color>("SyriRexBlue"),
				HeightRequest = 1
			};
			Grid.SetRow(separator, 3);
			grid.Children.Add(separator);

			root.Children.Add(grid);
			return root;
		}

		Label CreateHeaderLabel(string textKey) =>
			new Label
			{
				Style = FindResource<Style>("HtnResultStepTableHeaderLabel"),
				Text = Translate(textKey)
			};

		string Translate(string key) =>
			((IMarkupExtension<string>)new SyriRex.Resources.TranslateExtension { Text = key }).ProvideValue(null);

		/// <summary>
		/// Page resources win over application resources; a key missing from both throws, and a
		/// value of another type fails the cast.
		/// </summary>
		T FindResource<T>(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out object value))
				return (T)value;
			return (T)Application.Current.Resources[key];
		}
	}
}
