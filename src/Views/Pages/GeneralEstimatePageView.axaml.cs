/*
 * Code-behind of the general estimate page, which only loads its XAML layout.
 */
using Avalonia.Controls;

namespace VELRAREN.Views.Pages;

public partial class GeneralEstimatePageView : UserControl
{
    public GeneralEstimatePageView()
    {
        InitializeComponent();
    }
}
