/*
 * A WinForms user control that shows one image file in a scrolling panel, with a bottom toolbar to
 * rotate it, fit it to the panel or show it at 100%. Inicjalizuj loads the file into memory, sizes
 * the picture control to the image, shrinks it to fit if it is larger than the panel, then centres
 * it horizontally. Zoom (Ctrl+wheel), fit and 100% change only the picture control's size, and the
 * Zoom size mode scales the bitmap to that size. Any size change of the picture or the panel
 * re-centres it. Dragging with the left button scrolls the panel from the press point and scroll
 * offset recorded on mouse down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using DevExpress.XtraEditors;
using System.Resources;
using System.Linq;
using DevExpress.Images;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace Dravodor.PodgladPlikow
{
    public class PodgladJpeg2 : UserControl, IKontrolkaPodgladuIntf
    {
        // The amount by which to zoom:
        private double ZOOMFACTOR = 1.25;
        // The maximum zoom will be MINMAX * original size.
        private int MINMAX = 5;

        /// <summary>
        /// Press point in OuterPanel client coordinates, set on mouse down and read on every drag
        /// move.
        /// </summary>
        Point _clickPosn;
        /// <summary>
        /// Panel scroll offset at press time, stored as positive values.
        /// </summary>
        Point _scrollPosn;
        // Declare a global System.Drawing.Imaging.ImageFormat object variable.
        private ImageFormat _oryginalny_format;
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel OuterPanel;
        private BarManager barManager1;
        private Bar bar1;
        private BarButtonItem bbtn90;
        private BarButtonItem bbtn180;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem bbtnMinus90;
        private BarButtonItem bbtnZapamietaj;
        private BarButtonItem bbtDopasuj;
        private BarButtonItem bbtFull;
        /// <summary>
        /// Child of OuterPanel. Zooming and fitting resize this control, not the bitmap inside it.
        /// </summary>
        private PictureEdit pictureEdit1;
        

        public PodgladJpeg2()
        {
            InitializeComponent();

            barDockControlBottom.Manager.AllowCustomization = false;
            barDockControlBottom.Manager.AllowQuickCustomization = false;
            barDockControlBottom.Manager.AllowShowToolbarsPopup = false;
            barDockControlBottom.Manager.AllowMoveBarOnToolbar = false;

            pictureEdit1.Location = new System.Drawing.Point(0, 0);            
            // Panel and picture get the same wheel, press and move handlers, so zoom and drag work
            // whether the pointer is over the image or the empty panel around it. Each takes focus
            // when the mouse enters, because wheel events go to the focused control.
            OuterPanel.MouseEnter += OuterPanel_MouseEnter;
            OuterPanel.MouseWheel += new MouseEventHandler(MouseWheelEventHandler);
            OuterPanel.MouseDown += new MouseEventHandler(pictureEdit1_MouseDown);
            OuterPanel.MouseMove += new MouseEventHandler(pictureEdit1_MouseMove);
            OuterPanel.SizeChanged += OuterPanel_SizeChanged;
            pictureEdit1.Cursor = Cursors.NoMove2D;
            pictureEdit1.MouseEnter += new EventHandler(pictureEdit1_MouseEnter);

            pictureEdit1.MouseWheel += new MouseEventHandler(MouseWheelEventHandler);
            pictureEdit1.MouseDown += new MouseEventHandler(pictureEdit1_MouseDown);
            pictureEdit1.MouseMove += new MouseEventHandler(pictureEdit1_MouseMove);
            pictureEdit1.SizeChanged += PictureEdit1_SizeChanged;
            DodajIkonkiButtonow();
        }

        private void PictureEdit1_SizeChanged(object sender, EventArgs e)
        {
            UstawObrazekNaSrodku();
        }

        private void OuterPanel_SizeChanged(object sender, EventArgs e)
        {
            UstawObrazekNaSrodku();
        }

        private void OuterPanel_MouseEnter(object sender, EventArgs e)
        {
            if (!OuterPanel.Focused)
            {
                OuterPanel.Focus();
            }
        }

        /// <summary>
        /// Flips the given image in place and returns that same object, so the call can be written
        /// inline. RotateNoneFlipNone leaves it unchanged.
        /// </summary>
        private Image Obroc(Image im, RotateFlipType rft)
        {
            im.RotateFlip(rft);
            return im;
        }

        /// <summary>
        /// Builds a local image collection from the stored stream plus six gallery icons at indexes
        /// 0 to 5. Index 2 is the refresh icon mirrored horizontally, and it is the only one used:
        /// it becomes the rotate-left button's glyph.
        /// </summary>
        private void DodajIkonkiButtonow()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PodgladJpeg2));
            DevExpress.Utils.ImageCollection Ikonki = new ImageCollection();
            Ikonki.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("icObrazkiRotacji.ImageStream")));
            Ikonki.InsertGalleryImage("refresh2_16x16.png", "images/actions/refresh2_16x16.png", Obroc(DevExpress.Images.ImageResourceCache.Default.GetImage("images/actions/refresh2_16x16.png"), RotateFlipType.RotateNoneFlipNone), 0);
            Ikonki.Images.SetKeyName(0, "refresh2_16x16.png");
            Ikonki.InsertGalleryImage("convert_16x16.png", "images/actions/convert_16x16.png", Obroc(DevExpress.Images.ImageResourceCache.Default.GetImage("images/actions/convert_16x16.png"), RotateFlipType.RotateNoneFlipNone), 1);
            Ikonki.Images.SetKeyName(1, "convert_16x16.png");
            Ikonki.InsertGalleryImage("refresh2_16x16.png", "images/actions/refresh2_16x16.png", Obroc(DevExpress.Images.ImageResourceCache.Default.GetImage("images/actions/refresh2_16x16.png"), RotateFlipType.RotateNoneFlipX), 2);
            Ikonki.Images.SetKeyName(2, "refresh2_16x16.png");
            Ikonki.InsertGalleryImage("save_16x16.png", "images/save/save_16x16.png", Obroc(DevExpress.Images.ImageResourceCache.Default.GetImage("images/save/save_16x16.png"), RotateFlipType.RotateNoneFlipNone), 3);
            Ikonki.Images.SetKeyName(3, "save_16x16.png");
            Ikonki.InsertGalleryImage("zoom2_16x16.png", "images/zoom/zoom2_16x16.png", Obroc(DevExpress.Images.ImageResourceCache.Default.GetImage("images/zoom/zoom2_16x16.png"), RotateFlipType.RotateNoneFlipNone), 4);
            Ikonki.Images.SetKeyName(4, "zoom2_16x16.png");
            Ikonki.InsertGalleryImage("zoom100_16x16.png", "images/zoom/zoom100_16x16.png", Obroc(DevExpress.Images.ImageResourceCache.Default.GetImage("images/zoom/zoom100_16x16.png"), RotateFlipType.RotateNoneFlipNone), 5);
            Ikonki.Images.SetKeyName(5, "zoom100_16x16.png");
            bbtnMinus90.Glyph = Ikonki.Images[2];
        }

        /// <summary>
        /// Example with a 496x351 panel: a 2400x1700 picture passes the check (2400 &lt; 2480, 1700
        /// &lt; 1755) and becomes 3000x2125. The next call is refused.
        /// </summary>
        public void ZoomIn()
        {
            // Check to be sure we won't get too big:
            if ((pictureEdit1.Width < MINMAX * OuterPanel.Width)
                 && (pictureEdit1.Height < MINMAX * OuterPanel.Height))
            {
                int iNewWidth = Convert.ToInt32(pictureEdit1.Width * ZOOMFACTOR);
                int iNewHeight = Convert.ToInt32(pictureEdit1.Height * ZOOMFACTOR);
                // Zoom size mode makes the bitmap follow the new control size. The control's
                // SizeChanged event then re-centres it.
                pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                pictureEdit1.Size = new Size(iNewWidth, iNewHeight);
            }
        }

        /// <summary>
        /// Example with a 496x351 panel: the limits are 99x70. A 120x90 picture shrinks to 96x72,
        /// and the next call is refused because 96 is not above 99.
        /// </summary>
        public void ZoomOut()
        {
            // Check to be sure we won't get too small:
            if ((pictureEdit1.Width > OuterPanel.Width / MINMAX)
                && (pictureEdit1.Height > OuterPanel.Height / MINMAX))
            {
                int iNewWidth = Convert.ToInt32(pictureEdit1.Width / ZOOMFACTOR);
                int iNewHeight = Convert.ToInt32(pictureEdit1.Height / ZOOMFACTOR);
                pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                pictureEdit1.Size = new Size(iNewWidth, iNewHeight);
            }
        }

        /// <summary>
        /// Centres horizontally only; the vertical position is never changed here. For a panel 496
        /// wide and a picture 300 wide, Left becomes 98. A picture at least as wide as the panel is
        /// pinned at the left edge of the scrolled content, so it lines up with the scroll bars.
        /// </summary>
        private void UstawObrazekNaSrodku()
        {
            if (pictureEdit1.Width < OuterPanel.Width)
            {
                pictureEdit1.Left = (OuterPanel.Width - pictureEdit1.Width) / 2;
            }
            else
            {
                pictureEdit1.Left = OuterPanel.AutoScrollPosition.X;
            }
        }

        /// <summary>
        /// The picture is hidden while it is reset and resized, and the finally block shows it
        /// again even if reading the file throws. The scroll offset and the location are reset
        /// first, so a new image starts at the top-left. If the file is missing, a message naming
        /// it is shown and the picture stays empty.
        /// </summary>
        public void Inicjalizuj(ParametryPodgladu parametryPodgladu)
        {
            pictureEdit1.Visible = false;
            try
            {

                OuterPanel.AutoScrollPosition = new Point(0, 0);
                pictureEdit1.Location = new System.Drawing.Point(0, 0);            
                Wyczysc();
                if (File.Exists(parametryPodgladu.SciezkaDoPliku))
                {
                    using (FileStream fs = new FileStream(parametryPodgladu.SciezkaDoPliku, FileMode.Open, FileAccess.Read))
                    {
                        // The picture reads its stream for as long as it lives, so it gets a copy in
                        // memory that stays open after the file is closed.
                        MemoryStream ms = new MemoryStream();
                        fs.CopyTo(ms);
                        pictureEdit1.EditValue = Image.FromStream(ms);
                    }
                    // Setting the flag and then clearing it leaves the editor marked as unmodified
                    // after the load.
                    pictureEdit1.IsModified = true;
                    pictureEdit1.IsModified = false;
                    // Zapamietuję format w którym było stworzone oryginalne zdjęcie.
                    _oryginalny_format = pictureEdit1.Image.RawFormat;
                    
                    // The control starts at the image's pixel size. If either side is larger than
                    // the panel, the image is fitted to the panel. Smaller images stay at 100%.
                    pictureEdit1.Size = new Size(pictureEdit1.Image.Width, pictureEdit1.Image.Height);
                    if (pictureEdit1.Height > OuterPanel.Height || pictureEdit1.Width > OuterPanel.Width)
                    {
                        DopasujObrazek();
                    }
                    UstawObrazekNaSrodku();                 
                }
                else
                {
                    MessageBox.Show("Nie znaleziono pliku " + parametryPodgladu.NazwaPliku);
                }
            }
            finally
            {
                pictureEdit1.Visible = true;
            }
        }

        /// <summary>
        /// Acts only while Ctrl is held: a positive delta zooms in, any other delta zooms out.
        /// Setting Handled stops the same wheel turn from also scrolling the panel. Without Ctrl,
        /// the event is left to normal scrolling.
        /// </summary>
        private void MouseWheelEventHandler(object sender, MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (e.Delta > 0)
                {
                    ZoomIn();
                }
                else
                {
                    ZoomOut();
                }
                if (e is HandledMouseEventArgs handled) handled.Handled = true;
            }
        }

        private void pictureEdit1_MouseEnter(object sender, EventArgs e)
        {            
            if (!pictureEdit1.Focused)
            {
                pictureEdit1.Focus();                
            }
        }

        /// <summary>
        /// The press point and scroll offset are recorded here so each move is measured from where
        /// the drag began. Points are taken in the panel's coordinates, as the picture moves under
        /// the mouse while it scrolls.
        /// </summary>
        private void pictureEdit1_MouseDown(object sender, MouseEventArgs e)
        {
            // The point goes through screen coordinates because the sender can be either the
            // picture or the panel.
            _clickPosn = OuterPanel.PointToClient(((Control)sender).PointToScreen(e.Location));
            // AutoScrollPosition reads back negative; it is set with the positive offset.
            _scrollPosn = new Point(-OuterPanel.AutoScrollPosition.X, -OuterPanel.AutoScrollPosition.Y);
        }

        private void pictureEdit1_MouseMove(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Left)
            {
                Point mousePosn = OuterPanel.PointToClient(((Control)sender).PointToScreen(e.Location));
                Point scrollPosn = new Point();
                // New offset = start offset + (press point - current point). Example: start offset
                // 100, pressed at x 200, now at x 150 gives 150, so the content moves with the
                // pointer. The result is kept between 0 and the picture's size.
                scrollPosn.X = Math.Min(pictureEdit1.Width, Math.Max(0, _scrollPosn.X + _clickPosn.X - mousePosn.X));
                scrollPosn.Y = Math.Min(pictureEdit1.Height, Math.Max(0, _scrollPosn.Y + _clickPosn.Y - mousePosn.Y));

                OuterPanel.AutoScrollPosition = scrollPosn;
            }
        }

        /// <summary>
        /// The image is detached before it is disposed, so the control never holds a disposed
        /// image.
        /// </summary>
        public void Wyczysc()
        {
            Image poprzedni = pictureEdit1.Image;
            pictureEdit1.Image = null;
            poprzedni?.Dispose();
        }

        /// <summary>
        /// A quarter turn rotates the bitmap in place and swaps the control's width and height, so
        /// the zoom scale stays the same. The swap fires SizeChanged, which re-centres the picture.
        /// Nothing happens when no image is loaded.
        /// </summary>
        private void bbtn90_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (pictureEdit1.Image == null)
            {
                return;
            }
            pictureEdit1.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            pictureEdit1.Size = new Size(pictureEdit1.Height, pictureEdit1.Width);
            pictureEdit1.Refresh();
        }

        /// <summary>
        /// The same steps as the right turn, in the opposite direction.
        /// </summary>
        private void bbtnMinus90_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (pictureEdit1.Image == null)
            {
                return;
            }
            pictureEdit1.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            pictureEdit1.Size = new Size(pictureEdit1.Height, pictureEdit1.Width);
            pictureEdit1.Refresh();
        }

        /// <summary>
        /// A half turn keeps the width and height, so a repaint is enough and the control is not
        /// resized.
        /// </summary>
        private void bbtn180_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (pictureEdit1.Image == null)
            {
                return;
            }
            pictureEdit1.Image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            pictureEdit1.Refresh();
        }

        /// <summary>
        /// Encodes the current image into a memory stream that lives only inside the using block.
        /// JPEG sources use the system JPEG encoder at quality 85, and other formats are saved with
        /// their stored format. The designer sets this toolbar item to never be visible.
        /// </summary>
        private void bbtnZapamietaj_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (MemoryStream m = new MemoryStream())
            {
                if (_oryginalny_format.Guid.Equals(ImageFormat.Jpeg.Guid))
                {
                    // First throws if the system lists no JPEG encoder.
                    ImageCodecInfo jpgEncoder = ImageCodecInfo.GetImageEncoders()
                        .First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                    // Create an Encoder object based on the GUID
                    // for the Quality parameter category.
                    System.Drawing.Imaging.Encoder myEncoder =
                    System.Drawing.Imaging.Encoder.Quality;

                    // Create an EncoderParameters object.
                    // An EncoderParameters object has an array of EncoderParameter
                    // objects. In this case, there is only one
                    // EncoderParameter object in the array.
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);
                    EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 85L);
                    myEncoderParameters.Param[0] = myEncoderParameter;
                    pictureEdit1.Image.Save(m, jpgEncoder, myEncoderParameters);
                }
                else
                {
                    pictureEdit1.Image.Save(m, _oryginalny_format);
                }
            }
        }

        /// <summary>
        /// Scales the picture so its relatively larger side matches the panel while keeping its
        /// aspect ratio. Example with a 496x351 panel: for 1000x500 the ratios are 2.016 and 1.425,
        /// so the width becomes 496 and the height 500 / 2.016 = 248. Equal ratios take the height
        /// branch. From the button, this also enlarges pictures smaller than the panel.
        /// </summary>
        private void DopasujObrazek()
        {
            double dwspWidth = Convert.ToDouble(pictureEdit1.Width) / Convert.ToDouble(OuterPanel.Width);
            double dwspHeight = Convert.ToDouble(pictureEdit1.Height) / Convert.ToDouble(OuterPanel.Height);
            bool bWspWidth = dwspWidth > dwspHeight;
            int iNewWidth, iNewHeight;
            double dWsp;
            if (bWspWidth)
            {
                iNewWidth = OuterPanel.Width;
                dWsp = Convert.ToDouble(pictureEdit1.Width) / iNewWidth;
                iNewHeight = Convert.ToInt32(pictureEdit1.Height / dWsp);
            }
            else
            {
                iNewHeight = OuterPanel.Height;
                dWsp = Convert.ToDouble(pictureEdit1.Height) / iNewHeight;
                iNewWidth = Convert.ToInt32(pictureEdit1.Width / dWsp);
            }
            pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            pictureEdit1.Size = new Size(iNewWidth, iNewHeight);

        }

        private void bbtDopasuj_ItemClick(object sender, ItemClickEventArgs e)
        {
            DopasujObrazek();
        }

        /// <summary>
        /// Goes back to the bitmap's pixel size. After a quarter turn the bitmap's own width and
        /// height are already swapped, so the size matches the rotated image. The size mode is left
        /// as it was last set.
        /// </summary>
        private void bbtFull_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (pictureEdit1.Image == null)
            {
                return;
            }
            pictureEdit1.Size = new Size(pictureEdit1.Image.Width, pictureEdit1.Image.Height);
        }

        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PodgladJpeg2));
            this.OuterPanel = new System.Windows.Forms.Panel();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bbtnMinus90 = new DevExpress.XtraBars.BarButtonItem();
            this.bbtn180 = new DevExpress.XtraBars.BarButtonItem();
            this.bbtn90 = new DevExpress.XtraBars.BarButtonItem();
            this.bbtnZapamietaj = new DevExpress.XtraBars.BarButtonItem();
            this.bbtDopasuj = new DevExpress.XtraBars.BarButtonItem();
            this.bbtFull = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.OuterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // OuterPanel
            // 
            this.OuterPanel.AutoScroll = true;
            this.OuterPanel.Controls.Add(this.pictureEdit1);
            this.OuterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OuterPanel.Location = new System.Drawing.Point(0, 0);
            this.OuterPanel.Name = "OuterPanel";
            this.OuterPanel.Size = new System.Drawing.Size(496, 351);
            this.OuterPanel.TabIndex = 1;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Location = new System.Drawing.Point(0, 0);
            this.pictureEdit1.MenuManager = this.barManager1;
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Size = new System.Drawing.Size(222, 175);
            this.pictureEdit1.TabIndex = 1;
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbtn90,
            this.bbtn180,
            this.bbtnMinus90,
            this.bbtnZapamietaj,
            this.bbtDopasuj,
            this.bbtFull});
            this.barManager1.MaxItemId = 6;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar1.FloatLocation = new System.Drawing.Point(114, 497);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbtnMinus90),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbtn180),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.bbtn90, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbtnZapamietaj),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbtDopasuj),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbtFull)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawBorder = false;
            this.bar1.Text = "Tools";
            // 
            // bbtnMinus90
            // 
            this.bbtnMinus90.Hint = "Obróć w lewo";
            this.bbtnMinus90.Id = 2;
            this.bbtnMinus90.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bbtnMinus90.ImageOptions.Image")));
            this.bbtnMinus90.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("bbtnMinus90.ImageOptions.LargeImage")));
            this.bbtnMinus90.Name = "bbtnMinus90";
            this.bbtnMinus90.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnMinus90_ItemClick);
            // 
            // bbtn180
            // 
            this.bbtn180.Hint = "Obróć o 180°";
            this.bbtn180.Id = 1;
            this.bbtn180.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bbtn180.ImageOptions.Image")));
            this.bbtn180.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("bbtn180.ImageOptions.LargeImage")));
            this.bbtn180.Name = "bbtn180";
            this.bbtn180.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtn180_ItemClick);
            // 
            // bbtn90
            // 
            this.bbtn90.Hint = "Obróć w prawo";
            this.bbtn90.Id = 0;
            this.bbtn90.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bbtn90.ImageOptions.Image")));
            this.bbtn90.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("bbtn90.ImageOptions.LargeImage")));
            this.bbtn90.Name = "bbtn90";
            this.bbtn90.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtn90_ItemClick);
            // 
            // bbtnZapamietaj
            // 
            this.bbtnZapamietaj.Hint = "Zapamiętaj zmiany";
            this.bbtnZapamietaj.Id = 3;
            this.bbtnZapamietaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bbtnZapamietaj.ImageOptions.Image")));
            this.bbtnZapamietaj.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("bbtnZapamietaj.ImageOptions.LargeImage")));
            this.bbtnZapamietaj.Name = "bbtnZapamietaj";
            this.bbtnZapamietaj.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbtnZapamietaj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnZapamietaj_ItemClick);
            // 
            // bbtDopasuj
            // 
            this.bbtDopasuj.Hint = "Dopasuj";
            this.bbtDopasuj.Id = 4;
            this.bbtDopasuj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bbtDopasuj.ImageOptions.Image")));
            this.bbtDopasuj.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("bbtDopasuj.ImageOptions.LargeImage")));
            this.bbtDopasuj.Name = "bbtDopasuj";
            this.bbtDopasuj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtDopasuj_ItemClick);
            // 
            // bbtFull
            // 
            this.bbtFull.Hint = "Rozmiar 100%";
            this.bbtFull.Id = 5;
            this.bbtFull.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bbtFull.ImageOptions.Image")));
            this.bbtFull.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("bbtFull.ImageOptions.LargeImage")));
            this.bbtFull.Name = "bbtFull";
            this.bbtFull.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtFull_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(496, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 351);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(496, 24);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 351);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(496, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 351);
            // 
            // PodgladJpeg2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.OuterPanel);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PodgladJpeg2";
            this.Size = new System.Drawing.Size(496, 375);
            this.OuterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
