/*
 * An ImageButton that carries a money value, a count and the resource id of its image, so that
 * GetClone can build a new button with the same three. SetAmount shows the button with a badge
 * when the count is above zero and hides it otherwise. It expects this button to sit in a
 * RelativeLayout that is itself inside a MoneyButton.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace nl.velnonix.kidsgeldwijs.savings.elements
{
    public class MoneyImageButton : ImageButton
    {
        public double value;
        public int ResourceId;
        public int amount;
        
        public MoneyImageButton( Context context, IAttributeSet attrs ) : base( context, attrs )
        {
        }

        public MoneyImageButton( Context context, IAttributeSet attrs, int defStyle) : base( context, attrs, defStyle)
        {
            
        }

        public MoneyImageButton ( Context context ) : base ( context )
        {
            
        }

        public MoneyImageButton GetClone ()
        {
            // A view cannot be cloned, so a new button takes the value, count and image.
            MoneyImageButton clone = new MoneyImageButton( Context );
            clone.value = value;
            clone.amount = amount;
            clone.SetImageResource( ResourceId );
            return clone;
        }

        public override void SetImageResource( int resId ) 
        {
            // Recording the id here is what lets GetClone reapply the same image.
            ResourceId = resId;
            base.SetImageResource( resId );
        }

        public void SetAmount ( int _amount )
        {
            amount = _amount;

            // A zero or negative count hides both the button and its RelativeLayout; Invisible
            // keeps their space in the layout.
            if( amount > 0 ) 
            {
                ((MoneyButton)Parent.Parent).SetBadge(amount);
                ((RelativeLayout)Parent).Visibility = Android.Views.ViewStates.Visible;
                this.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                ((RelativeLayout)Parent).Visibility = Android.Views.ViewStates.Invisible;
                this.Visibility = Android.Views.ViewStates.Invisible;
            }
        }

    }
}
