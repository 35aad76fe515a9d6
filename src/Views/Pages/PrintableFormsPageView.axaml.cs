/*
 * Code-behind for a user control that loads its XAML layout and, on a save event, passes saving to
 * its view model's parent.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace VELRAREN.Views.Pages;

public partial class PrintableFormsPageView : UserControl
{
    public PrintableFormsPageView()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }

    /// <summary>
    /// The cast throws if DataContext holds another type; a null DataContext makes Save throw.
    /// </summary>
    public VELRAREN.ViewModels.PrintableFormsPageViewModel ViewModel => (VELRAREN.ViewModels.PrintableFormsPageViewModel)DataContext;

    private void Save(object? sender, RoutedEventArgs e)
    {
        ViewModel.ParentVm.Save();
    }
}
