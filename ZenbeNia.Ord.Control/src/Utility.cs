/*
 * Static GDI+ helpers that paint small status icons onto a caller's Graphics: a five-step battery,
 * a rising signal-strength staircase, a Wi-Fi fan, a pair of transfer arrows and a mail image. It
 * also draws plain text and builds pie-slice point lists. The battery and signal painters each
 * come as a chain of overloads that fill in default colours and end in one method that does the
 * drawing. Level values are clamped to 0–5 before bars are drawn.
 */
using System;
using System.Drawing;

namespace ZenbeNia.Ord.Control
{
    public class Utility
    {
        #region 程序中的信号指示灯
        /// <summary>
        /// 绘制字符串
        /// </summary>
        /// <param name="g"></param>
        /// <param name="msg">消息</param>
        /// <param name="font">字体</param>
        /// <param name="color">颜色</param>
        /// <param name="x">位置</param>
        /// <param name="y">位置</param>
        public static void DrawString(Graphics g, string msg, Font font, Color color, float x, float y)
        {
            // A new brush is created on each call.
            SolidBrush _sbk = new SolidBrush(color);
            g.DrawString(msg, font, _sbk, x, y);
        }
        /// <summary>
        /// 绘制状态指示灯 默认白色
        /// </summary>
        /// <param name="g"></param>
        /// <param name="_xp">位置</param>
        /// <param name="_yp">位置</param>
        /// <param name="values">值</param>
        public static void DrawBattery(Graphics g, int _xp, int _yp, int values)
        {
            // Defaults to a white foreground; the next overload adds a black back colour.
            DrawBattery(g, Color.White, _xp, _yp, values);
        }
        /// <summary>
        /// 绘制状态指示灯
        /// </summary>
        /// <param name="g"></param>
        /// <param name="forecolor">前景色</param>
        /// <param name="_xp">位置</param>
        /// <param name="_yp">位置</param>
        /// <param name="values">值</param>
        public static void DrawBattery(Graphics g, Color forecolor, int _xp, int _yp, int values)
        {
            DrawBattery(g, forecolor, Color.Black, _xp, _yp, values);
        }

        #region 绘制速度图标

        /// <summary>
        /// 绘制状态指示灯
        /// </summary>
        /// <param name="g"></param>
        /// <param name="forecolor">前景色</param>
        /// <param name="backcolor">背景色</param>
        /// <param name="_xp">位置</param>
        /// <param name="_yp">位置</param>
        /// <param name="values">值</param>       
        public static void DrawBattery(Graphics g, Color forecolor, Color backcolor, int _xp, int _yp, int values)
        {
            // The back colour is also passed on as the drawing background.
            DrawBattery(g, forecolor, backcolor,backcolor, _xp, _yp, values);
        }

        /// <summary>
        /// 绘制状态指示灯
        /// </summary>
        /// <param name="g"></param>
        /// <param name="forecolor">前景色</param>
        /// <param name="backcolor">背景色</param>
        /// <param name="backGround">画图的背景色</param>
        /// <param name="_xp">位置</param>
        /// <param name="_yp">位置</param>
        /// <param name="values">值</param>       
        public static void DrawBattery(Graphics g, Color forecolor, Color backcolor, Color backGround, int _xp, int _yp, int values)
        {
            // All battery offsets below are relative to (_xp, _yp).
            int _xp1 = _xp;
            int _yp1 = _yp;
            int count = 5;

            Graphics g1 = g;

            using (Pen _pen = new Pen(forecolor))
            {
                #region 画空电池

                // Battery outline: the body runs from x+3 to x+21 and y to y+10, with a terminal
                // nub on the left from x to x+3 and y+2 to y+8.
                Point[] _point ={ new Point(_xp1, _yp1 + 2),
											new Point(_xp1+3, _yp1+2),
											 new Point(_xp1+3, _yp1),
											 new Point(_xp1 +3+ 18, _yp1),
											 new Point(_xp1 +3+ 18, _yp1+10),
											new Point(_xp1+3, _yp1+10),
											new Point(_xp1+3, _yp1+10-2),
											new Point(_xp1, _yp1+10-2)
											};
                // Only an empty level (0) fills the body with backcolor, and this happens before
                // the outline is drawn.
                if (values == 0)
                {
                    g1.FillPolygon(new SolidBrush(backcolor), _point);
                }
                g1.DrawPolygon(_pen, _point);

                #endregion

                #region 如果有值画上

                // A value of -1 draws the warning shape instead of bars; any other value is
                // clamped to 0–5 bars.
                if (values != -1)
                {
                    using (Brush myBrush = new SolidBrush(forecolor))
                    {
                        int _value = values > count ? count : (values < 0 ? 0 : values);//判断值的有效性
                        int _x = 18 + _xp1;
                        // Bars are filled right to left, 4 px apart: a value of 3 gives 3x7 bars
                        // at x+17, x+13 and x+9. The fifth bar lands at x+2 as a 2x3 block inside
                        // the nub, so a full battery also fills the terminal.
                        for (int i = 1; i <= _value; i++)
                        {
                            if (i == count)
                            {
                                g1.FillRectangle(myBrush, _x - 3 + 3, _yp1 + 2 + 2, 2, 3);
                            }
                            else
                            {
                                g1.FillRectangle(myBrush, _x - 3 + 2, _yp1 + 2, 3, 7);
                            }
                            _x = _x - 4;
                        }
                    }
                }
                else
                {
                    //感叹号的图形
                    Point[] _p ={ new Point(_xp1+4,_yp1 + 7), 
								new Point (_xp1+12,_yp1 + 1),
								new Point (_xp1+12,_yp1 + 8),
                                new Point(_xp1+20,_yp1 + 2)
												};
                    using (Brush myBrush = new SolidBrush(forecolor))
                    {
                        g1.FillPolygon(myBrush, _p);
                    }
                }

                #endregion
            }
        }

