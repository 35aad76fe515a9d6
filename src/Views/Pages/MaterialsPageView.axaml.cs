using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using VELRAREN.Models;
using VELRAREN.ViewModels;

namespace VELRAREN.Views.Pages;

public partial class MaterialsPageView : UserControl
{
    public MaterialsPageView()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public MaterialsPageViewModel ViewModel => (MaterialsPageViewModel)DataContext;
    
    private void Save(object sender, RoutedEventArgs e)
    {
        ViewModel.ParentVm.Save();
    }
    
    public void IncludeChanged(object sender, RoutedEventArgs e)
    {
        // Click fires after the box toggles, so a checked box means include; the one-way binding
        // leaves changing the model to these calls. The grid may not select the row whose box is
        // clicked, so that row is selected first.
        ViewModel.SelectedMaterial = (VelrarenMaterial)((CheckBox)sender).DataContext!;
        if ((sender as CheckBox).IsChecked.Value)
            ViewModel.AddSelectedMaterialToVelraren();
        else
            ViewModel.RemoveSelectedMaterialFromVelraren();
    }
}
