// Android.Views: named by the head's using lines; nothing in it is called.
namespace Android.Views
{
	class Unused
	{
	}
}
