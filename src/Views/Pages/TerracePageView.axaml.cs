using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using VELRAREN.ViewModels;

namespace VELRAREN.Views.Pages;

public partial class TerracePageView : UserControl
{
    public TerracePageView()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }

    /// <summary>
    /// Throws when DataContext is unset or is not a TerracePageViewModel.
    /// </summary>
    public TerracePageViewModel ViewModel => (TerracePageViewModel)DataContext!;

    private void Save(object? sender, RoutedEventArgs e)
    {
        // The parent view model does the saving.
        ViewModel.ParentVm.Save();
    }
}
