using System.Collections.Specialized;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using VELRAREN.ViewModels;
using VELRAREN.Views.Controls;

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

    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);
        // The editor shows and moves the terrace's outline.
        var editor = this.FindControl<GraphicEditor>("editor")!;
        editor.Points = ViewModel.Points;
        editor.NewPointsLoaded(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    private void Save(object? sender, RoutedEventArgs e)
    {
        // The page's view model stores the outline, then the parent view model saves.
        ViewModel.Save();
    }
}
