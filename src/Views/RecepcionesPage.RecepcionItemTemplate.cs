/*
 * Builds in code the view for one reception entry in a list. The view is a two-column grid whose
 * labels bind by property name to whatever item becomes its binding context. The left column shows
 * the identifier, content and supplier. The right column shows net value, weight, date and a row
 * of status icons, and a full-width row shows the sender above a thin separator. Paired labels
 * share a cell and swap on the Disponible and NoDisponible flags, and FindStyle supplies a
 * one-time style lookup from application resources.
 */
using Xamarin.Forms;

namespace lanvaNix.Views
{
	public partial class RecepcionesPage : ContentPage
	{
		private sealed partial class RecepcionItemTemplate
		{
			/// <summary>
			/// Creates a fresh, unbound grid on each call. The bindings resolve only after the
			/// caller sets a BindingContext that exposes the named properties.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var grid = new Grid();
				grid.RowSpacing = 5d;
				grid.Margin = new Thickness(10d, 0d);
				grid.Padding = new Thickness(0d, 5d, 10d, 5d);
				// Column 0 takes the remaining width and column 1 sizes to its widest label, so
				// long right-side values narrow the left text. The content row truncates at its
				// tail when space runs out.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				// Rows 0 to 2 hold the detail labels, row 3 holds the sender and icons, and row 4
				// holds the separator.
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var recepcionLabel = new Label();
				Grid.SetRow(recepcionLabel, 0);
				Grid.SetColumn(recepcionLabel, 0);
				recepcionLabel.Margin = new Thickness(0d, 5d, 0d, 0d);
				recepcionLabel.SetDynamicResource(VisualElement.StyleProperty, "MediumLabelStyle");
				recepcionLabel.SetBinding(Label.TextProperty, "RecepcionID");
				grid.Children.Add(recepcionLabel);

				var contenidoDisponibleLabel = new Label();
				Grid.SetRow(contenidoDisponibleLabel, 1);
				Grid.SetColumn(contenidoDisponibleLabel, 0);
				contenidoDisponibleLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
				// This label and the next occupy the same cell and bind the same text, differing
				// only in their visibility flag. If both flags were true they would draw over each
				// other, and if both were false the row would be empty.
				contenidoDisponibleLabel.SetBinding(VisualElement.IsVisibleProperty, "Disponible");
				contenidoDisponibleLabel.SetBinding(Label.TextProperty, "Contenido");
				contenidoDisponibleLabel.LineBreakMode = LineBreakMode.TailTruncation;
				grid.Children.Add(contenidoDisponibleLabel);

				var contenidoNoDisponibleLabel = new Label();
				Grid.SetRow(contenidoNoDisponibleLabel, 1);
				Grid.SetColumn(contenidoNoDisponibleLabel, 0);
				contenidoNoDisponibleLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
				contenidoNoDisponibleLabel.SetBinding(VisualElement.IsVisibleProperty, "NoDisponible");
				contenidoNoDisponibleLabel.SetBinding(Label.TextProperty, "Contenido");
				contenidoNoDisponibleLabel.LineBreakMode = LineBreakMode.TailTruncation;
				grid.Children.Add(contenidoNoDisponibleLabel);

				var suplidorLabel = new Label();
				Grid.SetRow(suplidorLabel, 2);
				Grid.SetColumn(suplidorLabel, 0);
				suplidorLabel.SetDynamicResource(VisualElement.StyleProperty, "MediumLabelStyle");
				suplidorLabel.SetBinding(Label.TextProperty, "Suplidor");
				grid.Children.Add(suplidorLabel);

				// This pair also swaps styles: the header style shows when the entry is available
				// and the medium style when it is not.
				var valorDisponibleLabel = new Label();
				Grid.SetRow(valorDisponibleLabel, 0);
				Grid.SetColumn(valorDisponibleLabel, 1);
				valorDisponibleLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabelStyle");
				valorDisponibleLabel.SetBinding(VisualElement.IsVisibleProperty, "Disponible");
				valorDisponibleLabel.SetBinding(Label.TextProperty, "ValorNetoStr");
				valorDisponibleLabel.Margin = new Thickness(0d, 5d, 0d, 0d);
				valorDisponibleLabel.HorizontalTextAlignment = TextAlignment.End;
				grid.Children.Add(valorDisponibleLabel);

