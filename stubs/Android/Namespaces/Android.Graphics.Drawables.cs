// Android.Graphics.Drawables: named by the head's using lines; nothing in it is called.
namespace Android.Graphics.Drawables
{
	class Unused
	{
	}
}
