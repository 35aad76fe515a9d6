/*
 * Hosts the main window, whose navigation pane swaps the displayed page when the selection
 * changes. Settings gets a fixed page. For any other item, the Tag is turned into view and
 * view-model type names, both are created by reflection, and the view becomes the pane content
 * before receiving the view model as its data context.
 */
using System;
using FluentAvalonia.UI.Controls;
using FluentAvalonia.UI.Windowing;
using System.IO;
using FluentAvalonia.Core;
using FluentAvalonia.UI.Media.Animation;
using Avalonia;
using Avalonia.Animation.Easings;
using VELRAREN.ViewModels;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using VELRAREN.Views.Pages;
using Avalonia.Styling;
using Microsoft.Extensions.Logging;

namespace VELRAREN.Views
{
    public partial class MainWindow : FAAppWindow
    {

        public MainWindow()
        {
            InitializeComponent();
            TitleBar.ExtendsContentIntoTitleBar = true;
            
            var sections = this.FindControl<FANavigationView>("Sections");
            // Subscribing before the first selection below makes that selection run the handler,
            // so a page is already shown at startup.
            sections.SelectionChanged += OnNavViewItemSelectionChanged;
          
            sections.SelectedItem = sections.MenuItems.ElementAt(0);
        }

        private void OnNavViewItemSelectionChanged(object? sender, FANavigationViewSelectionChangedEventArgs e)
        {
            if (e.IsSettingsSelected)
            {
                (sender as FANavigationView)!.Content = new SettingsPageView();
               
            }else if (e.SelectedItem is FANavigationViewItem item)
            {
                using ILoggerFactory loggerFactory = LoggerFactory.Create(builder => builder.AddConsole());
                ILogger<MainWindow> logger = loggerFactory.CreateLogger<MainWindow>();
                // The tag must equal the type name without its suffix: "OrdersPage" gives
                // VELRAREN.Views.Pages.OrdersPageView and VELRAREN.ViewModels.OrdersPageViewModel.
                string viewTypeName = $"VELRAREN.Views.Pages.{item.Tag}View";
                string viewModelTypeName = $"VELRAREN.ViewModels.{item.Tag}ViewModel";
               
                // With a bare type name, Type.GetType searches only the calling assembly and the
                // core library, so an unknown tag gives null and CreateInstance then throws. Both
                // types need a public parameterless constructor.
                Type viewModelType = Type.GetType(viewModelTypeName);
                object viewModelInstance = Activator.CreateInstance(viewModelType);
                
               
                Type viewType = Type.GetType(viewTypeName);
                object viewInstance = Activator.CreateInstance(viewType);
                
                (sender as FANavigationView)!.Content = viewInstance;
                
               
                // This is posted to the UI thread after the view is already the content. The cast
                // assumes every page view derives from UserControl.
                Dispatcher.UIThread.InvokeAsync(() => (viewInstance as UserControl)!.DataContext = viewModelInstance);
               
            }
        }
    }
}
