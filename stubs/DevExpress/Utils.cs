// Stand-in for DevExpress.Utils and DevExpress.Images (not served): an image list and the icon
// cache, whose icons are blank placeholders.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollectionStreamer
    {
    }

    public class ImageCollection
    {
        public ImageCollectionStreamer ImageStream { get; set; }
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();

        public void InsertGalleryImage(string imageName, string galleryPath, Image image, int index)
        {
            Images.Insert(index, image);
            Images.SetKeyName(index, imageName);
        }
    }

    public class ImageCollectionImages : List<Image>
    {
        private readonly Dictionary<int, string> _keys = new Dictionary<int, string>();

        public void SetKeyName(int index, string name) => _keys[index] = name;
    }
}

namespace DevExpress.Images
{
    public class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();

        /// <summary>A blank 16×16 placeholder for every icon.</summary>
        public Image GetImage(string path) => new Bitmap(16, 16);
    }
}
