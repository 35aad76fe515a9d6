using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Controls.Primitives;
using VELRAREN.Models;
using VELRAREN.ViewModels;
namespace VELRAREN.Views.Pages;

public partial class WorksPageView : UserControl
{
    public WorksPageView()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public WorksPageViewModel ViewModel => (WorksPageViewModel)DataContext;
    
    private void Save(object sender, RoutedEventArgs e)
    {
        ViewModel.ParentVm.Save();
    }
    
    public void IncludeChanged(object sender, RoutedEventArgs e)
    {
        // The box binds one-way, so IsChecked holds the click's new state; the view model then
        // changes the grid's selected work. The grid may not select the row whose box is clicked,
        // so that row is selected first.
        ViewModel.SelectedWork = (VelrarenWork)((CheckBox)sender).DataContext!;
        if ((sender as CheckBox).IsChecked.Value)
            ViewModel.AddSelectedWorkToVelraren();
        else
            ViewModel.RemoveSelectedWorkFromVelraren();
    }
}
