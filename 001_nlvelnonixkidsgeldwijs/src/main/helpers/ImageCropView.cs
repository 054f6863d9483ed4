using System;
using Android.Content;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Android.App;

namespace nl.velnonix.kidsgeldwijs.main.helpers
{
	/// <summary>
	/// The code implements scaling and movement of a rectangle overlay to determine the area that will be cropped for cropping the imageview.
	/// </summary>
	class ImageCropView : ImageView
	{
		/// <summary>
		/// Drag must stay 0 so corner hits and plain presses inside the box map to a move; None
		/// means the press began outside the box and later Move events are ignored.
		/// </summary>
		private enum action { None = -1, Drag = 0, TopLeft = 1, TopRight = 2, BottomRight = 3, BottomLeft = 4 };

		/// <summary>
		/// Corners are in view pixels and are also used directly as offsets into the drawing cache
		/// when cropping.
		/// </summary>
		private Point leftTop;
		private Point rightBottom;
		private Point center;
		private Point previous;

		/// <summary>
		/// These bounds are only refreshed by isInImageRange, so getMaxMovement relies on a range
		/// check having run first in the same move.
		/// </summary>
		private int imageScaledWidth;
		private int imageScaledHeight;
		private int minImageX;
		private int maxImageX;
		private int minImageY;
		private int maxImageY;

		private bool hideBorders;

		public Color RectangleColor = Color.Yellow;
		private Paint paintMainRect = new Paint();
		private Paint paintResizeRect = new Paint();

		/// <summary>
		/// Set on Down, cleared on Up or Cancel; Move events only act while this is not None.
		/// </summary>
		private action currentAction = action.None;

		/// <summary>
		/// Both sizes are in pixels, not dp. With a 600x800 view the start box runs from (200,300)
		/// to (400,500).
		/// </summary>
		private int initial_size = 200;
		private int minimal_size = 100;

		public ImageCropView(Context context) : base(context)
		{
			initCropView();
		}

		public ImageCropView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initCropView();
		}

