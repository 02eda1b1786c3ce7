/*
 * Base DTO implementing INotifyPropertyChanged; subclasses call OnPropertyChanged, which does
 * nothing when no handler is attached.
 */
using System.ComponentModel;

namespace DataTransfer.DTO
{
    public class DTOBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
