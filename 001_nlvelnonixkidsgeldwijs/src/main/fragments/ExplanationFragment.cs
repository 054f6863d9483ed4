using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using Fragment = Android.App.Fragment;
using Java.Lang;
using Android.Graphics;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Android.App;
using Android.Content;
using Android.Database;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
    /// <summary>
    /// This fragment shows a static screen that explains what assigning a 'Task' to a 'Kid' does and why it improves the childs ability to manage it's finances
    /// </summary>
    public class ExplanationFragment : Fragment
    {

        public ExplanationFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup grp, Bundle bundle)
        {
            base.OnCreateView(inflater, grp, bundle);
            View view;
            // Parents see the ChorePrepare layout and children see ChoreApproval.
            if (Global.IsParent(Activity))
            {
                view = inflater.Inflate(Resource.Layout.ChorePrepare, grp, false);
            }
            else
            {
                view = inflater.Inflate(Resource.Layout.ChoreApproval, grp, false);
            }


            //Render correct font in this view
            FontManager.SetFont((ViewGroup)view);
            //Necisary to give bold,medium and regular the correct value
            Typeface lighttypeface = Typeface.CreateFromAsset(Activity.Assets, "fonts/MyriadPro-Light.otf");
            // All three weights get the light typeface, on the inflated view, which Inflate with
            // attachToRoot false has not yet added to grp.
            FontManager.SetFont((ViewGroup)view, lighttypeface, lighttypeface, lighttypeface);
            return view;
        }
    }
}
