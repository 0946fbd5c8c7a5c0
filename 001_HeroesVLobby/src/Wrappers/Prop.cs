/*
 * Bindable holder for one value that raises PropertyChanged for Value on every set, even when the
 * value is unchanged.
 */
using System.ComponentModel;

namespace HeroesVLobby.Wrappers
{
	public class Prop<T> : INotifyPropertyChanged
	{
		private T _value;

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
		{
			get => _value;
			set
			{
				_value = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
			}
		}
	}
}