        #endregion

        /// <summary>
        /// 绘制邮件
        /// </summary>
        /// <param name="g"></param>
        /// <param name="_xp"></param>
        /// <param name="_yp"></param>
        public static void DrawMail(Graphics g, int _xp, int _yp)
        {
            // Draws the embedded mail image with its top-left corner at (_xp, _yp).
            g.DrawImage(Properties.Resource.mail, _xp, _yp);
        }

        /// <summary>
        /// 扇形
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="startAngle"></param>
        /// <param name="sweepAngle"></param>
        /// <returns></returns>
        public static Point[] CreateArcPath(int x, int y, int width, int height,
                       float startAngle, float sweepAngle)
        {
            // Returns a 12-point fan for polygon drawing. path[0] is the centre (x, y), and
            // path[1..11] are 11 points on the ellipse, evenly spaced from startAngle to
            // sweepAngle, which is treated as the end angle.
            float[] points_X = new float[12];
            float[] points_Y = new float[12];
            Point[] path = new Point[12];
            // 算出扇形圆弧各顶点
            float angle = startAngle;
            // Ten equal steps cover the range: a start of 0 and a sweepAngle of 90 give a 9-degree
            // step.
            float step = (sweepAngle - startAngle) / (12 - 2);
            // The radii are width/2 and height/2 using integer division, so a width of 21 gives
            // 10. Angles are in degrees and converted to radians. Because y grows downward, an
            // angle of 90 with a height of 20 gives (x, y+10), below the centre.
            for (int i = 0; i < 11; i++)
            {
                // 算出弧上的坐标(x1,y1)
                points_X[i] = (float)(x +
                   Math.Cos(angle * 0.017453292519943295) * (width / 2));
                points_Y[i] = (float)(y +
                   Math.Sin(angle * 0.017453292519943295) * (height / 2));
                angle += step;
            }
            points_X[11] = (float)(x +
                 Math.Cos(sweepAngle * 0.017453292519943295) * (width / 2));
            points_Y[11] = (float)(y +
               Math.Sin(sweepAngle * 0.017453292519943295) * (height / 2));

            // 初始化顶点坐标
            path[0] = new Point(x, y);
            for (int i = 0; i < 11; i++)
            {
                // The int cast truncates toward zero.
                path[i + 1] = new Point((int)points_X[i], (int)points_Y[i]);
            }
            return path;
        }

        /// <summary>
        /// 绘制 无线网络信号 状态指示灯
        /// </summary>
        /// <param name="g"></param>
        /// <param name="forecolor"></param>
        /// <param name="backcolor"></param>
        /// <param name="_xp"></param>
        /// <param name="_yp"></param>
        public static void DrawWifiSemaphore(Graphics g, Color forecolor, Color backcolor, int _xp, int _yp)
        {
            Graphics g1 = g;
            // Three nested fans share the apex (10,16) and are given in absolute coordinates of g.
            Point[] _cirlclePoint ={
											new Point(2,6),
											new Point(4,4),
											new Point(8,2),
											new Point(12,2),
											new Point(16,4),
											new Point(18,6),
											new Point(10,16)
											};

            Point[] _cirlclePoint1 ={
											new Point(4,8),
											new Point(6,6),
											new Point(8,4),
											new Point(10,4),
											new Point(14,6),
											new Point(16,8),
											new Point(10,16)
											};

            Point[] _cirlclePoint2 ={
											new Point(6,10),
											new Point(8,8),
											new Point(9,7),
											new Point(11,7),
											new Point(12,8),
											new Point(14,10),
											new Point(10,16)
											};
            using (Pen _pen = new Pen(forecolor))
            using (Brush _brush = new SolidBrush(forecolor))
            {
                // Each outline is drawn three times over the same spot.
                for (int n = 0; n < 3; n++)
                {
                    g1.DrawPolygon(_pen, _cirlclePoint);
                    g1.DrawPolygon(_pen, _cirlclePoint1);
                    g1.DrawPolygon(_pen, _cirlclePoint2);
                }
            }
        }


