/*
 * Extension methods that draw onto a Texture2D with Y measured from the top. Every outline and
 * line path ends in DrawPixel, which flips Y and stamps a five-pixel X; FloodFill and
 * DrawFilledRectangle write pixel arrays directly instead. Circles use the midpoint algorithm,
 * either reflecting one octant eight ways or filling with horizontal spans, and lines use integer
 * Bresenham stepping. Nothing here calls Apply, so the changes show only once the caller applies
 * the texture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MimeVio.BitmapDrawing
{
    public static class BitmapDrawingExtensions
    {

        /// <summary>
        /// Stamps an X of five pixels: the point itself and its four diagonal neighbours.
        /// </summary>
        public static void DrawPixel(this Texture2D texture, int x, int y, Color color)
        {
            
            // Points on the outer rows and columns or past them are skipped, so the mark stays
            // inside the texture.
            if (x < 1 || x >= texture.width - 1 || y < 2 || y >= texture.height)
            {
                return;
            }
            // Row = height - y, so y in 2..height-1 gives rows 1..height-2, and row±1 and x±1 stay
            // on the texture.
            texture.SetPixel(x, TransformToLeftTop_y(y,texture.height), color);
            texture.SetPixel(x - 1, TransformToLeftTop_y(y, texture.height) - 1, color);
            texture.SetPixel(x - 1, TransformToLeftTop_y(y, texture.height) + 1, color);
            texture.SetPixel(x + 1, TransformToLeftTop_y(y, texture.height) + 1, color);
            texture.SetPixel(x + 1, TransformToLeftTop_y(y, texture.height) - 1, color);

            
        }

        
        /// <summary>
        /// The same stamp, checked against a width and height given by the caller; Line passes the
        /// texture size it read once per line.
        /// </summary>
        public static void DrawPixel(this Texture2D texture, int x, int y, int width, int height, Color color)
        {
            if (x < 1 || x >= width - 1 || y < 2 || y >= height)
            {
                return;
            }
            texture.SetPixel(x , TransformToLeftTop_y(y, height), color);
            texture.SetPixel(x - 1, TransformToLeftTop_y(y, height) - 1, color);
            texture.SetPixel(x - 1, TransformToLeftTop_y(y, height) + 1, color);
            texture.SetPixel(x + 1, TransformToLeftTop_y(y, height) + 1, color);
            texture.SetPixel(x + 1, TransformToLeftTop_y(y, height) - 1, color);
            
        }

        public static void DrawCircle(this Texture2D texture, int x, int y, int radius, Color color)
        {
            Circle(texture, x, y, radius, color);
        }

        public static void DrawFilledCircle(this Texture2D texture, int x, int y, int radius, Color color)
        {
            Circle(texture, x, y, radius, color, true);
        }
        
        /// <summary>
        /// Midpoint circle: walks one octant from (radius,0) while cx &gt;= cy, and the error term
        /// decides when cx steps inward. Radius 3 visits (3,0), (3,1) and (2,2), then stops; radius
        /// 0 plots only the centre, and a negative radius draws nothing.
        /// </summary>
        static void Circle(Texture2D texture, int x, int y, int radius, Color color, bool filled = false)
        {
            int cx = radius;
            var cy = 0;
            var radiusError = 1 - cx;

            while (cx >= cy)
            {
                if (filled == false)
                {
                    PlotCircle(texture, cx, x, cy, y, color);
                }
                else
                {
                    ScanLineCircle(texture, cx, x, cy, y, color);
                }

                cy++;
                if (radiusError < 0)
                {
                    radiusError += 2 * cy + 1;
                }
                else
                {
                    cx--;
                    radiusError += 2 * (cy - cx + 1);
                }
            }
        }

        /// <summary>
        /// Reflects the octant point into all eight octants around the centre (x, y).
        /// </summary>
        static void PlotCircle(Texture2D texture, int cx,int x, int cy,int y, Color color)
        {
            DrawPixel(texture, cx + x, cy + y, color);
            DrawPixel(texture, cy + x, cx + y, color);
            DrawPixel(texture, -cx + x, cy + y, color);
            DrawPixel(texture, -cy + x, cx + y, color);
            DrawPixel(texture, -cx + x, -cy + y, color);
            DrawPixel(texture, -cy + x, -cx + y, color);
            DrawPixel(texture, cx + x, -cy + y, color);
            DrawPixel(texture, cy + x, -cx + y, color);
        }

        /// <summary>
        /// Draws horizontal spans between mirrored octant points at rows y±cy and y±cx, so over the
        /// whole loop the disc is covered.
        /// </summary>
        static void ScanLineCircle(Texture2D texture, int cx, int x, int cy, int y, Color color)
        {
            
            DrawLine(texture, cx + x, cy + y, -cx + x, cy + y, color);
            DrawLine(texture, cy + x, cx + y, -cy + x, cx + y, color);
            DrawLine(texture, -cx + x, -cy + y, cx + x, -cy + y, color);
            DrawLine(texture, -cy + x, -cx + y, cy + x, -cx + y, color);

        }


        public static void FloodFill(this Texture2D texture, int startX, int startY, Color newColor)
        {
            // The start y is flipped to bottom-up rows as in DrawPixel, matching the row order of
            // the array from GetPixels.
            var p = new Point(startX,TransformToLeftTop_y(startY,texture.height));
            var array = new Flat2DArray(texture.height,texture.width,texture.GetPixels());
            var oldColor = texture.GetPixel(p.X,p.Y);
            var width = texture.width;
            var height = texture.height;

            // A start point off the texture, such as startY 0 (flipped to row height), is skipped.
            // With equal colours, filled pixels would still match oldColor and be queued again.
            if (p.X < 0 || p.X >= width || p.Y < 0 || p.Y >= height || oldColor == newColor)
            {
                return;
            }
            // Pixels are recoloured when queued rather than when dequeued, so no pixel enters the
            // queue twice.
            array[p.X, p.Y] = newColor;
            var queue = new Queue<Point>();
            queue.Enqueue(p);
            var iterationCount = 0;
            var maxIterationCount = width*height;
            // Breadth-first fill over the four side neighbours that still hold the start colour.
            while (queue.Count > 0)
            {
                iterationCount++;
                if (iterationCount > maxIterationCount)
                {
                    // Returning here skips SetPixels, so a fill cut short leaves the texture as it
                    // was.
                    return;
                }
                var n = queue.Dequeue();
                var x = n.X;
                var y = n.Y;


                //north
                if (y > 0 && array[x, y - 1] == oldColor)
                {
                    array[x, y - 1] = newColor;
                    queue.Enqueue(new Point(x, y - 1));
                }
                //west
                if (x > 0 && array[x - 1, y] == oldColor)
                {
                    array[x - 1, y] = newColor;
                    queue.Enqueue(new Point(x - 1, y));
                }
                //east
                if (x < width - 1 && array[x + 1, y] == oldColor)
                {
                    array[x + 1, y] = newColor;
                    queue.Enqueue(new Point(x + 1, y));
                }
                //south
                if (y < height - 1 && array[x, y + 1] == oldColor)
                {
                    array[x, y + 1] = newColor;
                    queue.Enqueue(new Point(x, y + 1));
                }
                
            }
            texture.SetPixels(array.data);

        }

        /// <summary>
        /// Sides use top-left y like every DrawPixel call; a side of zero length draws nothing in
        /// Line.
        /// </summary>
        public static void DrawRectangle(this Texture2D texture, Rect rectangle, Color color)
        {
            var x0 = (int)rectangle.x;
            var y0 =(int) rectangle.y;
            var height =(int) rectangle.height;
            var width = (int) rectangle.width;
            DrawLine(texture, x0, y0, x0, y0+height, color);
            DrawLine(texture, x0, y0 + height, x0 +width, y0 + height, color);
            DrawLine(texture, x0 + width, y0 + height, x0 + width, y0, color);
            DrawLine(texture, x0 + width, y0 , x0, y0, color);
        }

        public static void DrawFilledRectangle(this Texture2D texture, Rect rectangle, Color color)
        {
            // Builds a width*height block for one SetPixels call; the casts truncate fractional
            // rect values.
            var rectangleArray = new Color[(int) rectangle.width*(int) rectangle.height];
            for (int i = 0; i < rectangleArray.Length; i++)
            {
                rectangleArray[i] = color;
            }
            // SetPixels wants the bottom row: on a texture 100 high, rect y 10 and height 20 give
            // 70, covering rows 70..89, which the top-left mapping calls y 11..30.
            var y = TransformToLeftTop_y(rectangle.y, texture.height) - (int)rectangle.height;
            texture.SetPixels((int)rectangle.x, y, (int)rectangle.width, (int)rectangle.height, rectangleArray);    
        }


        public static void DrawLine(this Texture2D texture, Vector3 start, Vector3 end, Color color)
        {
           // Drops z and truncates x and y toward zero.
           Line(texture, (int) start.x,(int) start.y, (int) end.x,(int) end.y, color);

        }

        public static void DrawLine(this Texture2D texture, Vector2 start, Vector2 end, Color color)
        {
            Line(texture, (int)start.x, (int)start.y, (int)end.x, (int)end.y, color);

        }

        public static void DrawLine(this Texture2D texture, int x0, int y0, int x1, int y1, Color color)
        {
            Line(texture, x0, y0, x1, y1, color);
        }

        
        
        static void Line(Texture2D texture, int x0, int y0, int x1, int y1, Color color)
        {
            var width = texture.width;
            var height = texture.height;
            // Steep lines are transposed so x advances by one per pixel, then the end points are
            // ordered left to right.
            var steep = Math.Abs(y1 - y0) > Math.Abs(x1 - x0);
            if (steep)
            {
                Swap(ref x0, ref y0);
                Swap(ref x1, ref y1);
            }
            if (x0 > x1)
            {
                Swap(ref x0, ref x1);
                Swap(ref y0, ref y1);
            }
            var dx = x1 - x0;
            var dy = Math.Abs(y1 - y0);
            // Integer Bresenham: (0,0) to (4,2) gives dx 4, dy 2 and error 2, and plots (0,0),
            // (1,0), (2,1), (3,1). The loop stops before x1, so the last point is not plotted and
            // a zero-length line draws nothing.
            var error = dx/2;
            var ystep = 0;
            int y = y0;

            //if slope is positive move up
            if (y0 < y1)
            {
                ystep = 1;
            }
            else
            {
                ystep = -1;
            }

            for (var x = x0; x < x1; x++)
            {
                if (steep)
                {
                    // Swaps the coordinates back so a steep line is drawn in its own orientation.
                    DrawPixel(texture, y, x, width, height, color);

                }
                else
                {
                    DrawPixel(texture, x, y, width, height, color);
                }
                error = error - dy;
                if (error < 0)
                {
                    y = y + ystep;
                    error = error + dx;
                }
            }
        }

        static void Swap(ref int x, ref int y)
        {
            var temp = x;
            x = y;
            y = temp;
        }

        static int TransformToLeftTop_y(int y, int height)
        {
            // Converts a top-based y to Unity's bottom-based row; y 0 maps to row height, just off
            // the texture.
            return height - y;
        }
        static int TransformToLeftTop_y(float y, int height)
        {
            // Truncates y toward zero before flipping it.
            return height - (int)y;
        }

        /// <summary>
        /// Wraps the row-major colour array from GetPixels so FloodFill can index it by x and row.
        /// </summary>
        class Flat2DArray
        {
            private readonly int height;
            private readonly int width;
            public Color[] data;

            public Flat2DArray(int height, int width, Color[] data)
            {
                this.height = height;
                this.width = width;
                this.data = data;
            }

            public Color this[int x, int y]
            {
                // Index is x + row*width; with width 100, (3,2) is element 203.
                get { return data[x + (y*width)]; }
                set { data[x + (y*width)] = value; }
            }
        }

        struct Point
        {
            public int X;
            public int Y;

            public Point(int x, int y)
            {
                X = x;
                Y = y;
            }
        }

    }
}
