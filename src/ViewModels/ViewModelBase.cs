using System.ComponentModel;
using System.Runtime.CompilerServices;
using ReactiveUI;

namespace VELRAREN.ViewModels;

public class ViewModelBase : ReactiveObject
{
    /// <summary>
    /// Hides ReactiveObject's event. OnPropertyChanged raises this one and the inherited one,
    /// which bindings use; RaiseAndSetIfChanged raises only the inherited one.
    /// </summary>
    public new event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        this.RaisePropertyChanged(propertyName);
    }
    
}
