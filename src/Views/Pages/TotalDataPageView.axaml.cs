/*
 * Code-behind for a page view that shows its "AddPanel" stack panel on construction and routes a
 * Save event to the parent view model's Save.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using VELRAREN.ViewModels;

namespace VELRAREN.Views.Pages;

public partial class TotalDataPageView : UserControl
{
    private StackPanel _stackAddPanel;
    public TotalDataPageView()
    {
        InitializeComponent();
        // The lookup must follow InitializeComponent, since the named control exists only after
        // the XAML is loaded.
        _stackAddPanel = this.FindControl<StackPanel>("AddPanel");
        _stackAddPanel.IsVisible = true;
    }

    /// <summary>
    /// The cast throws if DataContext holds a different type.
    /// </summary>
    public TotalDataPageViewModel ViewModel => (TotalDataPageViewModel)DataContext;

    private void Save(object sender, RoutedEventArgs e)
    {
        ViewModel.ParentVm.Save();
    }
}
