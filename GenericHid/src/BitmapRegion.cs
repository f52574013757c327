using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace GenericHid
{
    /// <summary>
    /// This cs file is used to redraw any region for controls
    /// e.g. any button with consecutive bitmap
    /// </summary>
    public class BitmapRegion
    {
        public BitmapRegion() { }
        /// <summary>
        /// Create control and redraw its region specified by bitmap
        /// </summary>
        /// <param name="control">control, it's width and height will be reset by bitmap</param>
        /// <param name="bitmap">specify its region, the control background must be of transparent color, and all areas of bitmap that is not of the same color of (0,0) will be kept</param>
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            // If either argument is null, the control is left untouched.
            if (control == null || bitmap == null) return;

            // The size comes from the bitmap first, so the region, built in bitmap pixels, lines
            // up with the control. Controls other than Form, Button and PictureBox are resized but
            // get no region.
            control.Width = bitmap.Width;
            control.Height = bitmap.Height;
            if (control is Form)
            {
                Form form = (Form)control;

                form.Width = control.Width;
                form.Height = control.Height;
                form.FormBorderStyle = FormBorderStyle.None;
                form.BackgroundImage = bitmap;

                GraphicsPath graphPath = CalculateControlGraphicsPath(bitmap);
                form.Region = new Region(graphPath);
                graphPath.Dispose();
            }
            else if (control is Button)
            {
                Button button = (Button)control;

                button.Text = "";
                button.Cursor = Cursors.Hand;
                button.BackgroundImage = bitmap;

                GraphicsPath graphPath = CalculateControlGraphicsPath(bitmap);
                button.Region = new Region(graphPath);
                graphPath.Dispose();
            }
            else if (control is PictureBox)
            {
                PictureBox pictureBox = (PictureBox)control;
                pictureBox.Text = "";
                pictureBox.Cursor = Cursors.Hand;
                pictureBox.Image = bitmap;
                GraphicsPath graphPath = CalculateControlGraphicsPath(bitmap);
                pictureBox.Region = new Region(graphPath);
                graphPath.Dispose();
            }
        }
        /// <summary>
        /// Calculate a control region by a bitmap, any color of (0,0) will be removed
        /// </summary>
        /// <param name="bitmap">bitmap to specify control area</param>
        /// <returns>GraphicsPath</returns>
        private static GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
        {
            GraphicsPath graphPath = new GraphicsPath();
            // The top-left pixel defines the background. That exact colour is cut away everywhere
            // in the image, not only around the edge.
            Color transparentColor = bitmap.GetPixel(0,0);
            int gpStartX = 0;
            //Contert all areas not of transparentColor to graphPath
            for (int y = 0; y < bitmap.Height; ++y)
            {
                gpStartX = 0;
                for (int x = 0; x < bitmap.Width; ++x)
                {
                    if (bitmap.GetPixel(x, y) != transparentColor)
                    {
                        gpStartX = x;//line section start to draw 

                        // Each horizontal run of non-background pixels becomes a rectangle one
                        // pixel high. For example, a row B B X X X B at y=3 adds (2, 3, 3, 1).
                        int xx = x;
                        for (; xx < bitmap.Width; ++xx)//find another different color to use as section end
                            if (bitmap.GetPixel(xx,y) == transparentColor) break;
                        graphPath.AddRectangle(new Rectangle(gpStartX, y, xx - gpStartX, 1));//draw one line

                        // xx is background or the row end. Jumping there and then applying ++x
                        // means no pixel is tested twice.
                        x = xx;
                    }
                }//end x for
            }//end y for
            return graphPath;
        }
    }//end class
}
