/*
 * Extends ViewFlipper to paint a row of indicator dots near its bottom edge after the children are
 * drawn. The dot for the displayed child is filled purple and the others light grey.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Shared.Sydero.Android
{
	public class AViewFlipper : ViewFlipper
	{
		Paint paint = new Paint();

		public AViewFlipper(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected override void DispatchDraw(Canvas canvas)
		{
			base.DispatchDraw(canvas);

			var width = this.Width;
			var radius = 5f;
			var paddings = 10f;
			// Each dot takes a 30-pixel step, which is 2 × (10 + 5). With width 300 and 3
			// children, startX is 150 − 45 = 105, so the dots sit at x 105, 135 and 165, 15 pixels
			// above the bottom. Each dot's radius is paddings (10), not radius.
			var startX = width / 2 - ((paddings + radius) * 2 * ChildCount) / 2;
			var startY = Height - 15;

			canvas.Save();
			for (int i = 0; i < ChildCount; i++)
			{
				if (i == DisplayedChild)
				{
					paint.Color = Color.ParseColor(ColorHelper.Color_Purple);
					canvas.DrawCircle(startX, startY, paddings, paint);
				}

				else
				{
					paint.Color = Color.ParseColor("#e5e5e5");
					canvas.DrawCircle(startX, startY, paddings, paint);
				}

				startX += (2 * (paddings + radius));

			}
			canvas.Restore();

		}
	}
}
