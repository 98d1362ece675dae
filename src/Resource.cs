/*
 * Each property builds a new Bitmap from an image embedded beside the Resource type, with the name
 * resolved in that type's namespace. Every read therefore returns a separate object that the
 * caller then owns.
 */
using System.Drawing;

namespace norlevio
{
    /// <summary>
    /// The pictograms, read from the images in Resources/ that are embedded in the program.
    /// </summary>
    public static class Resource
    {
        public static Bitmap Picto1
        {
            // Two reads of Picto1 give two Bitmaps that hold equal pixels but are different
            // objects.
            get { return new Bitmap(typeof(Resource), "Resources.Picto1.png"); }
        }

        public static Bitmap Picto2
        {
            get { return new Bitmap(typeof(Resource), "Resources.Picto2.png"); }
        }

        public static Bitmap Picto3
        {
            get { return new Bitmap(typeof(Resource), "Resources.Picto3.png"); }
        }

        public static Bitmap Picto4
        {
            get { return new Bitmap(typeof(Resource), "Resources.Picto4.png"); }
        }

        public static Bitmap Picto5
        {
            get { return new Bitmap(typeof(Resource), "Resources.Picto5.png"); }
        }

        public static Bitmap Picto6
        {
            get { return new Bitmap(typeof(Resource), "Resources.Picto6.png"); }
        }
    }
}
