using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MelteVan
{
    #region Drawing
    /// <summary>
    ///  Drawing class for creating images.
    /// </summary>
    public class Drawing : IDisposable
    {
        #region Fields

        /// <summary>
        /// See <see cref="Point"/>
        /// A Drawing instance doesn't have to be explicitly printed.
        /// It can also be part of another drawing.
        /// </summary>
        public Point Point;

        /// <summary>
        /// See <see cref="PartialRendering"/>.
        /// </summary>
        bool partialRendering = false;

        /// <summary>
        /// See <see cref="MirrorVerticalAxis"/>.
        /// </summary>
        bool mirrorVerticalAxis = false;

        /// <summary>
        /// See <see cref="MirrorHorizontalAxis"/>.
        /// </summary>
        bool mirrorHorizontalAxis = false;

        /// <summary>
        /// See <see cref="ExportImageBuffer"/>
        /// </summary>
        bool exportImageBuffer = true;

        /// <summary>
        /// See <see cref="DrawingObjects"/>.
        /// </summary>
        List<Base> drawingObjects = new List<Base>();

        /// <summary>
        /// See <see cref="Width"/>.
        /// </summary>
        int width = 800;

        /// <summary>
        /// See <see cref="Height"/>.
        /// </summary>
        int height = 1200;

        /// <summary>
        /// See <see cref="LeftMargin"/>.
        /// </summary>
        int leftMargin = 24;

        /// <summary>
        /// The image buffer ID identifying an image buffer in the PrintDrawing Library.
        /// </summary>
        int imageBufferId = -1;

        /// <summary>
        /// To check if disposed.
        /// </summary>
        bool disposed = false;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructs an instance of the Drawing class. The print settings are
        /// read from the configuration file.
        /// </summary>
        public Drawing()
        {
            // Retrieve parameters from the Configuration.
            Configuration cnf = new Configuration();
            try
            {
                // The configuration values must be integer strings. int.Parse throws FormatException
                // on anything else and ArgumentNullException on null.
                string tmp = cnf.GetParameter("Printing,Media,Print Area,Media Width");
                width = int.Parse(tmp);
                tmp = cnf.GetParameter("Printing,Media,Print Area,Media Length");
                height = int.Parse(tmp);
                tmp = cnf.GetParameter("Printing,Media,Print Area,Media Margin (X)");
                leftMargin = int.Parse(tmp);
            }
            finally
            {
                cnf.Dispose();
            }
            // CommonInit runs before idlInitDrawing in every constructor. The buffer id used by
            // all later calls comes only from idlInitDrawing.

            // Initialize the DLL.
            NativeMethods.CommonInit();
            // The native buffer is sized once, here, from the values read above. The field
            // defaults (800, 1200, 24) are always overwritten first, so they never reach the
            // native layer.
            imageBufferId = NativeMethods.idlInitDrawing(width, height, leftMargin);
        }

        /// <summary>
        /// Constructs an instance of the Drawing class. The print format settings
        /// are set through the parameters passed in the constructor.
        /// </summary>
        /// <param name="width">The width of the drawing (see <see cref="Width"/>).</param>
        /// <param name="height">The height of the drawing (see <see cref="Height"/>).</param>
        public Drawing(int width, int height)
        {
            // Set parameters.
            this.Width = width;
            // These setters also write Width and Height to the configuration. Building a drawing
            // with an explicit size therefore changes the size that a later parameterless
            // Drawing() reads.
            this.Height = height;
            // The margin is not a parameter of this constructor, so it is taken from the
            // configuration.
            Configuration cnf = new Configuration();
            try
            {
                string tmp = cnf.GetParameter("Printing,Media,Print Area,Media Margin (X)");
                leftMargin = int.Parse(tmp);
            }
            finally
            {
                cnf.Dispose();
            }

            // Initialize the DLL.
            NativeMethods.CommonInit();
            // this.width and this.height equal the parameters here, because the setters above have
            // just stored them.
            imageBufferId = NativeMethods.idlInitDrawing(this.width, this.height, leftMargin);
        }

        /// <summary>
        /// Constructs an instance of the Drawing class. The print format settings
        /// are set through the parameters passed in the constructor.
        /// </summary>
        /// <param name="width">The width of the drawing (see <see cref="Width"/>).</param>
        /// <param name="height">The height of the drawing (see <see cref="Height"/>).</param>
        /// <param name="leftMargin">The left margin of the drawing (see <see cref="LeftMargin"/>).</param>
        public Drawing(int width, int height, int leftMargin)
        {
            // Set parameters.
            this.Width = width;
            this.Height = height;
            // All three values are written to the configuration through the setters before the
            // buffer is created.
            this.LeftMargin = leftMargin;

            // Initialize the DLL.
            NativeMethods.CommonInit();
            // The parameters are used directly. They are the same values the setters stored.
            imageBufferId = NativeMethods.idlInitDrawing(width, height, leftMargin);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to enable partial rendering,
        /// which changes the dimensions of the printed drawing objects to fit
        /// the entire drawing into a memory efficient (smaller) buffer.
        /// Even though the resulting bitmap is smaller, the print output does not
        /// change since subsequent operations will ignore the drawing's location
        /// settings.
        /// Use this feature with care since the final drawing
        /// might be altered.
        /// </summary>
        /// <remarks>
        /// This property is overruled by the property/constructor setting on Drawing level if
        /// set to true.
        /// </remarks>
        public bool PartialRendering
        {
            set { this.partialRendering = value; }
            get { return this.partialRendering; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the rendered drawing should be
        /// mirrored vertically.
        /// </summary>
        public bool MirrorVerticalAxis
        {
            set { this.mirrorVerticalAxis = value; }
            get { return this.mirrorVerticalAxis; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the rendered drawing should be
        /// mirrored horizontally.
        /// </summary>
        public bool MirrorHorizontalAxis
        {
            set { this.mirrorHorizontalAxis = value; }
            get { return this.mirrorHorizontalAxis; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the rendered drawing should be
        /// exported as Image Buffer.
        /// By disabling the ImageBuffer export the Export() method cannot be called
        /// anymore after the Render() method to export the Image Buffer.
        /// Disabling the ImageBuffer export can limit the memory usage slightly.
        /// </summary>
        public bool ExportImageBuffer
        {
            set { this.exportImageBuffer = value; }
            get { return this.exportImageBuffer; }
        }

        /// <summary>
        /// Gets or sets the width (in pixels) of the drawing.
        /// </summary>
        public int Width
        {
            set
            {
                // The native buffer keeps the size it was given at construction. This setter only
                // stores the value and writes it to the configuration under the key the
                // parameterless constructor reads.
                this.width = value;
                Configuration cnf = new Configuration();
                cnf.SetParameter("Printing,Media,Print Area,Media Width", width.ToString());
                cnf.Dispose();
            }
            get { return this.width; }
        }

        /// <summary>
        /// Gets or sets the height (length in pixels) of the drawing.
        /// </summary>
        public int Height
        {
            set
            {
                // Stores the value and writes it to the configuration key the parameterless
                // constructor reads. The native buffer is not resized.
                this.height = value;
                Configuration cnf = new Configuration();
                cnf.SetParameter("Printing,Media,Print Area,Media Length", height.ToString());
                cnf.Dispose();
            }
            get { return this.height; }
        }

        /// <summary>
        /// Gets or sets the left drawing margin (in pixels).
        /// </summary>
        public int LeftMargin
        {
            set
            {
                // Stores the value and writes it to the configuration key every constructor but
                // the three-argument one reads. The native buffer is not touched.
                this.leftMargin = value;
                Configuration cnf = new Configuration();
                cnf.SetParameter("Printing,Media,Print Area,Media Margin (X)", leftMargin.ToString());
                cnf.Dispose();
            }
            get { return this.leftMargin; }
        }

        /// <summary>
        /// Gets or sets the collection of Base derived objects that form the complete drawing.
        /// </summary>
        public List<Base> DrawingObjects
        {
            // The list object is used as given, not copied. Assigning null makes Render and Clear
            // throw NullReferenceException.
            set { this.drawingObjects = value; }
            get { return this.drawingObjects; }
        }

        #endregion Properties

        #region Destructor
        //
        // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
        // for the meaning of dispose.
        //

        /// <summary>
        /// The destructor.
        /// </summary>
        ~Drawing()
        {
            // Reached only when Dispose() was never called. The native buffer is then released on
            // the finalizer thread.
            Dispose(false);
        }

        /// <summary>
        /// Disposes of the instance and the drawing objects contained in the drawing.
        /// </summary>
        public void Dispose()
        {
            // After this call the finalizer is suppressed, so idlCleanupDrawing runs only from
            // here.
            Dispose(true);
            // No need for GC to call the finalizer because
            // we have aleady freed our resource.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes of the instance and optionally the resources of the DLL.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes the native cleanup run at most once, whether Dispose or the
            // finalizer gets here first.
            if (!this.disposed)
            {
                // Objects in DrawingObjects are left to the caller. Nothing in this method
                // disposes them.
                if (disposing)
                {
                    // Dispose of managed resources, i.e.
                    // objects that implement the IDisposable interface.
                }

                // Let PngGen clean up its mess.
                NativeMethods.idlCleanupDrawing(this.imageBufferId);

            }
            // Set on every path, so a second Dispose, or the finalizer after Dispose, does
            // nothing.
            disposed = true;
        }
        #endregion Destructor

        #region Methods

        /// <summary>
        /// Clears the drawing area.
        /// </summary>
        public void Clear()
        {
            // Objects are only taken out of the list, not disposed. The caller still owns them,
            // and they can be added to another drawing.
            while (this.drawingObjects.Count > 0)
            {
                this.drawingObjects.RemoveAt(0);
            }
        }

        /// <summary>
        /// Exports the image buffer created with idlImageBufPngGen()
        /// to a png file.
        /// </summary>
        /// <param name="filename">The path of the file to save the image to.</param>
        public void Export(string filename)
        {
            // Rendering first means the file always reflects the current object list and mirror
            // flags, not an earlier render.
            Render();
            // The native layer receives the file name unchanged. This wrapper makes no check on
            // the path or on its extension.
            int returnValue = NativeMethods.idlExportImageBuffer(this.imageBufferId, filename);
            NativeMethods.HandleError(returnValue);
        }

        /// <summary>
        /// Renders the drawing to the rendering drawing canvas of the WrapperAPI.
        /// </summary>
        public void Render()
        {
            // First the canvas need to be initialized.
            int returnValue = NativeMethods.idlClearDrawing(this.imageBufferId);
            // The buffer is cleared before any object is drawn, so repeated calls to Render never
            // build on the previous image.
            NativeMethods.HandleError(returnValue);

            // For each drawing object call its Render method.
            foreach (Base b in this.drawingObjects)
            {
                // Objects are rendered in list order, one native render call each. An object added
                // twice is rendered twice.
                b.Render(this);
            }

            // Mirroring runs after all objects are drawn and applies to the whole buffer, not to
            // single objects. When both flags are set, the vertical mirror runs before the
            // horizontal one.
            if (this.mirrorVerticalAxis)
            {
                returnValue = NativeMethods.idlMirrorImageBufferVertical(this.imageBufferId);
                NativeMethods.HandleError(returnValue);
            }
            if (this.mirrorHorizontalAxis)
            {
                returnValue = NativeMethods.idlMirrorImageBufferHorizontal(this.imageBufferId);
                NativeMethods.HandleError(returnValue);
            }

            // The PNG image is generated only when export is on. Export() calls Render, so with
            // ExportImageBuffer false no PNG is generated before idlExportImageBuffer runs.
            if (this.exportImageBuffer)
            {
                returnValue = NativeMethods.idlImageBufPngGen();
            }
            // When export is off, returnValue still holds the result of the last mirror or clear
            // call, which was already checked. This call then checks that same value again.
            NativeMethods.HandleError(returnValue);

        }
        /// <summary>
        /// Renders the drawing to the rendering drawing canvas of the WrapperAPI.
        /// </summary>
        /// <overload>Version that allows context configuration.</overload>
        public void Render(bool exportImageBuffer)
        {
            // The flag is stored, not just used for this call. Later calls to Render() and
            // Export() keep it.
            this.ExportImageBuffer = exportImageBuffer;
            this.Render();
        }
        /// <summary>
        /// Adds a drawing object to the drawing.
        /// </summary>
        /// <param name="drawObject">The drawing object.</param>
        public void AddObject(Base drawObject)
        {
            // No check for null or duplicates. A duplicate is rendered once for each time it was
            // added. A null entry makes Render throw.
            this.drawingObjects.Add(drawObject);
        }

        /// <summary>
        /// Removes a drawing object from the drawing.
        /// </summary>
        /// <param name="drawObject">The drawing object.</param>
        public void RemoveObject(Base drawObject)
        {
            // Only the first occurrence is removed. An object that is not in the list is ignored
            // without an error.
            this.drawingObjects.Remove(drawObject);
        }

        /// <summary>
        /// Overloaded addition operator which allows a drawing object
        /// instance to be added to a drawing instance using the '+' operator.
        /// </summary>
        /// <param name="drawing">The drawing.</param>
        /// <param name="drawObject">The drawing object.</param>
        /// <returns>
        /// A drawing instance with the given drawing object added to the object list.
        /// </returns>
        public static Drawing operator +(Drawing drawing, Base drawObject)
        {
            // Both operands are checked here, unlike AddObject, which accepts null.
            if (drawing == null)
            {
                throw new ArgumentNullException("drawing");
            }
            if (drawObject == null)
            {
                throw new ArgumentNullException("drawObject");
            }

            // The drawing is changed in place. "d + obj" adds the object even when the result is
            // not assigned.
            drawing.AddObject(drawObject);

            // The same instance is returned, not a copy, so "d = d + a + b" adds both objects to
            // d.
            return drawing;
        }

        /// <summary>
        /// Overloaded subtraction operator which allows a drawing object
        /// instance to be subtracted from a drawing instance using the '-' operator.
        /// </summary>
        /// <param name="drawing">The drawing.</param>
        /// <param name="drawObject">The instance of the drawing object that needs to
        /// be removed from the object.</param>
        /// <returns>
        /// A drawing instance with the given drawing object removed from the object list.
        /// </returns>
        public static Drawing operator -(Drawing drawing, Base drawObject)
        {
            if (drawing == null)
            {
                throw new ArgumentNullException("drawing");
            }
            if (drawObject == null)
            {
                throw new ArgumentNullException("drawObject");
            }

            // Only the first occurrence is removed. Removing an object that is not in the list
            // changes nothing and does not throw.
            drawing.RemoveObject(drawObject);

            return drawing;
        }
        #endregion Methods

        #region Barcode

        /// <summary>
        /// Draws a barcode. A barcode can be associated with a <see cref="Drawing"/> explicitly
        /// or a drawing can be rendered through the <see cref="Base.Render"/> method.
        /// <para>
        /// <b>Alignment, Direction and Magnification</b>
        /// <para>
        /// A drawing can be aligned around a certain point of the object. By default the alignment
        /// is set to <see cref="Alignment.LeftBottom"/>.</para>
        /// <para>
        /// A drawing can be rotated with <see cref="Base.Direction"/>.
        /// By default the direction is set to zero degrees.
        /// Applicable <see cref="Base.Direction"/>
        /// values are 0,90,180 and 270, other values will round down to 0.
        /// A positive angle will be counterclockwise.</para>
        /// <para>
        /// The drawing can be magnified/stretched vertically and horizontally using the <see cref="Base.WidthMagnification"/>
        /// and <see cref="Base.HeightMagnification"/> properties.
        /// The default value for magnification is 100% or 1.
        /// The width magnification in combination with barcode text collision might give unexpected results.</para>
        /// <para>
        /// Please verify all available types for the printer target type before using:
        /// e.g. Code128(Auto), QR, PDF417 ... </para>
        /// <para>
        /// The character encoding setting for the source string
        /// can be configured to UTF-8 or ASCII7. UTF-8 is used by default.</para>
        /// <para>
        /// <b>Partial Rendering</b></para>
        /// <para>
        /// <see cref="PartialRendering"/> allows the user to limit the with of a drawing
        /// to an area where there are other drawing objects      
        /// rather than to the entire width of the drawing.
        /// Any number that doesn't fall into one of the categories magnification,
        /// orientation and alignment will shift the rendered image accordingly.
        /// </para>
        /// <para>
        /// Please take note that partial rending might affect the direction and alignment of
        /// the object. Multiple scenarios might affect the outcome of an image with partial
        /// rendering enabled.</para>
        /// <para>
        /// <b>Faulty DOT adjust</b>
        /// </para>
        /// <para>
        /// Adjustment value for faulty dots when color advance has occurred.
        /// </para>
        /// </para>
        /// </summary>
        public class Barcode : Base
        {

            #region Fields
            /// <summary>
            /// See <see cref="Type"/>.
            /// </summary>
            string type = string.Empty;



            /// <summary>
            /// See <see cref="Data"/>.
            /// </summary>
            string data = string.Empty;


            /// <summary>
            /// See <see cref="ByteData"/>.
            /// </summary>
            byte[] byteData;

            /// <summary>
            /// See <see cref="Height"/>.
            /// </summary>
            int height = 100;

            /// <summary>
            /// See <see cref="BarWidthNarrow"/>.
            /// </summary>
            int barWidthNarrow = 1;

            /// <summary>
            /// See <see cref="BarWidthWide"/>
            /// </summary>
            int barWidthWide = 3;

            /// <summary>
            /// See <see cref="WidthEnlargement"/>.
            /// </summary>
            int widthEnlargement = 2;

            /// <summary>
            /// See <see cref="Text"/>.
            /// </summary>
            public BarText Text = null;

            /// <summary>
            /// See <see cref="FaultyDotAdjustLeft"/>
            /// </summary>
            int faultyDotAdjustLeft = 0;

            /// <summary>
            /// See <see cref="FaultyDotAdjustRight"/>
            /// </summary>
            int faultyDotAdjustRight = 0;

            /// <summary>
            /// See <see cref="Advanced"/>
            /// </summary>
            public BarAdvanced Advanced = null;

            /// <summary>
            /// To check if disposed.
            /// </summary>
            bool disposed = false;

            #endregion Fields
            #region Constructors

            /// <summary>
            /// Constructs a Barcode instance.
            /// </summary>
            public Barcode()
            {
                // Text and Advanced are created in every constructor because Draw and the Data
                // setter read them without a null check.
                this.Text = new BarText();
                this.Advanced = new BarAdvanced();
            }

            /// <summary>
            /// Constructs a Barcode instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="type">The barcode type (see <see cref="Type"/>.</param>
            public Barcode(int x, int y, string type)
            {
                this.Point.X = x;
                this.Point.Y = y;
                // No data is set here, so byteData stays null until Data or ByteData is assigned.
                this.type = type;
                this.Text = new BarText();
                this.Advanced = new BarAdvanced();
            }

            /// <summary>
            /// Constructs a Barcode instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="type">The barcode type (see <see cref="Type"/>.</param>
            /// <param name="data">The barcode data (see <see cref="Data"/>.</param>
            public Barcode(int x, int y, string type, string data)
            {
                this.Point.X = x;
                this.Point.Y = y;
                this.type = type;
                this.data = data;
                // Encoding.UTF8.GetBytes throws ArgumentNullException if data is null.
                this.byteData = Encoding.UTF8.GetBytes(data);
                this.Text = new BarText();
                this.Advanced = new BarAdvanced();
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets or sets the type of the barcode (<see cref="BarcodeTypeID"/>).
            /// For QR codes set the type to QR, not type QR_xx (xx = Model, e.g. 10, 20,...).
            /// QR model can be set via <see cref="BarAdvanced.BarcodeShape"/>.
            /// <seealso cref="BarcodeType"/>
            /// </summary>
            public string Type
            {
                set { this.type = value; }
                get { return this.type; }
            }

            /// <summary>
            /// Gets or sets the data of the barcode.
            /// </summary>
            /// <remarks>
            /// The setter updates <see cref="ByteData"/>
            /// and sets <see cref="BarText.CharacterEncoding"/> to UTF-8.
            /// Given string is assumed to be UTF-8 decoded.
            /// </remarks>
            public string Data
            {
                set
                {
                    // Data and byteData are kept in step here. Text must not be null, because its
                    // encoding is reset to UTF-8.
                    this.data = value;
                    this.byteData = Encoding.UTF8.GetBytes(data);
                    // This overrides any encoding set on Text before this call. To use another
                    // encoding, set it after Data.
                    this.Text.CharacterEncoding = CharacterEncoding.UTF8;
                }
                get { return this.data; }
            }

            /// <summary>
            /// Gets or sets the byte data of the barcode. Use this method to set
            /// a sequence of bytes as data for the barcode. This is usefull for instance
            /// for ASCII7 encoded barcodes and binary barcodes.
            /// </summary>
            /// <remarks>
            /// The setter empties property <see cref="Data"/>. Make sure not to
            /// modify the resulting binary array after usage.
            /// No encoding is done in this process.
            /// </remarks>
            public byte[] ByteData
            {
                set
                {
                    // The array is stored by reference, so later changes to it show up in the next
                    // render. Data becomes empty, and ToString returns an empty string from then
                    // on.
                    this.byteData = value;
                    this.data = string.Empty;
                }
                get { return this.byteData; }
            }

            /// <summary>
            /// Gets or sets the height of the barcode.
            /// </summary>
            /// <remarks>
            /// Maximum allowable dimensions are printer specific.
            /// </remarks>
            public int Height
            {
                set { this.height = value; }
                get { return this.height; }
            }

            /// <summary>
            /// Gets or sets the width of the narrow bars of the barcode (in pixels).
            /// </summary>
            /// <remarks>
            /// Maximum allowable dimensions are printer specific.
            /// </remarks>
            public int BarWidthNarrow
            {
                set { this.barWidthNarrow = value; }
                get { return this.barWidthNarrow; }
            }

            /// <summary>
            /// Gets or sets the width of the wide bars of the barcode (in pixels).
            /// </summary>
            /// <remarks>
            /// Maximum allowable dimensions are printer specific.
            /// </remarks>
            public int BarWidthWide
            {
                set { this.barWidthWide = value; }
                get { return this.barWidthWide; }
            }

            /// <summary>
            /// Gets or sets the enlargement factor of the barcode in X-direction.
            /// </summary>
            /// <remarks>
            /// Maximum allowable dimensions are printer specific.
            /// </remarks>
            public int WidthEnlargement
            {
                set { this.widthEnlargement = value; }
                get { return this.widthEnlargement; }
            }

            /// <summary>
            /// Gets or sets the amount of pixels the start of drawing barcode is moved to the left
            /// to compensate for color advance faulty dots.
            /// </summary>
            /// <remarks>
            /// Maximum allowable dimensions are printer specific.
            /// </remarks>
            public int FaultyDotAdjustLeft
            {
                set { this.faultyDotAdjustLeft = value; }
                get { return this.faultyDotAdjustLeft; }
            }

            /// <summary>
            /// Gets or sets the amount of pixels the start of drawing barcode is moved to the right
            /// to compensate for color advance faulty dots.
            /// </summary>
            /// <remarks>
            /// Maximum allowable dimensions are printer specific.
            /// </remarks>
            public int FaultyDotAdjustRight
            {
                set { this.faultyDotAdjustRight = value; }
                get { return this.faultyDotAdjustRight; }
            }

            #endregion Properties

            #region Destructor
            //
            // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
            // for the meaning of dispose.
            //

            /// <summary>
            /// Disposes of the instance and optionally the resources of the DLL.
            /// </summary>
            /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
            protected override void Dispose(bool disposing)
            {
                // The base is disposed first. This class keeps its own flag, so Text and Advanced
                // are disposed only once, and only on the disposing path.
                base.Dispose(disposing);
                if (!this.disposed && disposing)
                {
                    if (this.Text != null)
                    {
                        this.Text.Dispose();
                    }
                    if (this.Advanced != null)
                    {
                        this.Advanced.Dispose();
                    }
                }

                // Set even when called from a finalizer, so a later Dispose(true) does not dispose
                // Text or Advanced.
                this.disposed = true;
            }

            #endregion Destructor

            #region BarText

            /// <summary>
            /// BarText.
            /// <example>
            /// <code source="..\Examples\C#\Drawing\Sample.cs" region="Barcode.Text"/>
            /// </example>
            /// <example>
            /// <code source="..\Examples\VB.NET\Drawing\Sample.vb" region="Barcode.Text"/>
            /// </example>
            /// </summary>
            public class BarText : IDisposable
            {
                // Fields

                /// <summary>
                /// See <see cref="Enabled"/>
                /// </summary>
                bool enabled = false;

                /// <summary>
                /// Font name of the human readable printing (font name).
                /// </summary>
                string fontName = string.Empty;

                /// <summary>
                /// Height of the human readable printing (character height).
                /// </summary>
                int height = 12;

                /// <summary>
                /// Slant of the human readable printing. For italic set 10.
                /// </summary>
                int slant = 0;

                /// <summary>
                /// The distance between the bar code and human readable char.
                /// </summary>
                int distance = 6;

                /// <summary>
                /// Width magnification of the human readable printing. (character magnification).
                /// </summary>
                int widthMagnification = 1;

                /// <summary>
                /// Vertical magnification of the human readable printing. (character magnification).
                /// </summary>
                int heightMagnification = 1;

                /// <summary>
                /// Width enlargement of the human readable printing on the X-direction. (character magnification).
                /// </summary>
                int widthEnlargement = 100;

                /// <summary>
                /// Alignment of the human readable print (reference position).
                /// </summary>
                Alignment alignment = Alignment.LeftBottom;

                /// <summary>
                /// XOffset amount of human readable print start position. For the meaning
                /// of the value, see "Human Readable Offset". Not recommended.
                /// Please use <see cref="Point.X"/> instead.
                /// </summary>
                int horizontalOffset = 0;

                /// <summary>
                /// YOffset amount of human readable print start position. For the meaning
                /// of the value, see "Human Readable Offset". Not recommended.
                /// Please use <see cref="Point.Y"/> instead.
                /// </summary>
                int verticalOffset = 0;

                /// <summary>
                /// See <see cref="CharacterEncoding"/>.
                /// </summary>
                CharacterEncoding characterEncoding = CharacterEncoding.UTF8;

                /// <summary>
                /// To check if disposed.
                /// </summary>
                bool disposed = false;

                // Constructor

                /// <summary>
                /// Constructs a BarText instance.
                /// </summary>
                public BarText()
                {
                }

                #region Properties

                /// <summary>
                /// Gets or sets a value indicating whether to print the barcode data in human readable form
                /// underneath the barcode.
                /// </summary>
                /// <value>The default value is false.</value>
                public bool Enabled
                {
                    // When false, Draw disables the human readable line and ignores every other
                    // BarText setting.
                    set { this.enabled = value; }
                    get { return this.enabled; }
                }

                /// <summary>
                /// Gets or sets the font name of the human readable printing (font name).
                /// </summary>
                public string FontName
                {
                    set { this.fontName = value; }
                    get { return this.fontName; }
                }

                /// <summary>
                /// Gets or sets the height of the human readable printing (character height).
                /// </summary>
                public int Height
                {
                    set { this.height = value; }
                    get { return this.height; }
                }

                /// <summary>
                /// Gets or sets the slant of the human readable printing. For italic set 10.
                /// </summary>
                public int Slant
                {
                    set { this.slant = value; }
                    get { return this.slant; }
                }

                /// <summary>
                /// Gets or sets the distance between the barcode and human readable char.
                /// </summary>
                public int Distance
                {
                    set { this.distance = value; }
                    get { return this.distance; }
                }

                /// <summary>
                /// Gets or sets the width magnification of the human readable printing.
                /// (character magnification).
                /// <para>
                /// A magnification of 1% results in a single character width/height 
                /// mapped into a single pixel. Changing the magnification parameters thus
                /// affects the actual sizes of the human readable characters.</para>
                /// </summary>
                public int WidthMagnification
                {
                    set { this.widthMagnification = value; }
                    get { return this.widthMagnification; }
                }

                /// <summary>
                /// Gets or sets the vertical magnification of the human readable printing.
                /// (character magnification).
                /// <para>
                /// A magnification of 1% results in a single character width/height 
                /// mapped into a single pixel. Changing the magnification parameters thus
                /// affects the actual sizes of the human readable characters.</para>
                /// </summary>
                public int HeightMagnification
                {
                    set { this.heightMagnification = value; }
                    get { return this.heightMagnification; }
                }

                /// <summary>
                /// Gets or sets the width enlargement of the human readable printing on the
                /// X-direction. (character magnification).
                /// A magnification of 1% results in a single character width/height 
                /// mapped into a single pixel. Changing the magnification parameters thus
                /// affects the actual sizes of the human readable characters.
                /// While enlargement is applied after magnification, the effect for a 1% magnification
                /// is identical.
                /// </summary>
                public int WidthEnlargement
                {
                    set { this.widthEnlargement = value; }
                    get { return this.widthEnlargement; }
                }

                /// <summary>
                /// Gets or sets the alignment of the human readable print (reference position).
                /// </summary>
                public Alignment Alignment
                {
                    set { this.alignment = value; }
                    get { return this.alignment; }
                }

                /// <summary>
                /// Gets or sets the XOffset amount of human readable print start position. For the meaning
                /// of the value, see "Human Readable Offset". Not recommended.
                /// Please use <see cref="Point.X"/>.
                /// </summary>
                public int HorizontalOffset
                {
                    set { this.horizontalOffset = value; }
                    get { return this.horizontalOffset; }
                }

                /// <summary>
                /// Gets or sets the YOffset amount of human readable print start position. For the meaning
                /// of the value, see "Human Readable Offset". Not recommended.
                /// Please use <see cref="Point.Y"/>.
                /// </summary>
                public int VerticalOffset
                {
                    set { this.verticalOffset = value; }
                    get { return this.verticalOffset; }
                }

                /// <summary>
                /// Gets or sets the character encoding for drawing.
                /// </summary>
                /// <value> The default is UTF-8.</value>
                public CharacterEncoding CharacterEncoding
                {
                    // This is sent only while Enabled is true, and setting Barcode.Data resets it
                    // to UTF-8.
                    set { this.characterEncoding = value; }
                    get { return this.characterEncoding; }
                }
                #endregion Properties

                #region  Destructor
                //
                // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
                // for the meaning of dispose.
                //

                /// <summary>
                /// Calls Dispose to dispose of all resources.
                /// </summary>
                ~BarText()
                {
                    Dispose(false);
                }

                /// <summary>
                /// Called by users, does not need to be overidden.
                /// </summary>
                /// <remarks>
                /// Implements IDisposable interface.
                /// </remarks>
                public void Dispose()
                {
                    Dispose(true);
                    // No need for GC to call the finalizer because
                    // we have aleady freed our resource.
                    GC.SuppressFinalize(this);
                }

                /// <summary>
                /// Disposes of the members.
                /// </summary>
                /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
                protected virtual void Dispose(bool disposing)
                {
                    if (!this.disposed && disposing)
                    {
                    }

                    this.disposed = true;
                }
                #endregion Destructor

            }
            #endregion BarText

            #region BarAdvanced
            /// <summary>
            /// Barcode specific settings. The properties are only relevant for the barcode
            /// type with wich they are linked.  
            /// <example>
            /// <code source="..\Examples\C#\Drawing\Sample.cs" region="Barcode.Advanced"/>
            /// </example>
            /// <example>
            /// <code source="..\Examples\VB.NET\Drawing\Sample.vb" region="Barcode.Advanced"/>
            /// </example>
            /// </summary>
            public class BarAdvanced : IDisposable
            {
                #region Private Fields
                /// <summary>
                /// To check if disposed.
                /// </summary>
                bool disposed = false;
                #endregion
                #region Internal Properties

                /// <summary>
                /// Slot 1 of seven native barcode option slots. Several public properties write to
                /// it: BarcodeShape, ColumnsPerRow, DataStructureFormat, FlagCharacter,
                /// SecurityLevel, SegmentsPerRow and SelectableECI. Whichever of them was set last
                /// decides the value sent as option 1.
                /// </summary>
                internal Nullable<int> parameter1 = null;
                /// <summary>
                /// Slot 2 is shared by AspectHeightRatio, BarcodeSize, CharacterExclusion and
                /// StartStopCharacters. The last one set wins.
                /// </summary>
                internal Nullable<int> parameter2 = null;
                /// <summary>
                /// Slot 3 is shared by AspectWidthRatio, BarTextScaling and SeparatorRowHeight. The
                /// last one set wins.
                /// </summary>
                internal Nullable<int> parameter3 = null;
                /// <summary>
                /// Slot 4 is shared by ErrorCorrection, Height2D, KeyboardEntryCheck and Rows. The
                /// last one set wins.
                /// </summary>
                internal Nullable<int> parameter4 = null;
                /// <summary>
                /// Slot 5 is shared by Columns, MenuSymbol, ReflectanceReversal and
                /// SeparatorCharacter. The last one set wins.
                /// </summary>
                internal Nullable<int> parameter5 = null;
                /// <summary>
                /// Slot 6 is shared by BarText2DEnable, SymbolAppend and Truncate. The last one set
                /// wins.
                /// </summary>
                internal Nullable<int> parameter6 = null;
                /// <summary>
                /// Slot 7 is written only by ECISupport. A null slot means option 7 is not sent at
                /// all.
                /// </summary>
                internal Nullable<int> parameter7 = null;
                #endregion
                #region Public Properties

                /// <summary>
                /// Gets or sets the the height-percentage (scaling) of 2D Barcodes.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 90.
                /// </summary>
                public Nullable<int> AspectHeightRatio
                {
                    set
                    {
                        aspectHeightRatio = value;
                        // Assigning null here clears slot 2, even if BarcodeSize,
                        // CharacterExclusion or StartStopCharacters filled it last. The same holds
                        // for every int? property and its slot.
                        parameter2 = value;
                    }
                    get { return aspectHeightRatio; }
                }
                private Nullable<int> aspectHeightRatio = null;

                /// <summary>
                /// Gets or sets the the width-percentage (scaling) of 2D Barcodes.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 90.
                /// </summary>
                public Nullable<int> AspectWidthRatio
                {
                    set
                    {
                        aspectWidthRatio = value;
                        parameter3 = value;
                    }
                    get { return aspectWidthRatio; }
                }
                private Nullable<int> aspectWidthRatio = null;

                /// <summary>
                /// Gets or sets the shape to draw the 2D barcodes.
                /// The value must be 
                /// Square and 0 (zero) 
                /// or
                /// Rectangle 1 (one)
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 90.
                /// </summary>
                public Nullable<int> BarcodeShape
                {
                    set
                    {
                        barcodeShape = value;
                        parameter1 = value;
                    }
                    get { return barcodeShape; }
                }
                private Nullable<int> barcodeShape = null;

                /// <summary>
                /// Gets or sets the model of the QR (QR MODEL 1 and QR MODEL 2).
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 91.
                /// </summary>
                public Nullable<int> BarcodeSize
                {
                    set
                    {
                        barcodeSize = value;
                        parameter2 = value;
                    }
                    get { return barcodeSize; }
                }
                private Nullable<int> barcodeSize = null;

                /// <summary>
                /// Gets or sets 2D barcode text display setting, enable (true) or disable (false) this setting.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 91.
                /// </summary>
                public Nullable<bool> BarText2DEnable
                {
                    set
                    {
                        barText2DEnable = value;
                        // Convert.ToInt32 on a boxed bool? gives 1 for true and 0 for false or
                        // null. So assigning null still leaves slot 6 holding 0, and option 6 is
                        // sent.
                        parameter6 = Convert.ToInt32(value);
                    }
                    get { return barText2DEnable; }
                }
                private Nullable<bool> barText2DEnable = null;

                /// <summary>
                /// Gets or sets the scaling of 2D barcode text. Is the percentage of the size of the 2D barcode.
                /// Example values:
                /// 25% (one fourth of the size of the barcode) or 
                /// 10% (or one tenth of the size of the barcode).
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 92.
                /// </summary>
                public Nullable<int> BarTextScaling
                {
                    set
                    {
                        barTextScaling = value;
                        parameter3 = value;
                    }
                    get { return barTextScaling; }
                }
                private Nullable<int> barTextScaling = null;

                /// <summary>
                /// Gets or sets the character exclusion (false) or string exclusion (true) for the RSS expanded stacked barcode.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 92.
                /// </summary>
                public Nullable<bool> CharacterExclusion
                {
                    set
                    {
                        characterExclusion = value;
                        // The value is inverted on the way into the slot. true becomes 0 and false
                        // becomes 1. null compares unequal to false, so it becomes 0, which is the
                        // same value as true.
                        parameter2 = Convert.ToInt32(value == false);
                    }
                    get { return characterExclusion; }
                }
                private Nullable<bool> characterExclusion = null;

                /// <summary>
                /// Gets or sets the number (from 1 to 30) of data columns.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 92.
                /// </summary>
                public Nullable<int> Columns
                {
                    set
                    {
                        columns = value;
                        parameter5 = value;
                    }
                    get { return columns; }
                }
                private Nullable<int> columns = null;

                /// <summary>
                /// Gets or sets the number of columns per row for the RSS expanded stacked barcode.
                /// The value must be between 2 and 10.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 93.
                /// </summary>
                public Nullable<int> ColumnsPerRow
                {
                    set
                    {
                        columnsPerRow = value;
                        parameter1 = value;
                    }
                    get { return columnsPerRow; }
                }
                private Nullable<int> columnsPerRow = null;

                /// <summary>
                /// Gets or sets the format (from 0 to 6) of the GS1 DataBar expanded.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 93.
                /// </summary>
                public Nullable<int> DataStructureFormat
                {
                    set
                    {
                        dataStructureFormat = value;
                        parameter1 = value;
                    }
                    get { return dataStructureFormat; }
                }
                private Nullable<int> dataStructureFormat = null;

                /// <summary>
                /// Gets or sets the ECI support for the PDF-417 barcode.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 94.
                /// </summary>
                public Nullable<bool> ECISupport
                {
                    set
                    {
                        eCISupport = value;
                        parameter7 = Convert.ToInt32(value);
                    }
                    get { return eCISupport; }
                }
                private Nullable<bool> eCISupport = null;

                /// <summary>
                /// Gets or sets PDF-417 Error Correction Rate 0 (zero) to 8 (eight).
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 94.
                /// </summary>
                public Nullable<int> ErrorCorrection
                {
                    set
                    {
                        errorCorrection = value;
                        parameter4 = value;
                    }
                    get { return errorCorrection; }
                }
                private Nullable<int> errorCorrection = null;

                /// <summary>
                /// Gets or sets the flag character setting.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 94.
                /// </summary>
                public Nullable<bool> FlagCharacter
                {
                    set
                    {
                        flagCharacter = value;
                        parameter1 = Convert.ToInt32(value);
                    }
                    get { return flagCharacter; }
                }
                private Nullable<bool> flagCharacter = null;

                /// <summary>
                /// Gets or sets the height (in X-direction) of the barcode. The parameter is the
                /// vertical height: i.e., 15 columns x 179 rows or 13 columns x 179 rows.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 94.
                /// </summary>
                public Nullable<int> Height2D
                {
                    set
                    {
                        height2D = value;
                        parameter4 = value;
                    }
                    get { return height2D; }
                }
                private Nullable<int> height2D = null;

                /// <summary>
                /// Gets or sets if the the keyboard entry is enabled (true) or disabled (false).
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 94.
                /// </summary>
                public Nullable<bool> KeyboardEntryCheck
                {
                    set
                    {
                        keyboardEntryCheck = value;
                        parameter4 = Convert.ToInt32(value);
                    }
                    get { return keyboardEntryCheck; }
                }
                private Nullable<bool> keyboardEntryCheck = null;

                /// <summary>
                /// Gets or sets the Set/Cancel the Menu Symbol setting.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 95.
                /// </summary>
                public Nullable<bool> MenuSymbol
                {
                    set
                    {
                        menuSymbol = value;
                        parameter5 = Convert.ToInt32(value);
                    }
                    get { return menuSymbol; }
                }
                private Nullable<bool> menuSymbol = null;

                /// <summary>
                /// Gets or sets the ReflectanceReversal setting.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 95.
                /// </summary>
                public Nullable<bool> ReflectanceReversal
                {
                    set
                    {
                        reflectanceReversal = value;
                        parameter5 = Convert.ToInt32(value);
                    }
                    get { return reflectanceReversal; }
                }
                private Nullable<bool> reflectanceReversal = null;

                /// <summary>
                /// Gets or sets the number of data rows (must be value between 3 and 90) of the PDF-417 barcode.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 96.
                /// </summary>
                public Nullable<int> Rows
                {
                    set
                    {
                        rows = value;
                        parameter4 = value;
                    }
                    get { return rows; }
                }
                private Nullable<int> rows = null;

                /// <summary>
                /// Gets or sets the security level of the MaxiCode barcode symbol.
                /// The value can be Standard Secure (NormalSecure, 0), 
                /// Mode4 Secure (Secure4, 1) or 
                /// Mode5 Secure (Secure5, 2).
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 96.
                /// </summary>
                public Nullable<int> SecurityLevel
                {
                    set
                    {
                        securityLevel = value;
                        parameter1 = value;
                    }
                    get { return securityLevel; }
                }
                private Nullable<int> securityLevel = null;

                /// <summary>
                /// Gets or sets the number of segments per row for the RSS expanded stacked barcode.
                /// The value must be between 2 and 10.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 97.
                /// </summary>
                public Nullable<int> SegmentsPerRow
                {
                    set
                    {
                        segmentsPerRow = value;
                        parameter1 = value;
                    }
                    get { return segmentsPerRow; }
                }
                private Nullable<int> segmentsPerRow = null;

                /// <summary>
                /// Gets or sets the separator characters of the 2D barcode (only used for MAXICODE).
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 97.
                /// </summary>
                public Nullable<int> SeparatorCharacter
                {
                    set
                    {
                        separatorCharacter = value;
                        parameter5 = value;
                    }
                    get { return separatorCharacter; }
                }
                private Nullable<int> separatorCharacter = null;

                /// <summary>
                /// Gets or sets the height of the separator row of the RSS expanded stacked barcode, in pixels.
                /// Is value between 1 and 10.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 97.
                /// </summary>
                public Nullable<int> SeparatorRowHeight
                {
                    set
                    {
                        separatorRowHeight = value;
                        parameter3 = value;
                    }
                    get { return separatorRowHeight; }
                }
                private Nullable<int> separatorRowHeight = null;

                /// <summary>
                /// Gets or sets the start stop characters (enable StsrtSopp - true), off is 0.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 97.
                /// </summary>
                public Nullable<bool> StartStopCharacters
                {
                    set
                    {
                        startStopCharacters = value;
                        parameter2 = Convert.ToInt32(value);
                    }
                    get { return startStopCharacters; }
                }
                private Nullable<bool> startStopCharacters = null;

                /// <summary>
                /// Gets or sets the Symbol Append setting of the 2D barcode.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 98. For QR see user guide 11.2
                /// </summary>
                public Nullable<int> SymbolAppend
                {
                    set
                    {
                        symbolAppend = value;
                        parameter6 = value;
                    }
                    get { return symbolAppend; }
                }
                private Nullable<int> symbolAppend = null;

                /// <summary>
                /// Gets or sets the seletable ECI
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 98.
                /// </summary>
                public Nullable<int> SelectableECI
                {
                    set
                    {
                        selectableECI = value;
                        parameter1 = value;
                    }
                    get { return selectableECI; }
                }
                private Nullable<int> selectableECI = null;

                /// <summary>
                /// Gets or sets the truncate setting.
                /// 10.1 Honeywell Print SDK for C-Sharp API User Guide - page 98.
                /// </summary>
                public Nullable<bool> Truncate
                {
                    set
                    {
                        truncate = value;
                        parameter6 = Convert.ToInt32(value);
                    }
                    get { return truncate; }
                }
                private Nullable<bool> truncate = null;

                #endregion Public Properties
                //
                // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
                // for the meaning of dispose.
                //

                /// <summary>
                /// Calls Dispose to dispose of all resources.
                /// </summary>
                ~BarAdvanced()
                {
                    Dispose(false);
                }

                /// <summary>
                /// Called by users, does not need to be overidden.
                /// </summary>
                /// <remarks>
                /// Implements IDisposable interface.
                /// </remarks>
                public void Dispose()
                {
                    Dispose(true);
                    // No need for GC to call the finalizer because
                    // we have aleady freed our resource.
                    GC.SuppressFinalize(this);
                }

                /// <summary>
                /// Disposes of the members.
                /// </summary>
                /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
                protected virtual void Dispose(bool disposing)
                {
                    // The internal slots are not public, so XmlSerializer does not store them.
                    // When reading, it calls the public setters, which refill the slots. Where two
                    // stored properties share a slot, the one read last wins.
                    if (!this.disposed && disposing)
                    {
                    }

                    this.disposed = true;
                }
                /// <summary>
                /// Gets a value to determine if the AspectHeightRatio property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="AspectHeightRatio"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool AspectHeightRatioSpecified
                {
                    get
                    {
                        // XmlSerializer looks for a public bool named after a member plus
                        // "Specified" and writes the member only when it returns true. XmlIgnore
                        // keeps this flag out of the XML itself. The flag reads the public
                        // property, not the shared slot. It stays true even after another property
                        // has overwritten that slot.
                        return AspectHeightRatio.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the AspectWidthRatio property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="AspectWidthRatio"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool AspectWidthRatioSpecified
                {
                    get
                    {
                        return AspectWidthRatio.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the BarcodeShape property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="BarcodeShape"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool BarcodeShapeSpecified
                {
                    get
                    {
                        return BarcodeShape.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the BarcodeSize property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="BarcodeSize"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool BarcodeSizeSpecified
                {
                    get
                    {
                        return BarcodeSize.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the BarText2DEnable property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="BarText2DEnable"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool BarText2DEnableSpecified
                {
                    get
                    {
                        return BarText2DEnable.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the BarTextScaling property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="BarTextScaling"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool BarTextScalingSpecified
                {
                    get
                    {
                        return BarTextScaling.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the CharacterExclusion property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="CharacterExclusion"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool CharacterExclusionSpecified
                {
                    get
                    {
                        return CharacterExclusion.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the Columns property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="Columns"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool ColumnsSpecified
                {
                    get
                    {
                        return Columns.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the ColumnsPerRow property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="ColumnsPerRow"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool ColumnsPerRowSpecified
                {
                    get
                    {
                        return ColumnsPerRow.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the DataStructureFormat property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="DataStructureFormat"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool DataStructureFormatSpecified
                {
                    get
                    {
                        return DataStructureFormat.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the ECISupport property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="ECISupport"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool ECISupportSpecified
                {
                    get
                    {
                        return ECISupport.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the ErrorCorrection property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="ErrorCorrection"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool ErrorCorrectionSpecified
                {
                    get
                    {
                        return ErrorCorrection.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the FlagCharacter property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="FlagCharacter"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool FlagCharacterSpecified
                {
                    get
                    {
                        return FlagCharacter.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the Height2D property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="Height2D"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool Height2DSpecified
                {
                    get
                    {
                        return Height2D.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the KeyboardEntryCheck property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="KeyboardEntryCheck"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool KeyboardEntryCheckSpecified
                {
                    get
                    {
                        return KeyboardEntryCheck.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the MenuSymbol property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="MenuSymbol"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool MenuSymbolSpecified
                {
                    get
                    {
                        return MenuSymbol.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the ReflectanceReversal property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="ReflectanceReversal"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool ReflectanceReversalSpecified
                {
                    get
                    {
                        return ReflectanceReversal.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the Rows property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="Rows"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool RowsSpecified
                {
                    get
                    {
                        return Rows.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the securityLevel property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="SecurityLevel"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool SecurityLevelSpecified
                {
                    get
                    {
                        return SecurityLevel.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the SegmentsPerRow property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="SegmentsPerRow"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool SegmentsPerRowSpecified
                {
                    get
                    {
                        return SegmentsPerRow.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the SeparatorCharacter property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="SeparatorCharacter"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool SeparatorCharacterSpecified
                {
                    get
                    {
                        return SeparatorCharacter.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the SeparatorRowHeight property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="SeparatorRowHeight"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool SeparatorRowHeightSpecified
                {
                    get
                    {
                        return SeparatorRowHeight.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the StartStopCharacters property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="StartStopCharacters"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool StartStopCharactersSpecified
                {
                    get
                    {
                        return StartStopCharacters.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the SymbolAppend property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="SymbolAppend"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool SymbolAppendSpecified
                {
                    get
                    {
                        return SymbolAppend.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the SelectableECI property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="SelectableECI"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool SelectableECISpecified
                {
                    get
                    {
                        return SelectableECI.HasValue;
                    }
                }
                /// <summary>
                /// Gets a value to determine if the Truncate property has been set.
                /// </summary>
                /// <remarks>
                /// The value is checked and if <see cref="Truncate"/> has a value,
                /// the returned value is True otherwise false.
                /// </remarks>
                [XmlIgnoreAttribute()]
                public bool TruncateSpecified
                {
                    get
                    {
                        return Truncate.HasValue;
                    }
                }
            }
            #endregion BarAdvanced
            #region Methods

            /// <summary>
            /// Returns the data of the barcode.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // After ByteData is set, this returns the empty string, not the bytes.
                return data;
            }

            /// <summary>
            /// Called from Base.Render after the buffer, position, alignment, direction,
            /// magnification and clipping are set. Only barcode settings are made here, and the
            /// barcode is rendered last.
            /// </summary>
            internal override void Draw()
            {

                // Create bar code.
                int returnValue = NativeMethods.idlSetBarcodeDefault();
                // The barcode defaults are restored before every other barcode setting. Each
                // setting below is therefore applied on top of defaults, not on top of what the
                // previous barcode left behind.
                NativeMethods.HandleError(returnValue);

                // The type string goes to the native layer unchanged. Barcode() leaves it as the
                // empty string.
                returnValue = NativeMethods.idlSelectBarcode(this.type);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetBarcodeHeight(height);
                NativeMethods.HandleError(returnValue);

                // The native call takes the wide bar width first and the narrow one second. With
                // the defaults that is (3, 1).
                returnValue = NativeMethods.idlSetBarcodeRatio(barWidthWide, barWidthNarrow);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetBarcodeWidthMag(widthEnlargement);
                NativeMethods.HandleError(returnValue);

                // The left adjustment comes first and the right one second. Both default to 0.
                returnValue = NativeMethods.idlSetBarcodeFaultyDotAdj(faultyDotAdjustLeft, faultyDotAdjustRight);
                NativeMethods.HandleError(returnValue);


                // The font and encoding of the human readable line are sent only when it is
                // enabled. Otherwise the text is switched off, and the encoding set on BarText has
                // no effect for this barcode.
                if (this.Text.Enabled)
                {
                    returnValue = NativeMethods.idlSetBarcodeFont(Text.FontName,
                        Text.Height,
                        Text.Slant,
                        Text.Distance,
                        Text.WidthMagnification,
                        Text.HeightMagnification,
                        Text.WidthEnlargement,
                        (int)Text.Alignment,
                        Text.HorizontalOffset,
                        Text.VerticalOffset);
                    NativeMethods.HandleError(returnValue);

                    // The enum value is passed as its integer. Data and the constructors that take
                    // data reset this to UTF-8, so an ASCII7 encoding must be set after the data.
                    returnValue = NativeMethods.idlSetBarcodeEnc((int)this.Text.CharacterEncoding);
                    NativeMethods.HandleError(returnValue);

                }
                else
                {
                    // The text is disabled explicitly on every draw, so one barcode's text
                    // settings never apply to the next one.
                    returnValue = NativeMethods.idlSetBarcodeDisableText();
                    NativeMethods.HandleError(returnValue);
                }



                // Each option is sent only if its slot holds a value, and always in slot order 1
                // to 7. The option number passed is the slot number, not the property that filled
                // it. For example, setting Rows = 10 and then ErrorCorrection = 3 sends only
                // option 4 with value 3.
                if (this.Advanced.parameter1.HasValue)
                {
                    returnValue = NativeMethods.idlSetBarcodeOption(1, this.Advanced.parameter1.Value);
                    NativeMethods.HandleError(returnValue);
                }

                if (this.Advanced.parameter2.HasValue)
                {
                    returnValue = NativeMethods.idlSetBarcodeOption(2, this.Advanced.parameter2.Value);
                    NativeMethods.HandleError(returnValue);
                }

                if (this.Advanced.parameter3.HasValue)
                {
                    returnValue = NativeMethods.idlSetBarcodeOption(3, this.Advanced.parameter3.Value);
                    NativeMethods.HandleError(returnValue);
                }

                if (this.Advanced.parameter4.HasValue)
                {
                    returnValue = NativeMethods.idlSetBarcodeOption(4, this.Advanced.parameter4.Value);
                    NativeMethods.HandleError(returnValue);
                }

                if (this.Advanced.parameter5.HasValue)
                {
                    returnValue = NativeMethods.idlSetBarcodeOption(5, this.Advanced.parameter5.Value);
                    NativeMethods.HandleError(returnValue);
                }

                if (this.Advanced.parameter6.HasValue)
                {
                    returnValue = NativeMethods.idlSetBarcodeOption(6, this.Advanced.parameter6.Value);
                    NativeMethods.HandleError(returnValue);
                }

                if (this.Advanced.parameter7.HasValue)
                {
                    returnValue = NativeMethods.idlSetBarcodeOption(7, this.Advanced.parameter7.Value);
                    NativeMethods.HandleError(returnValue);
                }

                // byteData must hold something by now. Barcode() and Barcode(x, y, type) leave it
                // null until Data or ByteData is set, and then reading Length throws
                // NullReferenceException. An empty array is passed with length 0.
                returnValue = NativeMethods.idlRenderBarcode(this.byteData, this.byteData.Length);
                NativeMethods.HandleError(returnValue);
            }
            #endregion Methods
        }

        #endregion Barcode
        #region Base

        /// <summary>
        /// Represents the base of all drawing objects.
        /// </summary>
        [Serializable]
        [XmlInclude(typeof(Barcode))]
        [XmlInclude(typeof(Ellipse))]
        [XmlInclude(typeof(Image))]
        [XmlInclude(typeof(Line))]
        [XmlInclude(typeof(Rectangle))]
        [XmlInclude(typeof(Text))]
        [XmlInclude(typeof(TextBox))]
        public abstract class Base : IDisposable
        {
            #region Fields

            /// <summary>
            /// The drawing position of the object.
            /// </summary>
            public Point Point;

            /// <summary>
            /// See <see cref="Alignment"/>
            /// </summary>
            Alignment alignment = Alignment.LeftBottom;

            /// <summary>
            /// See <see cref="Direction"/>.
            /// </summary>
            int direction = 0;

            /// <summary>
            /// See <see cref="PartialRendering"/>.
            /// </summary>
            bool partialRendering = false;

            /// <summary>
            /// <see cref="WidthMagnification"/>
            /// </summary>
            int widthMagnification = 1;

            /// <summary>
            /// <see cref="HeightMagnification"/>
            /// </summary>
            int heightMagnification = 1;

            /// <summary>
            /// <see cref="Name"/>
            /// </summary>
            string name = string.Empty;

            /// <summary>
            /// The width of the drawn object representation in the image bufffer.
            /// </summary>
            int renderedWidth = 0;

            /// <summary>
            /// The height of the drawn object representation in the image buffer.
            /// </summary>
            int renderedHeight = 0;

            /// <summary>
            /// Denotes if instance is disposed of.
            /// </summary>
            bool basedisposed = false;

            #endregion Fields
            #region Constructors

            /// <summary>
            /// Constructs an instance of the <see cref="Base"/> class.
            /// </summary>
            protected Base()
            {
            }
            #endregion Constructors

            #region Properties

            /// <summary>
            /// <para>
            /// Gets or sets the alignment of the object being drawn.</para>
            /// <para>
            /// A drawing can be aligned around a certain point of the object. By default the alignment
            /// is set to <see cref="Drawing.Alignment.LeftBottom"/>.</para>
            /// </summary>
            public Alignment Alignment
            {
                set { this.alignment = value; }
                get { return this.alignment; }
            }

            /// <summary>
            /// <para>
            /// Gets or sets the direction (orientation) of the object being drawn.
            /// Defaults to North Aligned.
            /// </para>
            /// <para>
            /// The direction can be rotated. By default the direction is set to zero degrees.
            /// Applicable values for the property and parameter are 0,90,180 and 270,
            /// other values will round down to 0. The +,- sign determines in which direction
            /// the orientation will rotate (clockwise and counterclockwise).</para>
            /// <para>
            /// For rendered objects only the values 0,90,180 and 270 are valid. For barcodes
            /// some other angles can be used. If invalid direction values are used in rendering,
            /// these values are rounded down.
            /// </para>
            /// </summary>
            public int Direction
            {
                set { this.direction = value; }
                get { return this.direction; }
            }

            /// <summary>
            /// Gets or sets a value indicating whether to enable partial rendering,
            /// which changes the dimensions of the printed drawing object to fit
            /// it into a memory efficient (smaller) buffer. The entire drawing
            /// is checked for a partial render option. If the partial render option is set
            /// and there are no other drawing objects in the way, the full width will be rendered instead.
            /// </summary>
            /// <remarks>
            /// <b>Partial Rending</b>
            /// <para><see cref="PartialRendering"/> allows the user to limit the with of a drawing
            /// to an area where there are other drawing objects and
            /// not rely on left margin for positioning of the drawing
            /// or areas adjacent to it.</para>
            /// <para>Partial rendering changes the width of the printed drawing object(s)
            /// to fit the entire drawing into a memory efficient (smaller) buffer.
            /// Use this feature with care since the final drawing might get clipped.
            /// </para>
            /// <para>
            /// This is different from the left margin as other drawing areas may be affected.
            /// Any number that doesn't fall into one of the categories magnification,
            /// orientation and alignment will shift the rendered image accordingly.
            /// </para>
            /// <para>
            /// Please take note that partial rending might affect the direction and alignment of
            /// the object. Multiple scenarios might affect the outcome of an image with partial
            /// rendering enabled.</para>
            /// </remarks>
            public bool PartialRendering
            {
                set { this.partialRendering = value; }
                get { return this.partialRendering; }
            }

            /// <summary>
            /// Gets or sets the magnification factor in X-direction.
            /// </summary>
            /// <remarks>
            /// <para>
            /// The default value for magnification is 100% or 1.
            /// </para>
            /// <para>
            /// Font magnification. Character size is physically
            /// broken up into 49152 dots when 100% magnification.
            /// A magnification of 1% results, in a single character width/height 
            /// mapped into a single pixel. Changing the magnification parameters thus
            /// affects the actual sizes of the human readable characters.
            /// </para>
            /// </remarks>
            public int WidthMagnification
            {
                set { this.widthMagnification = value; }
                get { return this.widthMagnification; }
            }

            /// <summary>
            /// Gets or sets the magnification factor in Y-direction.
            /// </summary>
            /// <remarks>
            /// <para>
            /// The default value for magnification is 100% or 1.
            /// </para>
            /// <para>
            /// Font magnification. Character size is physically
            /// broken up into 49152 dots when 100% magnification.
            /// A magnification of 1% results, in a single character width/height 
            /// mapped into a single pixel. Changing the magnification parameters thus
            /// affects the actual sizes of the human readable characters.
            /// </para>
            /// </remarks>
            public int HeightMagnification
            {
                set { this.heightMagnification = value; }
                get { return this.heightMagnification; }
            }

            /// <summary>
            /// Gets or sets the name of the drawing object. Use this field if you
            /// need an indentifier for the drawing object that is independent of
            /// its type (ie. font name).
            /// </summary>
            public string Name
            {
                set { this.name = value; }
                get { return this.name; }
            }
            #endregion Properties

            #region  Destructor
            //
            // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
            // for the meaning of dispose.
            //

            /// <summary>
            /// Calls Dispose to dispose of all resources.
            /// </summary>
            ~Base()
            {
                Dispose(false);
            }

            /// <summary>
            /// Called by users, does not need to be overidden.
            /// </summary>
            /// <remarks>
            /// Implements IDisposable interface.
            /// </remarks>
            public void Dispose()
            {
                Dispose(true);
                // No need for GC to call the finalizer because
                // we have aleady freed our resource.
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Disposes of the members.
            /// </summary>
            /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
            protected virtual void Dispose(bool disposing)
            {
                // Only the flag is changed here. Subclasses keep their own disposed flags and call
                // this first.
                if (!this.basedisposed && disposing)
                {
                }

                this.basedisposed = true;
            }
            #endregion Destructor
            #region Methods

            /// <summary>
            /// Renders the drawing object.
            /// </summary>
            /// <param name="drawing">The drawing instance where the object needs to be added to.</param>
            public void Render(Drawing drawing)
            {
                // The drawing only supplies the target buffer and its PartialRendering flag. An
                // object can be rendered into any drawing, whether or not it is in that drawing's
                // DrawingObjects.
                if (drawing == null)
                {
                    throw new ArgumentNullException("drawing");
                }

                // Select current Drawing instance.
                int returnValue = NativeMethods.idlSelectDrawing(drawing.imageBufferId);
                // The drawing's buffer is selected first so that every setting and render call
                // below goes to that buffer. This matters when more than one Drawing exists,
                // because each one has its own imageBufferId.
                NativeMethods.HandleError(returnValue);

                // Position, alignment, direction and magnification are sent for every object. No
                // value can carry over from the object drawn before it.
                returnValue = NativeMethods.idlSetPrintPosition(this.Point.X, this.Point.Y);
                NativeMethods.HandleError(returnValue);

                // The enum's integer value, 1 to 9, is what the native layer receives.
                returnValue = NativeMethods.idlSetAlignment((int)this.alignment);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetDirection(this.direction);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetMagnification(
                    this.widthMagnification,
                    this.heightMagnification);
                NativeMethods.HandleError(returnValue);

                // Clipping is on if either this object or the drawing asks for partial rendering.
                // The drawing-level true cannot be switched off per object. It sends 1 for on and
                // 0 for off.
                returnValue = NativeMethods.idlSetClipping(Convert.ToInt32(this.partialRendering || drawing.PartialRendering));
                NativeMethods.HandleError(returnValue);


                // The subclass sets its own options and renders here. The rendered size is read
                // only after this call, so it belongs to this object's render.
                Draw();

                // Now that we're drawn, get the rendered width.
                renderedWidth = NativeMethods.idlGetRenderedWidth();
                // These values are kept until the next Render of this object, and each render
                // replaces them.
                renderedHeight = NativeMethods.idlGetRenderedHeight();
            }

            /// <summary>
            /// Gets the rendered width of the image after the <see cref="Base.Render"/>
            /// method has specifically been called for this object.
            /// </summary>
            /// <returns>
            /// The rendered width in pixels of the drawing object and 0 if the print
            /// method has not been called prior to the call.</returns>
            public int GetRenderedWidth()
            {
                // Stays 0 until Render has run for this object at least once.
                return renderedWidth;
            }

            /// <summary>
            /// Gets the rendered height of the image after the <see cref="Base.Render"/>
            /// method has specifically been called for this object.
            /// </summary>
            /// <returns>
            /// The rendered height in pixels of the drawing object and 0 if the print
            /// method has not been called prior to the call.
            /// </returns>
            public int GetRenderedHeight()
            {
                return renderedHeight;
            }
            /// <summary>
            /// Draws the drawing object, but doesn't not add it to the image or
            /// object buffer.
            /// </summary>
            internal virtual void Draw()
            {
            }
            #endregion Methods
        }
        #endregion Base

        #region Alignment
        /// <summary>
        /// The reference point around which a drawing object is aligned.
        /// </summary>
        public enum Alignment
        {
            /// <summary>
            /// The values run row by row from bottom to top, three per row. Column is (value - 1) %
            /// 3 and row is (value - 1) / 3. For example, CenterMiddle = 5 gives column 1 and row
            /// 1. The integers are passed to the native layer as they stand.
            /// </summary>
            LeftBottom = 1,
            CenterBottom = 2,
            RightBottom = 3,
            LeftMiddle = 4,
            CenterMiddle = 5,
            RightMiddle = 6,
            LeftTop = 7,
            CenterTop = 8,
            RightTop = 9,
        }
        #endregion Alignment

        #region Ellipse

        /// <summary>
        /// Draws a ellipse. A object can be associated with a <see cref="Drawing"/> explicitly
        /// or a object can be rendered through the <see cref="Base.Render"/> method.
        /// <para>
        /// The <see cref="Alignment"/> of a drawing will affect the reference point
        /// of the drawing. By default the alignment is set to <see cref="Alignment.LeftBottom"/>,
        /// in which case the drawing will be rendered relative to the current print
        /// position. This, however, can be changed by using other alignment settings.</para>
        /// <para>
        /// <b>Alignment, Direction and Magnification</b>
        /// <para>
        /// A drawing should be aligned around a certain point in the object. By default the alignment
        /// is set to <see cref="Alignment.LeftBottom"/>.</para>
        /// <para></para>
        /// <para>
        /// A drawing can be rotated with <see cref="Base.Direction"/>.
        /// By default the direction is set to zero degrees.
        /// Applicable <see cref="Base.Direction"/>
        /// values are 0,90,180 and 270, other values will round down to 0.
        /// A positive angle will be counterclockwise.</para>
        /// <para>
        /// The drawing can be magnified/stretched vertically and horizontally using the <see cref="Base.WidthMagnification"/>
        /// and <see cref="Base.HeightMagnification"/> properties.
        /// The default value for magnification is 100% or 1.</para>
        /// <para>
        /// <b>Partial Rendering</b></para>
        /// <para>
        /// <see cref="PartialRendering"/> allows the user to limit the with of a drawing
        /// to an area where there are other drawing objects      
        /// rather than to the entire width of the drawing.
        /// Any number that doesn't fall into one of the categories magnification,
        /// orientation and alignment will shift the rendered image accordingly.
        /// </para>
        /// <para>
        /// Please take note that partial rending might affect the direction and alignment of
        /// the object. Multiple scenarios might affect the outcome of an image with partial
        /// rendering enabled.</para>
        /// </para>
        /// </summary>
        public class Ellipse : Base
        {
            #region Fields

            /// <summary>
            /// See <see cref="Height"/>.
            /// </summary>
            int height = 1;

            /// <summary>
            /// See <see cref="Width"/>.
            /// </summary>
            int width = 1;

            /// <summary>
            /// See <see cref="LineWidth"/>.
            /// </summary>
            int lineWidth = 1;

            /// <summary>
            /// To check if disposed.
            /// </summary>
            bool disposed = false;

            #endregion Fields
            #region Constructors

            /// <summary>
            /// Constructs an Ellipse instance.
            /// </summary>
            public Ellipse()
            {
            }

            /// <summary>
            /// Constructs an Ellipse instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="width">The width of the ellipse (see <see cref="Width"/>).</param>
            /// <param name="height">The height of the ellipse (see <see cref="Height"/>).</param>
            public Ellipse(int x, int y, int width, int height)
            {
                // Width and height are stored as given. The Width property states they must be at
                // least 1, but nothing here checks that.
                this.Point.X = x;
                this.Point.Y = y;
                this.width = width;
                this.height = height;
            }


            /// <summary>
            /// Constructs an Ellipse instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="width">The width of the ellipse (see <see cref="Width"/>).</param>
            /// <param name="height">The height of the ellipse (see <see cref="Height"/>).</param>
            /// <param name="lineWidth">The width of the lines that make up the
            /// ellipse (see <see cref="LineWidth"/>).</param>
            public Ellipse(int x, int y, int width, int height, int lineWidth)
            {
                this.Point.X = x;
                this.Point.Y = y;
                this.width = width;
                this.height = height;
                this.lineWidth = lineWidth;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets or sets the height of the ellipse.
            /// </summary>
            public int Height
            {
                set
                {
                    this.height = value;
                }
                get { return this.height; }
            }

            /// <summary>
            /// Specifies the width of the rendering width of the ellipse.
            /// </summary>
            /// <value>
            /// The value must be equal to or larger than 1.
            /// </value>
            public int Width
            {
                set { this.width = value; }
                get { return this.width; }
            }

            /// <summary>
            /// Gets or sets the width of the lines that make up the ellipse.
            /// </summary>
            /// <value>
            /// The value must be equal to or larger than 1.
            /// </value>
            public int LineWidth
            {
                set { this.lineWidth = value; }
                get { return this.lineWidth; }
            }

            #endregion Properties

            #region Destructor
            //
            // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
            // for the meaning of dispose.
            //

            /// <summary>
            /// Disposes of the instance and optionally the resources of the DLL.
            /// </summary>
            /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
            protected override void Dispose(bool disposing)
            {
                // The base flag and this class's flag are separate, and both are set on every
                // call.
                base.Dispose(disposing);
                if (!this.disposed && disposing)
                {
                }

                this.disposed = true;
            }

            #endregion Destructor

            #region Methods
            /// <summary>
            /// Only size and line width are passed. The position comes from the print position
            /// Base.Render set before this call.
            /// </summary>
            internal override void Draw()
            {
                // Render ellipse.
                int returnValue = NativeMethods.idlRenderEllipse(width, height, lineWidth);
                NativeMethods.HandleError(returnValue);
            }
            #endregion Methods

        }
        #endregion Ellipse
        #region Image

        /// <summary>
        /// Draws a  Image. A object can be associated with a <see cref="Drawing"/> explicitly
        /// or a object can be rendered through the <see cref="Base.Render"/> method.
        /// <para>
        /// The <see cref="Alignment"/> of a drawing will affect the reference point
        /// of the drawing. By default the alignment is set to <see cref="Alignment.LeftBottom"/>,
        /// in which case the drawing will be rendered relative to the current print
        /// position. This, however, can be changed by using other alignment settings.</para>
        /// <para>
        /// <b>Alignment, Direction and Magnification</b>
        /// <para>
        /// A drawing should be aligned around a certain point in the object. By default the alignment
        /// is set to <see cref="Alignment.LeftBottom"/>.</para>
        /// <para></para>
        /// <para>
        /// A drawing can be rotated with <see cref="Base.Direction"/>.
        /// By default the direction is set to zero degrees.
        /// Applicable <see cref="Base.Direction"/>
        /// values are 0,90,180 and 270, other values will round down to 0.
        /// A positive angle will be counterclockwise.</para>
        /// <para>
        /// The drawing can be magnified/stretched vertically and horizontally using the <see cref="Base.WidthMagnification"/>
        /// and <see cref="Base.HeightMagnification"/> properties.
        /// The default value for magnification is 100% or 1.</para>
        /// <para>
        /// <b>Partial Rendering</b></para>
        /// <para>
        /// <see cref="PartialRendering"/> allows the user to limit the with of a drawing
        /// to an area where there are other drawing objects      
        /// rather than to the entire width of the drawing.
        /// Any number that doesn't fall into one of the categories magnification,
        /// orientation and alignment will shift the rendered image accordingly.
        /// </para>
        /// <para>
        /// Please take note that partial rending might affect the direction and alignment of
        /// the object. Multiple scenarios might affect the outcome of an image with partial
        /// rendering enabled.</para>
        /// </para>
        /// </summary>
        public class Image : Base
        {
            #region Fields

            /// <summary>
            /// See <see cref="FileName"/>.
            /// </summary>
            string fileName = string.Empty;

            /// <summary>
            /// To check if disposed.
            /// </summary>
            bool disposed = false;

            #endregion Fields
            #region Constructors

            /// <summary>
            /// Constructs an Image instance.
            /// </summary>
            public Image()
            {
            }

            /// <summary>
            /// Constructs an Image instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="fileName">The file name of the image (see <see cref="FileName"/>).</param>
            public Image(int x, int y, string fileName)
            {
                this.Point.X = x;
                this.Point.Y = y;
                this.fileName = fileName;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets or sets the file name of the image file to render to the drawing.
            /// Filter on .bmp, .jpg, .png, .gif, .tif files in the file open dialog.
            /// The printing of GIF is limited to untransparent images.
            /// </summary>
            public string FileName
            {
                set { this.fileName = value; }
                get { return this.fileName; }
            }

            #endregion Properties

            #region Destructor
            //
            // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
            // for the meaning of dispose.
            //

            /// <summary>
            /// Disposes of the instance and optionally the resources of the DLL.
            /// </summary>
            /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (!this.disposed && disposing)
                {
                }

                this.disposed = true;
            }

            #endregion Destructor

            #region Methods



            /// <summary>
            /// Returns the name of the image file.
            /// </summary>
            public override string ToString()
            {
                // Returns the file name, which is empty for an Image created without one.
                return fileName;
            }

            /// <summary>
            /// The file name goes to the native layer unchanged. Image() leaves it as the empty
            /// string until FileName is set.
            /// </summary>
            internal override void Draw()
            {
                // Render image into image buffer.
                int returnValue = NativeMethods.idlRenderImage(this.fileName);
                NativeMethods.HandleError(returnValue);
            }
            #endregion Methods
        }
        #endregion Image

        #region Line

        /// <summary>
        /// Draws a line. A object can be associated with a <see cref="Drawing"/> explicitly
        /// or a object can be rendered through the <see cref="Base.Render"/> method.
        /// <para>
        /// The <see cref="Alignment"/> of a drawing will affect the reference point
        /// of the drawing. By default the alignment is set to <see cref="Alignment.LeftBottom"/>,
        /// in which case the drawing will be rendered relative to the current print
        /// position. This, however, can be changed by using other alignment settings.</para>
        /// <para>
        /// <b>Alignment, Direction and Magnification</b>
        /// <para>
        /// A drawing should be aligned around a certain point in the object. By default the alignment
        /// is set to <see cref="Alignment.LeftBottom"/>.</para>
        /// <para></para>
        /// <para>
        /// A drawing can be rotated with <see cref="Base.Direction"/>.
        /// By default the direction is set to zero degrees.
        /// Applicable <see cref="Base.Direction"/>
        /// values are 0,90,180 and 270, other values will round down to 0.
        /// A positive angle will be counterclockwise.</para>
        /// <para>
        /// The drawing can be magnified/stretched vertically and horizontally using the <see cref="Base.WidthMagnification"/>
        /// and <see cref="Base.HeightMagnification"/> properties.
        /// The default value for magnification is 100% or 1.</para>
        /// <para>
        /// <b>Partial Rendering</b></para>
        /// <para>
        /// <see cref="PartialRendering"/> allows the user to limit the with of a drawing
        /// to an area where there are other drawing objects      
        /// rather than to the entire width of the drawing.
        /// Any number that doesn't fall into one of the categories magnification,
        /// orientation and alignment will shift the rendered image accordingly.
        /// </para>
        /// <para>
        /// Please take note that partial rending might affect the direction and alignment of
        /// the object. Multiple scenarios might affect the outcome of an image with partial
        /// rendering enabled.</para>
        /// </para>
        /// </summary>
        public class Line : Base
        {
            #region Fields

            /// <summary>
            /// The end position of the line.
            /// </summary>
            public Point EndPoint;

            /// <summary>
            /// See <see cref="LineWidth"/>.
            /// </summary>
            int lineWidth = 1;

            /// <summary>
            /// To check if disposed.
            /// </summary>
            bool disposed = false;
            #endregion Fields
            #region Constructors

            /// <summary>
            /// Constructs a Line instance.
            /// </summary>
            public Line()
            {
            }

            /// <summary>
            /// Constructs a Line instance.
            /// </summary>
            /// <param name="x1">The x-coordinate of the start drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y1">The y-coordinate of the start drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="x2">The x-coordinate of the end drawing position (see <see cref="EndPoint"/>.</param>
            /// <param name="y2">The y-coordinate of the end drawing position (see <see cref="EndPoint"/>.</param>
            public Line(
                int x1, int y1,
                int x2, int y2)
            {
                this.Point.X = x1;
                this.Point.Y = y1;
                this.EndPoint.X = x2;
                this.EndPoint.Y = y2;
            }

            /// <summary>
            /// Constructs a Line instance.
            /// </summary>
            /// <param name="x1">The x-coordinate of the start drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y1">The y-coordinate of the start drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="x2">The x-coordinate of the end drawing position (see <see cref="EndPoint"/>.</param>
            /// <param name="y2">The y-coordinate of the end drawing position (see <see cref="EndPoint"/>.</param>
            /// <param name="lineWidth">The width of the line (see <see cref="LineWidth"/>.</param>
            public Line(
                     int x1, int y1,
                     int x2, int y2,
                     int lineWidth)
            {
                this.Point.X = x1;
                this.Point.Y = y1;
                this.EndPoint.X = x2;
                this.EndPoint.Y = y2;
                this.lineWidth = lineWidth;
            }
            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets or sets the width of the line.
            /// </summary>
            /// <value>
            /// The value must be equal to or larger than 1.
            /// </value>
            public int LineWidth
            {
                set { this.lineWidth = value; }
                get { return this.lineWidth; }
            }

            #endregion Properties

            #region Destructor
            //
            // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
            // for the meaning of dispose.
            //

            /// <summary>
            /// Disposes of the instance and optionally the resources of the DLL.
            /// </summary>
            /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (!this.disposed && disposing)
                {
                }

                this.disposed = true;
            }

            #endregion Destructor

            #region Methods
            /// <summary>
            /// Both end points are passed in full. Base.Render has also just set the print position
            /// to Point, the same start point.
            /// </summary>
            internal override void Draw()
            {
                // Render line.
                int returnValue = NativeMethods.idlRenderLine(
                    this.Point.X,
                    this.Point.Y,
                    this.EndPoint.X,
                    this.EndPoint.Y,
                    lineWidth);
                NativeMethods.HandleError(returnValue);

            }
            #endregion Methods
        }
        #endregion Line

        #region Rectangle

        /// <summary>
        /// Draws a rectangle. A object can be associated with a <see cref="Drawing"/> explicitly
        /// or a object can be rendered through the <see cref="Base.Render"/> method.
        /// <para>
        /// The <see cref="Alignment"/> of a drawing will affect the reference point
        /// of the drawing. By default the alignment is set to <see cref="Alignment.LeftBottom"/>,
        /// in which case the drawing will be rendered relative to the current print
        /// position. This, however, can be changed by using other alignment settings.</para>
        /// <para>
        /// <b>Alignment, Direction and Magnification</b>
        /// <para>
        /// A drawing should be aligned around a certain point in the object. By default the alignment
        /// is set to <see cref="Alignment.LeftBottom"/>.</para>
        /// <para></para>
        /// <para>
        /// A drawing can be rotated with <see cref="Base.Direction"/>.
        /// By default the direction is set to zero degrees.
        /// Applicable <see cref="Base.Direction"/>
        /// values are 0,90,180 and 270, other values will round down to 0.
        /// A positive angle will be counterclockwise.</para>
        /// <para>
        /// The drawing can be magnified/stretched vertically and horizontally using the <see cref="Base.WidthMagnification"/>
        /// and <see cref="Base.HeightMagnification"/> properties.
        /// The default value for magnification is 100% or 1.</para>
        /// <para>
        /// <b>Partial Rendering</b></para>
        /// <para>
        /// <see cref="PartialRendering"/> allows the user to limit the with of a drawing
        /// to an area where there are other drawing objects      
        /// rather than to the entire width of the drawing.
        /// Any number that doesn't fall into one of the categories magnification,
        /// orientation and alignment will shift the rendered image accordingly.
        /// </para>
        /// <para>
        /// Please take note that partial rending might affect the direction and alignment of
        /// the object. Multiple scenarios might affect the outcome of an image with partial
        /// rendering enabled.</para>
        /// </para>
        /// </summary>
        public class Rectangle : Base
        {
            #region Fields

            /// <summary>
            /// See <see cref="Height"/>.
            /// </summary>
            int height = 1;

            /// <summary>
            /// See <see cref="Width"/>.
            /// </summary>
            int width = 1;

            /// <summary>
            /// See <see cref="LineWidth"/>.
            /// </summary>
            int lineWidth = 1;

            /// <summary>
            /// To check if disposed.
            /// </summary>
            bool disposed = false;

            #endregion Fields
            #region Constructors

            /// <summary>
            /// Constructs a Rectangle instance.
            /// </summary>
            public Rectangle()
            {
            }

            /// <summary>
            /// Constructs a Rectangle instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="width">The width of the rectangle (see <see cref="Width"/>).</param>
            /// <param name="height">The height of the rectangle (see <see cref="Height"/>).</param>
            public Rectangle(
                int x, int y,
                int width, int height)
            {
                this.Point.X = x;
                this.Point.Y = y;
                this.width = width;
                this.height = height;
            }

            /// <summary>
            /// Constructs a Rectangle instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="width">The width of the rectangle (see <see cref="Width"/>).</param>
            /// <param name="height">The height of the rectangle (see <see cref="Height"/>).</param>
            /// <param name="lineWidth">The width of the lines that make up the
            /// rectangle (see <see cref="LineWidth"/>).</param>
            public Rectangle(
                     int x, int y,
                     int width, int height,
                     int lineWidth)
            {
                this.Point.X = x;
                this.Point.Y = y;
                this.width = width;
                this.height = height;
                this.lineWidth = lineWidth;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets or sets the height of the rectangle.
            /// </summary>
            public int Height
            {
                set { this.height = value; }
                get { return this.height; }
            }

            /// <summary>
            /// Gets or sets the width of the rectangle.
            /// </summary>
            /// <value>
            /// The value must be equal to or larger than 1.
            /// </value>
            public int Width
            {
                set { this.width = value; }
                get { return this.width; }
            }

            /// <summary>
            /// Gets or sets the width of the lines that make up the rectangle.
            /// </summary>
            /// <value>
            /// The value must be equal to or larger than 1.
            /// </value>
            public int LineWidth
            {
                set { this.lineWidth = value; }
                get { return this.lineWidth; }
            }

            #endregion Properties

            #region Destructor
            //
            // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
            // for the meaning of dispose.
            //

            /// <summary>
            /// Disposes of the instance and optionally the resources of the DLL.
            /// </summary>
            /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (!this.disposed && disposing)
                {
                }

                this.disposed = true;
            }

            #endregion Destructor

            #region Methods
            /// <summary>
            /// Draws the rectangle.
            /// </summary>
            internal override void Draw()
            {
                // Create rectangle.
                int returnValue = NativeMethods.idlRenderBox(width, height, lineWidth);
                // The position comes from the print position Base.Render set. Only width, height
                // and line width go into idlRenderBox.
                NativeMethods.HandleError(returnValue);
            }
            #endregion Methods

        }
        #endregion Rectangle

        #region Text
        /// <summary>
        /// Draws a text. A object can be associated with a <see cref="Drawing"/> explicitly
        /// or a object can be rendered through the <see cref="Base.Render"/> method.
        /// <para>
        /// The <see cref="Alignment"/> of a drawing will affect the reference point
        /// of the drawing. By default the alignment is set to <see cref="Alignment.LeftBottom"/>,
        /// in which case the drawing will be rendered relative to the current print
        /// position. This, however, can be changed by using other alignment settings.</para>
        /// <para>
        /// <b>Alignment, Direction and Magnification</b>
        /// <para>
        /// A drawing should be aligned around a certain point in the object. By default the alignment
        /// is set to <see cref="Alignment.LeftBottom"/>.</para>
        /// <para></para>
        /// <para>
        /// A drawing can be rotated with <see cref="Base.Direction"/>.
        /// By default the direction is set to zero degrees.
        /// Applicable <see cref="Base.Direction"/>
        /// values are 0,90,180 and 270, other values will round down to 0.
        /// A positive angle will be counterclockwise.</para>
        /// <para>
        /// The drawing can be magnified/stretched vertically and horizontally using the <see cref="Base.WidthMagnification"/>
        /// and <see cref="Base.HeightMagnification"/> properties.
        /// The default value for magnification is 100% or 1.</para>
        /// <para>
        /// The text can be stretched using <see cref="Text.WidthEnlargement"/>.
        /// The default value for text enlargement is 100%. The textwidth magnification and
        /// parameter in combination with barcode text collision might give unexpected results.</para>
        /// <para>
        /// The character encoding setting for the source string
        /// can be configured <see cref="CharacterEncoding"/>. The default value is <see cref="CharacterEncoding.UTF8"/>.
        /// </para>
        /// <para>
        /// The setting of the print data in lieu of TrueType text is printed in the purge data print mode.
        /// </para>
        /// <para>
        /// <see cref="PartialRendering"/> allows the user to limit the with of a drawing
        /// to an area where there are other drawing objects      
        /// rather than to the entire width of the drawing.
        /// Any number that doesn't fall into one of the categories magnification,
        /// orientation and alignment will shift the rendered image accordingly.
        /// </para>
        /// <para>
        /// Please take note that partial rending might affect the direction and alignment of
        /// the object. Multiple scenarios might affect the outcome of an image with partial
        /// rendering enabled.</para>
        /// </para>
        /// </summary>
        public class Text : Base
        {
            #region Fields
            /// <summary>
            /// See <see cref="CharacterEncoding"/>.
            /// </summary>
            CharacterEncoding characterEncoding = CharacterEncoding.UTF8;

            /// <summary>
            /// See <see cref="FontName"/>.
            /// </summary>
            string fontName = "Univers";


            /// <summary>
            /// See <see cref="Data"/>.
            /// </summary>
            string data = string.Empty;

            /// <summary>
            /// See <see cref="ByteData"/>.
            /// </summary>
            byte[] byteData;

            /// <summary>
            /// See <see cref="Height"/>.
            /// </summary>
            int height = 12;

            /// <summary>
            /// See <see cref="Slant"/>.
            /// </summary>
            int slant = 0;

            /// <summary>
            /// See <see cref="WidthEnlargement"/>.
            /// </summary>
            int widthEnlargement = 100;

            /// <summary>
            /// See <see cref="InlineFormattingStartChar"/>.
            /// byte inline formatting start char.
            /// Text will use InLineFormatting if both,
            /// inlineFormattingStartChar and <see cref="InlineFormattingStopChar"/>
            /// are set
            /// </summary>
            private Nullable<byte> inlineFormattingStartChar = null;

            /// <summary>
            /// See <see cref="InlineFormattingStopChar"/>.
            /// byte inline formatting stop char, Text will
            /// use InLineFormatting if both, 
            /// inlineFormattingStartChar and <see cref="InlineFormattingStopChar"/>
            /// are set
            /// </summary>
            private Nullable<byte> inlineFormattingStopChar = null;

            /// <summary>
            /// To check if disposed.
            /// </summary>
            bool disposed = false;

            #endregion Fields
            #region Constructors

            /// <summary>
            /// Constructs a Text instance.
            /// </summary>
            public Text()
            {
            }

            /// <summary>
            /// Constructs a Text instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="fontName">The font name of the text (see <see cref="FontName"/>).</param>
            public Text(int x, int y, string fontName)
            {
                // No data is set here, so byteData stays null until Data or ByteData is assigned.
                // Draw throws NullReferenceException if it runs before that.
                this.Point.X = x;
                this.Point.Y = y;
                this.fontName = fontName;
            }

            /// <summary>
            /// Constructs a Text instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="fontName">The font name of the text (see <see cref="FontName"/>).</param>
            /// <param name="data">The text data (see <see cref="Data"/>).</param>
            public Text(int x, int y, string fontName, string data)
            {
                this.Point.X = x;
                this.Point.Y = y;
                this.fontName = fontName;
                this.data = data;
                // GetBytes throws ArgumentNullException for a null string.
                this.byteData = Encoding.UTF8.GetBytes(data);
                this.characterEncoding = CharacterEncoding.UTF8;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets or sets the name of font for the drawing.
            /// </summary>
            public string FontName
            {
                set { this.fontName = value; }
                get { return this.fontName; }
            }

            /// <summary>
            /// Gets or sets the text data of the drawing.
            /// </summary>
            /// <remarks>
            /// The setter updates <see cref="ByteData"/>
            /// and sets <see cref="CharacterEncoding"/> to UTF-8.
            /// Given string is assumed to be UTF-8 decoded.
            /// </remarks>
            public string Data
            {
                set
                {
                    this.data = value;
                    // The bytes are always UTF-8, so the encoding is forced to UTF-8 to match
                    // them.
                    this.byteData = Encoding.UTF8.GetBytes(data);
                    this.characterEncoding = CharacterEncoding.UTF8;
                }
                get { return this.data; }
            }

            /// <summary>
            /// Gets or sets the byte data of the drawing. Use this method to set
            /// a sequence of bytes as text for the drawing. This is usefull for instance
            /// for ASCII7 encoded drawings and binary drawings.
            /// </summary>
            /// <remarks>
            /// The setter empties property <see cref="Data"/>. Make sure not to
            /// modify the resulting binary array after usage.
            /// No encoding is done in this process.
            /// </remarks>
            public byte[] ByteData
            {
                set
                {
                    // The array is stored by reference and used as it is at render time. The
                    // current encoding is kept.
                    this.byteData = value;
                    this.data = string.Empty;
                }
                get { return this.byteData; }
            }

            /// <summary>
            /// Gets or sets the slant of the drawing. For italic set 10.
            /// </summary>
            public int Slant
            {
                set { this.slant = value; }
                get { return this.slant; }
            }

            /// <summary>
            /// Gets or sets the character height of the drawing.
            /// </summary>
            public int Height
            {
                set { this.height = value; }
                get { return this.height; }
            }

            /// <summary>
            /// Gets or sets the width magnification of the drawing on the X-direction (character magnification).
            /// 1% Magnification => 1Pixel 
            /// Magnification is applied after enlargement, so a 50% magnification 
            /// will half the pixels.
            /// </summary>
            public int WidthEnlargement
            {
                set { this.widthEnlargement = value; }
                get { return this.widthEnlargement; }
            }

            /// <summary>
            /// Gets or sets the character encoding for drawing.
            /// </summary>
            /// <value> The default is UTF-8.</value>
            /// <remarks>Changing the character encoding
            /// resets the data string (see <see cref="Data"/>).
            /// </remarks>
            public CharacterEncoding CharacterEncoding
            {
                set
                {
                    // Only the string is cleared. byteData is kept and is rendered with the new
                    // encoding. To render ASCII7 bytes, set ByteData and this property in either
                    // order, but set no Data afterwards.
                    this.characterEncoding = value;
                    this.data = string.Empty;
                }
                get { return this.characterEncoding; }
            }

            /// <summary>
            /// Gets or sets the inlineFormattingStartChar.
            /// </summary>
            /// <remarks>
            /// byte inline formatting start char.
            /// </remarks>
            public Nullable<byte> InlineFormattingStartChar
            {
                set { this.inlineFormattingStartChar = value; }
                get { return this.inlineFormattingStartChar; }
            }
            /// <summary>
            /// Gets or sets the InlineFormattingStopChar.
            /// </summary>
            /// <remarks>
            /// byte inline formatting stop char.
            /// Text will use InLineFormatting if both, inlineFormattingStartChar and 
            /// InlineFormattingStopChar are set.
            /// </remarks>
            public Nullable<byte> InlineFormattingStopChar
            {
                set { this.inlineFormattingStopChar = value; }
                get { return this.inlineFormattingStopChar; }
            }

            #endregion Properties

            #region Destructor
            //
            // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
            // for the meaning of dispose.
            //

            /// <summary>
            /// Disposes of the instance and optionally the resources of the DLL.
            /// </summary>
            /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (!this.disposed && disposing)
                {
                }

                this.disposed = true;
            }

            #endregion Destructor

            #region Methods

            /// <summary>
            /// Returns the data of the drawing.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return data;
            }

            /// <summary>
            /// Font settings are sent for every object, so nothing carries over from the previous
            /// text.
            /// </summary>
            internal override void Draw()
            {
                // Set rendering.
                int returnValue = NativeMethods.idlSetTextCharEncoding((int)this.characterEncoding);
                // Checked after each call, so the first failing setting stops the render before
                // any text is drawn.
                NativeMethods.HandleError(returnValue);

                // Set the font.
                returnValue = NativeMethods.idlSetTextFont(this.fontName);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetTextSize(this.height);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetTextSlant(this.slant);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetTextSizeRatio(this.widthEnlargement);
                NativeMethods.HandleError(returnValue);

                // Calling Draw method from a text object with both parameters set
                // also renders inline formatted text.
                if (this.inlineFormattingStartChar.HasValue && this.inlineFormattingStopChar.HasValue)
                {
                    // Both markers must be set. When only one is set, the plain path runs and the
                    // marker byte is passed nowhere. Each byte goes over as its value, 0 to 255.
                    returnValue = NativeMethods.idlRenderInlineFormText(
                        this.byteData,
                        this.byteData.Length,
                        Convert.ToInt32(this.inlineFormattingStartChar),
                        Convert.ToInt32(this.inlineFormattingStopChar));
                    NativeMethods.HandleError(returnValue);
                }
                else
                {
                    // byteData must not be null here. An empty array renders with length 0.
                    returnValue = NativeMethods.idlRenderText(this.byteData, this.byteData.Length);
                    NativeMethods.HandleError(returnValue);
                }

            }
            #endregion Methods

        }
        #endregion Text

        #region TextBox

        /// <summary>
        /// Draws a text box. A drawing object can be associated with a <see cref="Drawing"/> explicitly
        /// or a drawing object object can be rendered through the <see cref="Base.Render"/> method.
        /// <para>
        /// The <see cref="Alignment"/> of a drawing will affect the reference point
        /// of the drawing. By default the alignment is set to <see cref="Alignment.LeftBottom"/>,
        /// in which case the drawing will be rendered relative to the current print
        /// position. This, however, can be changed by using other alignment settings.</para>
        /// <para>
        /// <b>Alignment, Direction and Magnification</b>
        /// <para>
        /// A drawing should be aligned around a certain point in the object. By default the alignment
        /// is set to <see cref="Alignment.LeftBottom"/>.</para>
        /// <para></para>
        /// <para>
        /// A drawing can be rotated with <see cref="Base.Direction"/>.
        /// By default the direction is set to zero degrees.
        /// Applicable <see cref="Base.Direction"/>
        /// values are 0,90,180 and 270, other values will round down to 0.
        /// A positive angle will be counterclockwise.</para>
        /// <para>
        /// The drawing can be magnified/stretched vertically and horizontally using the <see cref="Base.WidthMagnification"/>
        /// and <see cref="Base.HeightMagnification"/> properties.
        /// The default value for magnification is 100% or 1.</para>
        /// <para>
        /// The text can be stretched using <see cref="TextBox.WidthEnlargement"/>.
        /// The default value for text enlargement is 100%. The textwidth magnification and
        /// parameter in combination with barcode text collision might give unexpected results.</para>
        /// <para>
        /// The character encoding setting for the source string
        /// can be configured <see cref="CharacterEncoding"/>. The default value is <see cref="CharacterEncoding.UTF8"/>.
        /// </para>
        /// <para>
        /// The setting of the print data in lieu of TrueType text is printed in the purge data print mode.
        /// </para>
        /// <para>
        /// <see cref="PartialRendering"/> allows the user to limit the with of a drawing
        /// to an area where there are other drawing objects      
        /// rather than to the entire width of the drawing.
        /// Any number that doesn't fall into one of the categories magnification,
        /// orientation and alignment will shift the rendered image accordingly.
        /// </para>
        /// <para>
        /// Please take note that partial rending might affect the direction and alignment of
        /// the object. Multiple scenarios might affect the outcome of an image with partial
        /// rendering enabled.</para>
        /// </para>
        /// </summary>
        public class TextBox : Base
        {
            #region Fields
            /// <summary>
            /// See <see cref="CharacterEncoding"/>.
            /// </summary>
            CharacterEncoding characterEncoding = CharacterEncoding.UTF8;

            /// <summary>
            /// See <see cref="FontName"/>.
            /// </summary>
            string fontName = "Univers";


            /// <summary>
            /// See <see cref="Data"/>.
            /// </summary>
            string data = string.Empty;

            /// <summary>
            /// See <see cref="ByteData"/>.
            /// </summary>
            byte[] byteData;

            /// <summary>
            /// See <see cref="Height"/>.
            /// </summary>
            int height = 12;

            /// <summary>
            /// See <see cref="Slant"/>.
            /// </summary>
            int slant = 0;

            /// <summary>
            /// See <see cref="WidthEnlargement"/>.
            /// </summary>
            int widthEnlargement = 100;

            /// <summary>
            /// To check if disposed.
            /// </summary>
            bool disposed = false;

            /// <summary>
            /// See <see cref="BoxHeight"/>.
            /// </summary>
            int boxHeight = 1;

            /// <summary>
            /// See <see cref="BoxWidth"/>.
            /// </summary>
            int boxWidth = 1;

            /// <summary>
            /// See <see cref="BoxLineWidth"/>.
            /// </summary>
            int boxLineWidth = 0;

            /// <summary>
            /// See <see cref="HorizontalOffset"/>.
            /// </summary>
            int horizontalOffset = 0;

            /// <summary>
            /// See <see cref="VerticalOffset"/>.
            /// </summary>
            int verticalOffset = 0;

            /// <summary>
            /// See <see cref="LineDelimiter"/>.
            /// </summary>
            byte[] lineDelimiter = { 0x0a };

            /// <summary>
            /// See <see cref="SoftDelimiter"/>.
            /// </summary>
            byte[] softDelimiter = { 0x45 };

            /// <summary>
            /// See <see cref="InlineFormattingStartChar"/>.
            /// byte inline formatting start char.
            /// TextBox will use InLineFormatting if both,
            /// inlineFormattingStartChar and <see cref="InlineFormattingStopChar"/>
            /// are set
            /// </summary>
            private Nullable<byte> inlineFormattingStartChar = null;

            /// <summary>
            /// See <see cref="InlineFormattingStopChar"/>.
            /// byte inline formatting stop char, TextBox will
            /// use InLineFormatting if both, 
            /// inlineFormattingStartChar and <see cref="InlineFormattingStopChar"/>
            /// are set
            /// </summary>
            private Nullable<byte> inlineFormattingStopChar = null;

            #endregion Fields
            #region Constructors

            /// <summary>
            /// Constructs a TextBox instance.
            /// </summary>
            public TextBox()
            {
            }

            /// <summary>
            /// Constructs a TextBox instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="fontName">The font name of the text box (see <see cref="FontName"/>).</param>
            /// <param name="data">The text data (see <see cref="Data"/>).</param>
            /// <param name="boxWidth">The width of the box (see <see cref="BoxWidth"/>.</param>
            /// <param name="boxHeight">The height of the box (see <see cref="BoxHeight"/>.</param>
            public TextBox(
                int x, int y,
                string fontName,
                string data,
                int boxWidth, int boxHeight)
            {
                // Box width and height are stored as given. Their properties state a minimum of 1,
                // but nothing here checks that. The box line width keeps its default of 0.
                this.Point.X = x;
                this.Point.Y = y;
                this.fontName = fontName;
                this.data = data;
                this.boxWidth = boxWidth;
                this.boxHeight = boxHeight;
                // The bytes are UTF-8, which matches the encoding set on the next line.
                this.byteData = Encoding.UTF8.GetBytes(data);
                this.characterEncoding = CharacterEncoding.UTF8;
            }

            /// <summary>
            /// Constructs a TextBox instance.
            /// </summary>
            /// <param name="x">The x coodinate of the drawing position (see <see cref="Point.X"/>.</param>
            /// <param name="y">The y coodinate of the drawing position (see <see cref="Point.Y"/>.</param>
            /// <param name="fontName">The font name of the text box (see <see cref="FontName"/>).</param>
            /// <param name="data">The text data (see <see cref="Data"/>).</param>
            /// <param name="boxWidth">The width of the box (see <see cref="BoxWidth"/>.</param>
            /// <param name="boxHeight">The height of the box (see <see cref="BoxHeight"/>.</param>
            /// <param name="lineWidth">The width of the box lines (see <see cref="BoxLineWidth"/>.</param>
            public TextBox(
                     int x, int y,
                     string fontName,
                     string data,
                     int boxWidth, int boxHeight,
                     int lineWidth)
            {
                this.Point.X = x;
                this.Point.Y = y;
                this.fontName = fontName;
                this.data = data;
                this.boxWidth = boxWidth;
                this.boxHeight = boxHeight;
                // The lineWidth parameter becomes the box line width. The default without it is 0.
                this.boxLineWidth = lineWidth;
                this.byteData = Encoding.UTF8.GetBytes(data);
                this.characterEncoding = CharacterEncoding.UTF8;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets or sets the name of font for the drawing.
            /// </summary>
            public string FontName
            {
                set { this.fontName = value; }
                get { return this.fontName; }
            }

            /// <summary>
            /// Gets or sets the text data of the drawing.
            /// </summary>
            /// <remarks>
            /// The setter updates <see cref="ByteData"/>
            /// and sets <see cref="CharacterEncoding"/> to UTF-8.
            /// Given string is assumed to be UTF-8 decoded.
            /// </remarks>
            public string Data
            {
                set
                {
                    this.data = value;
                    // The bytes are always UTF-8, so the encoding is reset to UTF-8 on every set.
                    this.byteData = Encoding.UTF8.GetBytes(data);
                    this.characterEncoding = CharacterEncoding.UTF8;
                }
                get { return this.data; }
            }

            /// <summary>
            /// Gets or sets the byte data of the drawing. Use this method to set
            /// a sequence of bytes as text for the drawing. This is usefull for instance
            /// for ASCII7 encoded drawings and binary drawings.
            /// </summary>
            /// <remarks>
            /// The setter empties property <see cref="Data"/>. Make sure not to
            /// modify the resulting binary array after usage.
            /// No encoding is done in this process.
            /// </remarks>
            public byte[] ByteData
            {
                set
                {
                    // The array is stored by reference and used as it is at render time. Data
                    // becomes empty.
                    this.byteData = value;
                    this.data = string.Empty;
                }
                get { return this.byteData; }
            }

            /// <summary>
            /// Gets or sets the slant of the drawing. For italic set 10.
            /// </summary>
            public int Slant
            {
                set { this.slant = value; }
                get { return this.slant; }
            }

            /// <summary>
            /// Gets or sets the height of the drawing.
            /// </summary>
            public int Height
            {
                set { this.height = value; }
                get { return this.height; }
            }

            /// <summary>
            /// Gets or sets the width magnification of the drawing on the X-direction (character magnification).
            /// 1% Magnification => 1Pixel 
            /// Magnification is applied after enlargement, so a 50% magnification 
            /// will half the pixels.
            /// </summary>
            public int WidthEnlargement
            {
                set { this.widthEnlargement = value; }
                get { return this.widthEnlargement; }
            }

            /// <summary>
            /// Gets or sets the character encoding for drawing.
            /// </summary>
            /// <value> The default is UTF-8.</value>
            /// <remarks>Changing the character encoding
            /// resets the data string (see <see cref="Data"/>).
            /// </remarks>
            public CharacterEncoding CharacterEncoding
            {
                set
                {
                    // Only the string is cleared. byteData is kept and is rendered with the new
                    // encoding.
                    this.characterEncoding = value;
                    this.data = string.Empty;
                }
                get { return this.characterEncoding; }
            }

            /// <summary>
            /// Gets or sets the box height.
            /// </summary>
            /// <value>The value must be equal to or larger than 1.</value>
            public int BoxHeight
            {
                set { this.boxHeight = value; }
                get { return this.boxHeight; }
            }

            /// <summary>
            /// Gets or sets the box width.
            /// </summary>
            /// <value>The value must be equal to or larger than 1.</value>
            public int BoxWidth
            {
                set { this.boxWidth = value; }
                get { return this.boxWidth; }
            }

            /// <summary>
            /// Gets or sets the box line width.
            /// </summary>
            public int BoxLineWidth
            {
                set { this.boxLineWidth = value; }
                get { return this.boxLineWidth; }
            }

            /// <summary>
            /// Gets or sets horizontal offset amount of the text in the box.
            /// </summary>
            /// <remarks>
            /// The offset value must be determined by trial and error
            /// with checking the printed result.
            /// </remarks>
            public int HorizontalOffset
            {
                set { this.horizontalOffset = value; }
                get { return this.horizontalOffset; }
            }

            /// <summary>
            /// Gets or sets vertical offset amount of the text in the box.
            /// </summary>
            /// <remarks>
            /// The offset value must be determined by trial and error
            /// with checking the printed result.
            /// </remarks>
            public int VerticalOffset
            {
                set { this.verticalOffset = value; }
                get { return this.verticalOffset; }
            }

            /// <summary>
            /// Gets or sets the delimitor which breaks the line before it is overflowed.
            /// </summary>
            public byte[] LineDelimiter
            {
                // The array is passed to the native layer as it is at render time.
                set { this.lineDelimiter = value; }
                get { return this.lineDelimiter; }
            }

            /// <summary>
            /// Gets or sets the delimitor that will put the character at the end, instead of an hyphen.
            /// </summary>
            public byte[] SoftDelimiter
            {
                set { this.softDelimiter = value; }
                get { return this.softDelimiter; }
            }

            /// <summary>
            /// Gets or sets the inlineFormattingStartChar.
            /// </summary>
            /// <remarks>
            /// byte inline formatting start char.
            /// </remarks>
            public Nullable<byte> InlineFormattingStartChar
            {
                set { this.inlineFormattingStartChar = value; }
                get { return this.inlineFormattingStartChar; }
            }
            /// <summary>
            /// Gets or sets the InlineFormattingStopChar.
            /// </summary>
            /// <remarks>
            /// byte inline formatting stop char.
            /// TextBox will use InLineFormatting if both, inlineFormattingStartChar and 
            /// InlineFormattingStopChar are set.
            /// </remarks>
            public Nullable<byte> InlineFormattingStopChar
            {
                set { this.inlineFormattingStopChar = value; }
                get { return this.inlineFormattingStopChar; }
            }

            #endregion Properties

            #region Destructor
            //
            // See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx
            // for the meaning of dispose.
            //

            /// <summary>
            /// Disposes of the instance and optionally the resources of the DLL.
            /// </summary>
            /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (!this.disposed && disposing)
                {
                }

                this.disposed = true;
            }

            #endregion Destructor

            #region Methods
            /// <summary>
            /// Returns the data of the drawing.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return data;
            }

            /// <summary>
            /// Uses the same settings sequence as Text.Draw, then renders the box with its size,
            /// line width, offsets and delimiters.
            /// </summary>
            internal override void Draw()
            {
                // Set textbox.

                int returnValue = NativeMethods.idlSetTextCharEncoding((int)this.characterEncoding);
                NativeMethods.HandleError(returnValue);

                // Set the font.
                returnValue = NativeMethods.idlSetTextFont(this.fontName);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetTextSize(height);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetTextSlant(slant);
                NativeMethods.HandleError(returnValue);

                returnValue = NativeMethods.idlSetTextSizeRatio(widthEnlargement);
                NativeMethods.HandleError(returnValue);

                // Calling Draw method from a text object with both parameters set
                // also renders inline formatted text.
                if (this.inlineFormattingStartChar.HasValue && this.inlineFormattingStopChar.HasValue)
                {
                    // Used only when both markers are set. Each marker byte is passed as its
                    // value, 0 to 255.
                    returnValue = NativeMethods.idlRenderInlineFormTextBox(
                        byteData,
                        this.byteData.Length,
                        this.boxWidth,
                        this.boxHeight,
                        this.boxLineWidth,
                        this.horizontalOffset,
                        this.verticalOffset,
                        this.lineDelimiter,
                        this.softDelimiter,
                        Convert.ToInt32(this.inlineFormattingStartChar),
                        Convert.ToInt32(this.inlineFormattingStopChar));
                }
                else
                {
                    // byteData must not be null here. TextBox() leaves it null until Data or
                    // ByteData is set.
                    returnValue = NativeMethods.idlRenderTextBox(
                            byteData,
                            this.byteData.Length,
                            boxWidth,
                            boxHeight,
                            boxLineWidth,
                            horizontalOffset,
                            verticalOffset,
                            this.lineDelimiter,
                            this.softDelimiter);
                }
                // One check covers whichever of the two render calls ran above.
                NativeMethods.HandleError(returnValue);
            }
            #endregion Methods
        }
        #endregion TextBox

    }
    #endregion Drawing


}
