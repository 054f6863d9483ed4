/*
 * Turns a dial image into a touch-rotated wheel that picks a digit from 0 to 9 and reports it when
 * the safe button is tapped. Touch moves rotate a shared Matrix through Rotate, which also keeps
 * the running AngleTotal. When the finger lifts, ReturnNumber turns AngleTotal into a digit and
 * the wheel snaps to that digit's 36-degree slot. Each layout pass rebuilds the matrix in
 * SetWheelImage, so SetupWheel must load imageOriginal first.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using nl.velnonix.kidsgeldwijs.login.interfaces;
using nl.velnonix.kidsgeldwijs.main.fragments;

namespace nl.velnonix.kidsgeldwijs.login.fragments
{
	public class KeypadFrontFragment : GeneralFragment
	{
		private View vw;

		private Bitmap imageOriginal { get; set; }

		private Bitmap imageScaled { get; set; }

		private ImageView dialer { get; set; } 

		private Matrix matrix { get; set; } 

		private float AngleTotal{ get; set; } 

		private int dialerWidth { get; set; } 

		private int dialerHeight { get; set; } 

		private int Number { get; set; }

		private IOnKeypadButtonClickedHandler _buttonHandler;

		public KeypadFrontFragment()
		{
		}

		public KeypadFrontFragment(IOnKeypadButtonClickedHandler buttonHandler)
		{
			_buttonHandler = buttonHandler;
		}

		public override void OnAttach(Android.App.Activity activity)
		{
			base.OnAttach(activity);
			// A handler passed to the constructor wins; otherwise the host activity is used if it
			// implements the interface, or the field stays null.
			_buttonHandler = _buttonHandler ?? activity as IOnKeypadButtonClickedHandler;
		}

		public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup grp, Bundle bundle){
			base.OnCreateView(inflater, grp, bundle);		

			// The inflated view is kept, so later calls return the same view without setting up
			// the wheel or the click handler again.
			if (vw == null)
			{
				vw = inflater.Inflate(Resource.Layout.KeyboardFragment, grp, false);
				SetupWheel(vw);

				vw.FindViewById(Resource.Id.LayoutFragmentKeyLayoutSafe).Click += (a, b) => {
					Console.WriteLine("Number " + Number);
					// Number is the digit from the last finger-up, or 0 if the wheel has never
					// been released.
					_buttonHandler.OnSafeButtonClicked(this, Number);
				};
			}

			return vw;
		}

		public void SetupWheel(View v)
		{
			if (this.imageOriginal == null)
			{
				this.imageOriginal = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.Dialer, null);
			}

			this.dialer = v.FindViewById<ImageView>(Resource.Id.dialer);
			double StartAngle = 0;

			this.matrix = new Matrix();

			this.dialer.Touch += (object sender, View.TouchEventArgs args) => 
			{
				double currentAngle = 0;
				switch (args.Event.Action)
				{
				case MotionEventActions.Down:

					StartAngle = GetAngle(args.Event.GetX(), args.Event.GetY());

					if (this.imageScaled == null)
					{
						ImageView dialer = (v.FindViewById(Resource.Id.dialer) as ImageView);
						Android.Graphics.Drawables.BitmapDrawable drawable = (Android.Graphics.Drawables.BitmapDrawable)dialer.Drawable;
						this.imageScaled = drawable.Bitmap;
					}

					break;

				case MotionEventActions.Move:
					currentAngle = GetAngle(args.Event.GetX(), args.Event.GetY());
					Rotate((float)(StartAngle - currentAngle));
					StartAngle = currentAngle;
					break;

				case MotionEventActions.Up:
					Number = ReturnNumber();
					// Rotating by -(AngleTotal + Number*36) leaves AngleTotal at exactly
					// -Number*36. For example, AngleTotal 75 gives Number 8 and a snap of -363,
					// and (75 - 363) % 360 is -288.
					float angle = ((this.AngleTotal + (this.Number * 36)) * -1);

					Rotate(angle);
					break;
				}		
			};

			// Runs on every layout pass; SetWheelImage rebuilds the matrix each time, so the wheel
			// stays centred with its current rotation.
			this.dialer.ViewTreeObserver.GlobalLayout += (object sender, EventArgs args) => 
			{
				SetWheelImage();
			};
		}

		private int GetAngle(float x, float y)
		{
			// Atan2(dx, -dy) from the view centre measures clockwise from straight up, and
			// negating it makes it counter-clockwise, so a touch right of centre gives -90.
			var radians = (Math.Atan2(x - (this.dialer.Width / 2), (this.dialer.Height / 2) - y));
			return (int)(ToDegrees(radians) * -1);
		}

		private float ToDegrees(double radians)
		{
			return (float)(radians * 180 / Math.PI);
		}

		private void Rotate(float degrees)
		{
			this.AngleTotal += degrees;
			// C# % keeps the dividend's sign, so AngleTotal stays strictly between -360 and 360
			// and may be negative.
			this.AngleTotal = this.AngleTotal % 360;

			this.matrix.PostRotate(degrees, this.dialerWidth / 2, this.dialerHeight / 2);
			this.dialer.ImageMatrix = this.matrix; 
		}

		private int ReturnNumber(){
			float angle = 0;
			// Both branches give the clockwise turn from zero, so AngleTotal -72 and 288 both give
			// 72, which is digit 2. A turn of 360 rounds to 10, which % 10 folds to 0.
			if (this.AngleTotal < 0) 
			{
				angle = (this.AngleTotal * -1);
			}
			else
			{
				angle = 360 - this.AngleTotal;
			}
			return ((int)(Math.Round((angle / 36))) % 10);
		}

		public void SetWheelImage()
		{
			this.dialerHeight = dialer.Height;
			this.dialerWidth = dialer.Width;


			Matrix resize = new Matrix();
			// Scales the bitmap so that both of its sides fit the view's shorter side.
			resize.PostScale((float)Math.Min(this.dialerWidth, this.dialerHeight) / (float)imageOriginal.Width, (float)Math.Min(this.dialerWidth, this.dialerHeight) / (float)imageOriginal.Height);

			if (this.imageScaled == null) 
			{
				this.imageScaled = Bitmap.CreateBitmap(imageOriginal, 0, 0, imageOriginal.Width, imageOriginal.Height, resize, false);
			}

			float translateX = (this.dialerWidth / 2) - (this.imageScaled.Width / 2);
			float translateY = (this.dialerHeight / 2) - (this.imageScaled.Height / 2);

			// Reset, centre, then re-apply the accumulated rotation about the view centre, so a
			// size change keeps the current angle.
			this.matrix.Reset();
			this.matrix.PostTranslate(translateX, translateY); 
			this.matrix.PostRotate(this.AngleTotal, this.dialerWidth / 2, this.dialerHeight / 2);
			this.dialer.SetImageBitmap(this.imageScaled);
			this.dialer.ImageMatrix = this.matrix;
		}
	}
}
