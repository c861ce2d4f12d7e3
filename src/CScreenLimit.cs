using UnityEngine;

public class CScreenLimit {


    public enum BaseScaleType { 
        Height,
        Width
    }

    static float asp = 1;

		/// <summary>
		/// 判断点是否在x,y,width,height矩形范围中
		/// </summary>
		/// <returns><c>true</c> if is in range the specified point x y width heigth counter; otherwise, <c>false</c>.</returns>
		/// <param name="point">Point.传入的点在屏幕坐标系中</param>
		/// <param name="x">The x coordinate.在OPENGL坐标系中</param>
		/// <param name="y">The y coordinate.在OPENGL坐标系中</param>
		/// <param name="width">Width.width</param>
		/// <param name="heigth">Heigth.height</param>
		public static bool InRange(Vector3 point, float x, float y, float width, float heigth)
        {
            // Screen y is flipped so the point is compared with a top-left origin rectangle.
            point.y = Screen.height - point.y;

            // Edges are exclusive; a point exactly on the border is outside.
            if (point.x > x && point.x < x + width && point.y > y && point.y <  y + heigth)// OPENGL CORDS
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// 判断点是否处于矩形中
		/// </summary>
		/// <returns><c>true</c> if is in range the specified point rect; otherwise, <c>false</c>.</returns>
		/// <param name="point">Point.</param>
		/// <param name="rect">Rect.在OPENGL坐标范围中</param>
		public static bool InRange(Vector3 point, Rect sRect)
        {
            // The top bound is y+height, and point.y is not flipped here.
            if (point.x > sRect.x && point.x < sRect.x + sRect.width && point.y > sRect.y && point.y < sRect.y + sRect.height)// OPENGL CORDS
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// 判断点是否处于矩形区域，这个方法特用于手机横竖调整分辨率
		/// </summary>
		/// <returns><c>true</c> if in range ratio the specified point rect btype; otherwise, <c>false</c>.</returns>
		/// <param name="point">Point.这个point是点的屏幕坐标</param>
		/// <param name="rect">Rect.这个Rect是矩形相对分辨率的比例</param>
		/// <param name="btype">Btype.这个方法将适应横竖屏分辨率</param>
		public static bool InRangeRatio(Vector3 point, Rect rect, BaseScaleType btype)
        {
            float x, y, width, heigth;

			x = Screen.width * rect.x;
			y = Screen.height * rect.y;
			
            // Height mode scales both sides by screen height, keeping the rect's shape across
            // orientations, e.g. 0.2×0.2 on 1080 high is 216×216 px.
            if (btype == BaseScaleType.Height)
            {
          		width = Screen.height * rect.width;
                heigth = Screen.height * rect.height;
            }
            else
            {
				width = Screen.width * rect.width;
                heigth = Screen.width * rect.height;
            }
            
            return InRange(point, x, y, width, heigth);
        }
}
