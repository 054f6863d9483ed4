/*
 * Base fragment that only adds two settable properties, a FragmentCallback and a Context, for
 * subclasses and callers to share.
 */
using Android.Content;
using Android.OS;
using Android.Views;

using nl.velnonix.kidsgeldwijs.main.interfaces;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
	public class GeneralFragment : Android.App.Fragment
	{
		#region Properties

		public FragmentCallback fragment_callback { get; set; }

		public Context context { get; set; }

		#endregion

		public GeneralFragment() {}
	}
}
