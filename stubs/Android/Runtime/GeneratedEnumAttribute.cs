// Stand-in for Xamarin.Android's [GeneratedEnum].
using System;

namespace Android.Runtime
{
	public class GeneratedEnumAttribute : Attribute
	{
	}
}
