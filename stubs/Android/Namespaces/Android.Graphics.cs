// Android.Graphics: named by the head's using lines; nothing in it is called.
namespace Android.Graphics
{
	class Unused
	{
	}
}
