/*
 * Base for business objects: holds Id, TimeStamp and the repository, and raises PropertyChanged
 * when Id or Repositorio actually change; setting TimeStamp raises nothing.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Domain.interfaces;

namespace Domain
{
    public abstract class BasicBO : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected IRepositorio repositorio;

        private int id;
        public virtual int Id
        {
            get { return id; }
            set
            {
                // Assigning the current value raises no event.
                if (id == value) return;
                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public byte[] TimeStamp { get; set; }

        public IRepositorio Repositorio
        {
            get { return repositorio; }
            set
            {
                // Static object.Equals handles null on either side and otherwise uses the
                // repository's own Equals.
                if (Equals(repositorio, value)) return;
                repositorio = value;
                OnPropertyChanged(nameof(Repositorio));
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Takes a lambda such as () =&gt; Id and raises for that member's name; a body that is not
        /// a plain member access fails the cast.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property) => OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
    }
}
