// Android.Provider: named by the head's using lines; nothing in it is called.
namespace Android.Provider
{
	class Unused
	{
	}
}