				var valorNoDisponibleLabel = new Label();
				Grid.SetRow(valorNoDisponibleLabel, 0);
				Grid.SetColumn(valorNoDisponibleLabel, 1);
				valorNoDisponibleLabel.SetDynamicResource(VisualElement.StyleProperty, "MediumLabelStyle");
				valorNoDisponibleLabel.SetBinding(VisualElement.IsVisibleProperty, "NoDisponible");
				valorNoDisponibleLabel.SetBinding(Label.TextProperty, "ValorNetoStr");
				valorNoDisponibleLabel.Margin = new Thickness(0d, 5d, 0d, 0d);
				valorNoDisponibleLabel.HorizontalTextAlignment = TextAlignment.End;
				grid.Children.Add(valorNoDisponibleLabel);

				var pesoLabel = new Label();
				Grid.SetRow(pesoLabel, 1);
				Grid.SetColumn(pesoLabel, 1);
				pesoLabel.VerticalOptions = LayoutOptions.Center;
				pesoLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallLabelStyle");
				// StringFormat appends the unit, so a TotalPeso of 12.5 shows as "12.5 lbs.".
				pesoLabel.SetBinding(Label.TextProperty, new Binding("TotalPeso", stringFormat: "{0} lbs."));
				pesoLabel.HorizontalTextAlignment = TextAlignment.End;
				grid.Children.Add(pesoLabel);

				var fechaLabel = new Label();
				Grid.SetRow(fechaLabel, 2);
				Grid.SetColumn(fechaLabel, 1);
				fechaLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallLabelStyle");
				fechaLabel.SetBinding(Label.TextProperty, "Fecha");
				fechaLabel.HorizontalTextAlignment = TextAlignment.End;
				grid.Children.Add(fechaLabel);

				var enviadoPorLabel = new Label();
				Grid.SetRow(enviadoPorLabel, 3);
				Grid.SetColumn(enviadoPorLabel, 0);
				// Spanning both columns lets the sender text run under the icon stack placed in
				// row 3, column 1.
				Grid.SetColumnSpan(enviadoPorLabel, 2);
				enviadoPorLabel.SetDynamicResource(VisualElement.StyleProperty, "SmallLabelStyle");
				enviadoPorLabel.SetBinding(Label.TextProperty, "EnviadoPor");
				grid.Children.Add(enviadoPorLabel);

				var iconsLayout = new StackLayout();
				iconsLayout.HorizontalOptions = LayoutOptions.End;
				Grid.SetRow(iconsLayout, 3);
				Grid.SetColumn(iconsLayout, 1);
				iconsLayout.Orientation = StackOrientation.Horizontal;
				iconsLayout.Spacing = 2d;

				var progressLabel = new Label();
				// The style is looked up once, when the template is built, so later changes to the
				// IconLabel resource do not reach this label. The next label instead uses a
				// dynamic resource for the same key, and a null result here leaves the default
				// style.
				progressLabel.Style = FindStyle("IconLabel");
				progressLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
				progressLabel.SetBinding(Label.TextProperty, "ProgressIcon");
				// A local FontSize takes precedence over any font size the style's setters
				// provide.
				progressLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
				progressLabel.HorizontalTextAlignment = TextAlignment.End;
				progressLabel.Margin = new Thickness(3d, 0d, 0d, 0d);
				iconsLayout.Children.Add(progressLabel);

				var retenidoLabel = new Label();
				retenidoLabel.SetDynamicResource(VisualElement.StyleProperty, "IconLabel");
				retenidoLabel.SetBinding(VisualElement.IsVisibleProperty, "Retenido");
				retenidoLabel.VerticalOptions = LayoutOptions.Center;
				// The glyph text is fixed; only the label's visibility is bound.
				retenidoLabel.Text = "\uF023";
				retenidoLabel.HorizontalTextAlignment = TextAlignment.End;
				retenidoLabel.FontSize = 14d;
				retenidoLabel.SetDynamicResource(Label.TextColorProperty, "SystemRed");
				iconsLayout.Children.Add(retenidoLabel);
				grid.Children.Add(iconsLayout);

				var separator = new BoxView();
				// No column is set, so the separator starts at column 0, and the span covers the
				// full width.
				Grid.SetColumnSpan(separator, 2);
				Grid.SetRow(separator, 4);
				separator.HeightRequest = 1d;
				separator.VerticalOptions = LayoutOptions.Center;
				separator.SetDynamicResource(BoxView.ColorProperty, "SystemGray");
				grid.Children.Add(separator);
				return grid;
			}

			/// <summary>
			/// Returns null when there is no current application, when the key is absent, or when
			/// the resource found is not a Style.
			/// </summary>
			private static Style FindStyle(string key)
			{
				object value;
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
				{
					return value as Style;
				}
				return null;
			}
		}
	}
}
