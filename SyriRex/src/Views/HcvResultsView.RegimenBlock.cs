/*
 * Builds in code the view for one treatment regimen: its translated name, a header row of
 * translated column titles, the regimen's therapies rendered through a caller-supplied template,
 * and a separator line. The view gets its data only through bindings to "Name", "Therapies" and
 * "IsNotLastItem" on whatever binding context it receives. It relies on FindResource for styles,
 * colours and the converter, and on Translate for header text.
 */
using System;
using SyriRex.Controls;
using SyriRex.ViewModels;
using SyriRex.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace SyriRex.Views
{
	public partial class HcvResultsView : ContentPage
	{
		/// <summary>
		/// Grid rows: 0 holds the name (auto height), 1 the header (fixed 30), 2 the therapy list
		/// (auto) and 3 the separator (auto).
		/// </summary>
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
			// The converter translates the bound value, so the name follows later changes to Name.
			regimenName.SetBinding(Label.TextProperty, new Binding("Name", converter: FindResource<IValueConverter>("TranslateConverter")));
			grid.Children.Add(regimenName);

			// The fixed columns take 30 and 20 units first. The star columns then share what is
			// left in the ratio 1 : 1 : 1.1 : 1.3 : 0.8.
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
			Grid.SetRow(header, 1);
			header.Children.Add(CreateHeaderLabel("WeekProper"), 0, 0);
			header.Children.Add(CreateHeaderLabel("SVRPercentage"), 1, 0);
			header.Children.Add(CreateHeaderLabel("AEPercentage"), 2, 0);
			header.Children.Add(CreateHeaderLabel("CostHeader"), 3, 0);
			// This overload takes left, right, top, bottom, so QoE spans columns 4 and 5 of row 0.
			// Column 6 stays empty.
			header.Children.Add(CreateHeaderLabel("QoE"), 4, 6, 0, 1);
			grid.Children.Add(header);

			var therapies = new StackLayout
			{
				Padding = new Thickness(11, 0, 8, 0),
				BackgroundColor = FindResource<Color>("BackgroundBlue"),
				Spacing = 0
			};
			Grid.SetRow(therapies, 2);
			// BindableLayout builds one child per item in Therapies, each from therapyTemplate.
			therapies.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Therapies"));
			BindableLayout.SetItemTemplate(therapies, therapyTemplate);
			grid.Children.Add(therapies);

			var separator = new BoxView
			{
				BackgroundColor = FindResource<Color>("SyriRexBlue"),
				HeightRequest = 1
			};
			Grid.SetRow(separator, 3);
			// The last regimen of a group has no separator.
			separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNotLastItem"));
			grid.Children.Add(separator);

			root.Children.Add(grid);
			return root;
		}

		/// <summary>
		/// Text is translated once, when the label is created, not through a binding.
		/// </summary>
		Label CreateHeaderLabel(string textKey) =>
			new Label
			{
				Style = FindResource<Style>("HtnResultStepTableHeaderLabel"),
				Text = Translate(textKey)
			};
	}
}
