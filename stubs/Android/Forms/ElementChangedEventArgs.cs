// Stand-in for Xamarin.Forms' Android platform: what OnElementChanged is given.
using System;

namespace Xamarin.Forms.Platform.Android
{
	public class ElementChangedEventArgs<TElement> : EventArgs
	{
	}
}