        /// <summary>
        /// 绘制状态指示灯 默认白色
        /// </summary>
        /// <param name="g"></param>
        /// <param name="_xp">位置</param>
        /// <param name="_yp">位置</param>
        /// <param name="values">值</param>
        public static void DrawSemaphore(Graphics g, int _xp, int _yp, int values)
        {
            DrawSemaphore(g, Color.White, _xp, _yp, values);
        }
        /// <summary>
        /// 绘制状态指示灯
        /// </summary>
        /// <param name="g"></param>
        /// <param name="forecolor">前景色</param>
        /// <param name="_xp">位置</param>
        /// <param name="_yp">位置</param>
        /// <param name="values">值</param>
        public static void DrawSemaphore(Graphics g, Color forecolor, int _xp, int _yp, int values)
        {
            DrawSemaphore(g, forecolor, Color.Black, _xp, _yp, values);
        }

        #region 绘制信号指示灯

        /// <summary>
        /// 绘制状态指示灯
        /// </summary>
        /// <param name="g"></param>
        /// <param name="forecolor">前景色</param>
        /// <param name="backcolor">背景色</param>
        /// <param name="_xp">位置</param>
        /// <param name="_yp">位置</param>
        /// <param name="values">值</param>       
        public static void DrawSemaphore(Graphics g, Color forecolor, Color backcolor, int _xp, int _yp, int values)
        {
            // The drawing background defaults to black.
            DrawSemaphore(g, forecolor, backcolor, Color.Black, _xp, _yp, values);
        }

        /// <summary>
        /// 绘制状态指示灯
        /// </summary>
        /// <param name="g"></param>
        /// <param name="forecolor">前景色</param>
        /// <param name="backcolor">背景色</param>
        /// <param name="backGround">画图的背景色</param>
        /// <param name="_xp">位置</param>
        /// <param name="_yp">位置</param>
        /// <param name="values">值</param>       
        public static void DrawSemaphore(Graphics g, Color forecolor, Color backcolor, Color backGround, int _xp, int _yp, int values)
        {
            // The staircase is placed from a fixed origin (1, 19) in g's coordinates.
            int _xp1 = 1;
            int _yp1 = 19;
            int count = 5;

            Graphics g1 = g;

            #region 如果有值画上

            using (Brush myBrush = new SolidBrush(forecolor))
            {
                // Clamps the level to 0–5: a value of 7 draws five bars, and -2 draws none.
                int _value = values > count ? count : (values < 0 ? 0 : values);//判断值的有效性
                int _x = 1 + _xp1 + 1; int _y = _yp1 - 1 - 3;
                // Bar i is 2 px wide and 3i px tall, and each bar sits 3 px right of and 3 px
                // higher than the one before, so all bottoms line up at y=18. For example, bar 1
                // spans y 15–18 at x=3, and bar 2 spans y 12–18 at x=6.
                for (int i = 1; i <= _value; i++)
                {
                    g1.FillRectangle(myBrush, _x, _y, 2, i * 2 + i);
                    _x = _x + 3; _y = _y - 3;
                }
            }
            #endregion
        }
        //接入点
        public static void DrawAccess(Graphics g, Color forecolor, Color backcolor, int _xp, int _yp)
        {
            // The bitmap only supplies the 21x20 size of the backcolor rectangle filled at g's
            // origin.
            Bitmap myBitmap = new Bitmap(21, 20);
            Graphics g1 = g;
            g1.FillRectangle(new SolidBrush(backcolor), 0, 0, myBitmap.Width, myBitmap.Height);

            using (Pen _pen = new Pen(forecolor))
            {
                // An upward arrow whose shaft runs at x 5–6 from y 4 to 15; the second polygon is
                // a downward arrow at x 10–11.
                Point[] _point ={ new Point(0+4, 8), 
                    new Point(0+5, 4), new Point(0 + 5, 15),
                    new Point(0+ 6, 15), new Point(0+ 6, 4),
                    new Point(0+7, 8)
			    };
                Point[] _point1 ={ new Point(0+ 9, 11), new Point(0 + 10, 15), new Point(0 + 10, 4),
                       new Point(0+ 11, 4), new Point(0+ 11, 15), new Point(0+ 12, 11)};
                g1.DrawPolygon(_pen, _point);
                g1.DrawPolygon(_pen, _point1);
            }
        }
        #endregion 信号指示灯

        #endregion
    }
}
