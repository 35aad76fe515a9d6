using System.Reactive.Linq;
using QS.Utilities.Debug;
using VELRAREN.ViewModels;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;

namespace VELRAREN.Views.Pages
{
    public partial class PriceWorkPageView : UserControl
    {
        /// <summary>
        /// Each field is looked up by its Name in the axaml. Renaming a control there leaves the
        /// field null, and the click handlers then throw.
        /// </summary>
        private readonly StackPanel _stackPanel;
        private readonly StackPanel _stackPanelEdit;
        private readonly Button _btnAdd;
        private readonly Button _btnClose;
        private readonly Button _btnRemove;

        public PriceWorkPageView()
        {
            PerformanceHelper.AddTimePoint("start PriceWorkPageView ctor");
            InitializeComponent();
            // Инициализация полей класса
            _stackPanel = this.FindControl<StackPanel>("AddPanel");
            _stackPanelEdit = this.FindControl<StackPanel>("EditPanel");
            _btnAdd = this.FindControl<Button>("Add");
            _btnClose = this.FindControl<Button>("Close");
            _btnRemove = this.FindControl<Button>("Remove");
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
        /// <summary>
        /// Открывает панель добавления нового вида работы <para/>
        /// </summary> 
        private void ButtonAdd_OnClick(object? sender, RoutedEventArgs e)
        {
            // Делает кнопки Добавить и Удалить невидимыми
            _btnAdd.IsVisible = false;
            _btnRemove.IsVisible = false;
            // Делает кнопку Отмены видимой
            _btnClose.IsVisible = true;
            // Показывает панель добавления работ
            _stackPanel.IsVisible = true;
        }
        /// <summary>
        /// Скрывает панели добавления и изменения вида работы <para/>
        /// </summary> 
        private void ButtonClose_OnClick(object? sender, RoutedEventArgs e)
        {
            // Скрывает панели добавления и изменения работ
            _stackPanel.IsVisible = false;
            // Cancel serves both the add and the edit mode, so both panels are hidden whichever
            // one is open.
            _stackPanelEdit.IsVisible = false;
            // Делает кнопку Отмены невидимой
            _btnClose.IsVisible = false;
            // Делает кнопки Добавить и Удалить видимыми
            _btnAdd.IsVisible = true;
            _btnRemove.IsVisible = true;
        }

        /// <summary>
        /// Открывает панель изменения существующего вида работы <para/>
        /// </summary>
        private void Change_onClick(object? sender, RoutedEventArgs routedEventArgs)
        {
            _btnAdd.IsVisible = false;
            _btnClose.IsVisible = true;
            // The edit panel is bound to SelectedWork itself, so typing there changes the selected
            // row before Save is pressed.
            _stackPanelEdit.IsVisible = true;
        }

        /// <summary>
        /// Метод для добавления нового вида работы в БД <para/>
        /// </summary>
        private void AddWork_OnClick (object? sender, RoutedEventArgs e)
        {
            // The page expects a PriceWorkPageViewModel as DataContext. Any other type gives null
            // here, and the call below throws.
            var viewModel = DataContext as PriceWorkPageViewModel;
            viewModel.OnAddButtonClicked();
            // Reuses the cancel handler so that, once the entry is stored, both panels close and
            // Add and Remove come back.
            ButtonClose_OnClick(sender, e);
        }
        /// <summary>
        /// Метод для сохранения измененных данных в БД <para/>
        /// </summary>
        private void EditSave_OnClick(object? sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as PriceWorkPageViewModel;
            viewModel.EditSaveButtonClicked();
            ButtonClose_OnClick(sender, e);
        }
        /// <summary>
        /// Метод для удаления данных из БД <para/>
        /// </summary>
        private void Remove_OnClick (object? sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as PriceWorkPageViewModel;
            viewModel.RemoveButtonClicked();
            ButtonClose_OnClick(sender, e);
        }
    }
}