		public ImageCropView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			initCropView();
		}

		protected override void OnDraw(Canvas canvas)
		{
			// The image must be drawn before the rectangle so the overlay ends up on top.
			base.OnDraw(canvas);

			//Reset points, this event is raised when image is loaded.
			if (leftTop.Equals(new Point(0, 0)))
			{
				// An origin corner is taken as "not yet placed", so a box dragged exactly to (0,0)
				// would be re-centred on the next draw.
				resetPoints();
			}

			//For image export we do not want the rectangle to be shown.
			if (!hideBorders)
			{
				paintMainRect.Color = RectangleColor;
				paintResizeRect.Color = RectangleColor;
			}
			//Hide rectangle
			else
			{
				paintMainRect.Color = Color.Transparent;
				paintResizeRect.Color = Color.Transparent;
			}

			//Draw main rectangle
			canvas.DrawRect(new RectF(leftTop.X, leftTop.Y, rightBottom.X, rightBottom.Y), paintMainRect);

			//Draw 10x10 resize rectangles
			int resizeSize = 10;

			// Each handle is centred on a corner: with resizeSize 10 it spans 5 pixels either
			// side.
			canvas.DrawRect(new RectF(leftTop.X - (resizeSize / 2), leftTop.Y - (resizeSize / 2), leftTop.X + (resizeSize / 2), leftTop.Y + (resizeSize / 2)), paintResizeRect);
			canvas.DrawRect(new RectF(rightBottom.X - (resizeSize / 2), rightBottom.Y - (resizeSize / 2), rightBottom.X + (resizeSize / 2), rightBottom.Y + (resizeSize / 2)), paintResizeRect);
			canvas.DrawRect(new RectF(rightBottom.X - (resizeSize / 2), leftTop.Y - (resizeSize / 2), rightBottom.X + (resizeSize / 2), leftTop.Y + (resizeSize / 2)), paintResizeRect);
			canvas.DrawRect(new RectF(leftTop.X - (resizeSize / 2), rightBottom.Y - (resizeSize / 2), leftTop.X + (resizeSize / 2), rightBottom.Y + (resizeSize / 2)), paintResizeRect);
		}

		/// <summary>
		/// Cropped the current image shown in the imageview above.
		/// </summary>
		/// <returns>The cropped image</returns>
		public Bitmap GetCroppedBitmap()
		{
			//Hide borders
			hideBorders = true;

			//Prepare the cropping
			this.DrawingCacheQuality = DrawingCacheQuality.High;
			// The cache is built while hideBorders is true, so the exported pixels carry no
			// overlay colour.
			this.DrawingCacheEnabled = true;

			// Width and height come from the corners; a non-positive size or a box outside the
			// cache makes CreateBitmap throw.
			Bitmap croppedBitmap = Bitmap.CreateBitmap(this.DrawingCache, leftTop.X, leftTop.Y, (rightBottom.X - leftTop.X), (rightBottom.Y - leftTop.Y));

			this.DrawingCacheEnabled = false;

			//Show borders
			hideBorders = false;

			//Return cropped image
			return croppedBitmap;
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			if (e.Action == MotionEventActions.Down)
			{
				// Drag deltas are measured from this point, so it has to be set before the first
				// Move.
				previous.Set((int)e.GetX(), (int)e.GetY());
				if (isActionInsideRectangle(e.GetX(), e.GetY()))
				{
					currentAction = getAffectedSide((int)e.GetX(), (int)e.GetY());
				}

			}
			else if (e.Action == MotionEventActions.Move)
			{
				if (currentAction != action.None)
				{
					adjustRectangle((int)e.GetX(), (int)e.GetY());

					//Refresh imageview
					this.Invalidate();

					previous.Set((int)e.GetX(), (int)e.GetY());
				}
			}
			else if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel)
			{
				// Point has no Reset here, so a fresh instance zeroes the last position.
				previous = new Point();
				currentAction = action.None;
			}

			// Returning true keeps Move and Up events coming to this view after Down.
			return true;
		}
		/////////////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Initial setup.
		/// </summary>
		private void initCropView()
		{
			paintMainRect.SetStyle(Paint.Style.Stroke);
			paintMainRect.StrokeWidth = 4;

			paintResizeRect.SetStyle(Paint.Style.FillAndStroke);
			paintResizeRect.StrokeWidth = 4;

			leftTop = new Point();
			rightBottom = new Point();
			center = new Point();
			previous = new Point();
		}

		/// <summary>
		/// Rectangle drawing based on the 'action' performed.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		private void adjustRectangle(int x, int y)
		{
			int dx;
			int dy;

			if (currentAction == action.TopLeft)
			{
				dx = x - leftTop.X;
				// Both axes move by the same amount so the box stays square; only the x of the
				// finger counts.
				dy = dx;

				if (isInImageRange(new PointF(leftTop.X + dx, leftTop.Y + dy)))
				{
					updatePoints(new Point(leftTop.X + dx, leftTop.Y + dy), rightBottom);
				}

				//Snap resize when out of bounds
				else
				{
					// Snapping pulls the corner toward the image edge by at most the smaller free
					// distance on either axis.
					int maxMove = getMaxMovement(leftTop);

					updatePoints(new Point((leftTop.X - maxMove), (leftTop.Y - maxMove)), rightBottom);
				}
			}
			else if (currentAction == action.TopRight)
			{
				dx = x - rightBottom.X;
				// The top-right corner grows right while moving up, so the vertical change is the
				// negated horizontal one.
				dy = -dx;

				if (isInImageRange(new PointF(leftTop.X, (leftTop.Y + dy))) && isInImageRange(new PointF((rightBottom.X + dx), rightBottom.Y)))
				{
					updatePoints(new Point(leftTop.X, leftTop.Y + dy), new Point(rightBottom.X + dx, rightBottom.Y));
				}
				//Snap resize when out of bounds
				else
				{
					int maxMove = getMaxMovement(new Point(rightBottom.X, leftTop.Y));

					updatePoints(new Point(leftTop.X, (leftTop.Y - maxMove)), new Point(rightBottom.X + maxMove, rightBottom.Y));
				}

			}
			else if (currentAction == action.BottomRight)
			{
				dx = x - rightBottom.X;
				dy = dx;

				if (isInImageRange(new PointF(rightBottom.X + dx, rightBottom.Y + dy)))
				{
					updatePoints(leftTop, new Point(rightBottom.X + dx, rightBottom.Y + dy));
				}
				//Snap resize when out of bounds
				else
				{
					int maxMove = getMaxMovement(rightBottom);

					updatePoints(leftTop, new Point(rightBottom.X + maxMove, rightBottom.Y + maxMove));
				}
			}
			else if (currentAction == action.BottomLeft)
			{
				dx = x - leftTop.X;
				// The bottom-left corner grows left while moving down, hence the mirrored sign.
				dy = -dx;

				if (isInImageRange(new PointF(leftTop.X + dx, leftTop.Y)) && isInImageRange(new PointF(rightBottom.X, rightBottom.Y + dy)))
				{
					updatePoints(new Point(leftTop.X + dx, leftTop.Y), new Point(rightBottom.X, rightBottom.Y + dy));
				}
				//Snap resize when out of bounds
				else
				{
					int maxMove = getMaxMovement(new Point(leftTop.X, rightBottom.Y));

					updatePoints(new Point(leftTop.X - maxMove, leftTop.Y), new Point(rightBottom.X, rightBottom.Y + maxMove));
				}
			}
			else if (currentAction == action.Drag)
			{
				// Dragging is measured against the previous event rather than a corner, so the box
				// keeps its offset from the finger.
				dx = x - previous.X;
				dy = y - previous.Y;

				//Drag all sides and check if all points are inside the image
				if (isInImageRange(new PointF(leftTop.X + dx, leftTop.Y + dy)) && isInImageRange(new PointF(rightBottom.X + dx, rightBottom.Y + dy)))
				{
					leftTop.Set(leftTop.X + dx, leftTop.Y + dy);
					rightBottom.Set(rightBottom.X + dx, rightBottom.Y + dy);
				}
				//Drag horizontally 
				else if (isInImageRange(new PointF(leftTop.X + dx, leftTop.Y)) && isInImageRange(new PointF(rightBottom.X + dx, rightBottom.Y)))
				{
					leftTop.Set(leftTop.X + dx, leftTop.Y);
					rightBottom.Set(rightBottom.X + dx, rightBottom.Y);
				}
				//Or drag vertically
				else if (isInImageRange(new PointF(leftTop.X, leftTop.Y + dy)) && isInImageRange(new PointF(rightBottom.X, rightBottom.Y + dy)))
				{
					leftTop.Set(leftTop.X, leftTop.Y + dy);
					rightBottom.Set(rightBottom.X, rightBottom.Y + dy);
				}
			}
		}

		/// <summary>
		/// Gets the affected side.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns></returns>
		private action getAffectedSide(float x, float y)
		{
			// Corner hit zones are 30 pixels each way, a 60x60 square, much larger than the
			// 10-pixel handles drawn.
			int baseLine = 30;

			//Left
			if (x >= leftTop.X - baseLine && x <= leftTop.X + baseLine)
			{
				//Top
				if (y >= leftTop.Y - baseLine && y <= leftTop.Y + baseLine)
				{
					return action.TopLeft;
				}
				//Bottom
				if (y >= rightBottom.Y - baseLine && y <= rightBottom.Y + baseLine)
				{
					return action.BottomLeft;
				}

				// A press near the left edge but away from both corners moves the whole box
				// instead of resizing it.
				return action.Drag;
			}
			//Right
			else if (x >= rightBottom.X - baseLine && x <= rightBottom.X + baseLine)
			{
				//Top
				if (y >= leftTop.Y - baseLine && y <= leftTop.Y + baseLine)
				{
					return action.TopRight;
				}
				//Bottom
				if (y >= rightBottom.Y - baseLine && y <= rightBottom.Y + baseLine)
				{
					return action.BottomRight;
				}

				return action.Drag;
			}

			return action.Drag;
		}

		/// <summary>
		/// Resets the points when the image is first loaded.
		/// </summary>
		private void resetPoints()
		{
			// Integer halves: an odd width rounds the centre down by half a pixel.
			center.Set(this.Width / 2, this.Height / 2);
			leftTop.Set((this.Width - initial_size) / 2, (this.Height - initial_size) / 2);
			rightBottom.Set(leftTop.X + initial_size, leftTop.Y + initial_size);
		}

		/// <summary>
		/// Updates the points based on given parameters.
		/// </summary>
		/// <param name="leftTopPoint">The left top point.</param>
		/// <param name="rightBottomPoint">The right bottom point.</param>
		private void updatePoints(Point leftTopPoint, Point rightBottomPoint)
		{
			int minimalSizeX = Math.Abs(leftTopPoint.X - rightBottomPoint.X);
			int minimalSizeY = Math.Abs(leftTopPoint.Y - rightBottomPoint.Y);

			// Too small a box rejects the whole move, leaving both corners as they were.
			if (minimalSizeX >= minimal_size && minimalSizeY >= minimal_size)
			{
				leftTop = leftTopPoint;
				rightBottom = rightBottomPoint;
			}
		}

		/// <summary>
		/// Determines whether [is action inside rectangle] [the specified y].
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns></returns>
		private bool isActionInsideRectangle(float x, float y)
		{
			// The same 30-pixel margin as the corner zones, so a corner hit just outside the box
			// still counts.
			int controlOffset = 30;

			if (x >= leftTop.X - controlOffset && x <= (rightBottom.X + controlOffset) && y >= leftTop.Y - controlOffset && y <= (rightBottom.Y + controlOffset))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether [is in image range] [the specified point F].
		/// </summary>
		/// <param name="pointF">The point F.</param>
		/// <returns></returns>
		private bool isInImageRange(PointF pointF)
		{
			float[] matrixValues = new float[9];
			ImageMatrix.GetValues(matrixValues);

			// With FitCenter the scaled image is centred, so its bounds are the view size minus
			// equal margins. E.g. a 1000-pixel image at scale 0.5 in a 600 view gives 500 wide and
			// bounds 50..550.
			imageScaledWidth = (int)Math.Round(Drawable.IntrinsicWidth * matrixValues[Matrix.MscaleX]);
			imageScaledHeight = (int)Math.Round(Drawable.IntrinsicHeight * matrixValues[Matrix.MscaleY]);
			minImageX = (this.Width - imageScaledWidth) / 2;
			maxImageX = this.Width - minImageX;
			minImageY = (this.Height - imageScaledHeight) / 2;
			maxImageY = this.Height - minImageY;

			if (pointF.X >= minImageX && pointF.X <= maxImageX && pointF.Y >= minImageY && pointF.Y <= maxImageY)
			{
				return true;
			}

			return false;
		}

		/// <summary>Checks if cropbox can be further extended when resizing the cropbox
		///Gets the max movement allowed given a point.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns></returns>
		private int getMaxMovement(Point point)
		{
			int verticalMax = 0;
			int horizontalMax = 0;

			//If its on the top side and not going top is out of bounds measure vertical
			if (currentAction == action.TopLeft || currentAction == action.TopRight)
			{
				// Distance to the top edge; zero once the point is already on or beyond it.
				if (point.Y > minImageY)
				{
					verticalMax = Math.Abs(minImageY - point.Y);
				}
				else
				{
					verticalMax = 0;
				}
			}
			else if (currentAction == action.BottomLeft || currentAction == action.BottomRight)
			{
				if (point.Y < maxImageY)
				{
					verticalMax = Math.Abs(maxImageY - point.Y);
				}
				else
				{
					verticalMax = 0;
				}
			}

			if (currentAction == action.TopLeft || currentAction == action.BottomLeft)
			{
				if (point.X > minImageX)
				{
					horizontalMax = Math.Abs(minImageX - point.X);
				}
				else
				{
					horizontalMax = 0;
				}
			}
			else if (currentAction == action.TopRight || currentAction == action.BottomRight)
			{
				if (point.X < maxImageX)
				{
					horizontalMax = Math.Abs(maxImageX - point.X);
				}
				else
				{
					horizontalMax = 0;
				}
			}

			// The smaller of the two free distances limits the square move; equal values return
			// that distance.
			if (horizontalMax > verticalMax)
			{
				return verticalMax;
			}
			else if (horizontalMax < verticalMax)
			{
				return horizontalMax;
			}

			return verticalMax;
		}
	}
}
