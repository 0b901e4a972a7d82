/*
 * Sub-manager contract that returns a UI view by its type.
 */
using PinAway.UI.Views;

namespace PinAway.UI
{
	public interface IUIManager : ISubManager
	{
		T GetView<T>() where T : UIViewBase;
	}
}
