// Stand-in for Android's ValueCallback: what receives a script's result (the app passes none).
namespace Android.Webkit
{
	public interface IValueCallback
	{
	}
}
