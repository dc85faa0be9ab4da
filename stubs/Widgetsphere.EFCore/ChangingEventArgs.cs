// Stand-in for the framework assembly Widgetsphere.EFCore that the DAL references: the
// arguments of a property change.
namespace Widgetsphere.EFCore.EventArgs
{
	/// <summary>
	/// The new value of a property and whether the change is cancelled.
	/// </summary>
	public class ChangingEventArgs<T> : System.ComponentModel.CancelEventArgs
	{
		public ChangingEventArgs(T value, string propertyName)
		{
			this.Value = value;
			this.PropertyName = propertyName;
		}

		public T Value { get; set; }
		public string PropertyName { get; private set; }
	}
}
