// Android.Widget: named by the head's using lines; nothing in it is called.
namespace Android.Widget
{
	class Unused
	{
	}
}
