/*
 * Serializable base class that gives view models the PropertyChanged event which data binding
 * subscribes to.
 */
using System.ComponentModel;

namespace BrireBex.ViewModels
{
    [System.Serializable]
    public class ViewModelBase : INotifyPropertyChanged
    {
        public ViewModelBase()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
