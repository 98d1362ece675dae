/*
 * Supplies a fixed set of pictogram bitmaps by index and builds WinForms image lists from them,
 * either as stored or with colours inverted. Index 0 is an empty bitmap sized like the first
 * resource, so valid indices run from 0 through GetPictoCount(), which is why both list builders
 * loop with <= and produce seven images.
 */
using System.Drawing;
using System.Windows.Forms;

namespace norlevio
{
    public static class Picto
    {
        public static int GetPictoCount()
        {
            return 6;
        }

        public static Bitmap GetPicto(int number)
        {
            // Any index outside 0 to 6 falls through the switch and returns null.
            switch (number)
            {
                case 0: return new Bitmap(Resource.Picto1.Width, Resource.Picto1.Height);
                case 1: return Resource.Picto1;
                case 2: return Resource.Picto2;
                case 3: return Resource.Picto3;
                case 4: return Resource.Picto4;
                case 5: return Resource.Picto5;
                case 6: return Resource.Picto6;
            }
            return null;
        }

        public static ImageList GetInvertedImageList()
        {
            ImageList list = new ImageList();
            for (int i = 0; i <= GetPictoCount(); i++)
            {
                list.Images.Add(InvertImage(GetPicto(i)));
            }
            return list;
        }

        public static ImageList GetImageList()
        {
            ImageList list = new ImageList();
            for (int i = 0; i <= GetPictoCount(); i++)
            {
                list.Images.Add(GetPicto(i));
            }
            return list;
        }

        private static Bitmap InvertImage(Bitmap bmp)
        {
            Bitmap inv_bmp = new Bitmap(bmp.Width, bmp.Height);
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    var p = bmp.GetPixel(x, y);
                    // The three-argument FromArgb sets alpha to 255, so transparency is lost: the
                    // blank index-0 bitmap, whose pixels are all zero, becomes solid white.
                    inv_bmp.SetPixel(x, y, Color.FromArgb(255 - p.R, 255 - p.G, 255 - p.B));
                }
            }
            return inv_bmp;
        }
    }
}
