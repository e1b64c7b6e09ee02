namespace MelteVan
{
    using System;
    using System.Collections.Generic;


    /**
     * This class is used to perform touch-like actions to control the printer.
     */
    public class UI : IDisposable
    {
        private bool disposed = false;

        /**
         * Constructor for the class.
         * @return             None.
         * @exception          PrinterException Thrown if the UI feature cannot be initialized. The message of the exception will provide you with additional information.
         */
        public UI()
        {
            // CommonInit comes before idlInitUI; HandleError turns a failing result into the
            // PrinterException named above.
            NativeMethods.CommonInit();
            Int32 ret = NativeMethods.idlInitUI();
            NativeMethods.HandleError(ret);
        }

        /**
         * Destructor for the class. 
         * @return             None.
         */
        ~UI()
        {
            Dispose(false);
        }

        /**
         * This method cleans up the allocated resources. It must be called when the object is no longer required. 
         * @return             None.
         * @exception          PrinterException Thrown if the UI feature cannot be cleaned up. The message of the exception will provide you with additional information. 
         */
        public void Dispose()
        {
            // Dispose of the object
            Dispose(true);

            // Announce to the garbage collector that we don't need this object's finalizer to run
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The native cleanup runs on both paths, including the finalizer, and the disposed flag
        /// keeps it to one call. If HandleError throws, disposed stays false and a later Dispose
        /// calls the cleanup again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                }
                Int32 ret = NativeMethods.idlCleanupUI(1);
                NativeMethods.HandleError(ret);
            }
            disposed = true;
        }

        /**
         * This class is used to create a pixel-based canvas on the printer display.
         */
        public class Canvas : IDisposable
        {
            /// <summary>
            /// Holds every object added to this canvas, background first; AddObject, RemoveObject
            /// and Clear keep it in step with each object's canvas field.
            /// </summary>
            private LinkedList<Base> canvasObjects = new LinkedList<Base>();
            private bool disposed = false;
            private int width = 0;
            private int height = 0;
            private bool hasTouch = true;
            private bool hasDisplay = true;

            private Rectangle background = null;

            public delegate void TimerEventHandler(object sender, TimerEventArgs e);
            public delegate void MouseEventHandler(object sender, MouseEventArgs e);

            /**
             * The class constructor. The size of the canvas will be the same as the size of the printer display.
             * @return             None.
             * @exception          PrinterException Thrown if the canvas feature cannot be initialized. The message of the exception will provide you with additional information.
             */
            public Canvas()
            {
                NativeMethods.CommonInit();
                Int32 ret = NativeMethods.idlInitUICanvas();

                // Width and height come from the display, so the canvas and its background match
                // the screen size.
                width = NativeMethods.idlUIGetWidth();
                height = NativeMethods.idlUIGetHeight();
                // Convert.ToBoolean on an integer gives true for any non-zero result.
                hasTouch = Convert.ToBoolean(NativeMethods.idlUIGetTouch());
                hasDisplay = Convert.ToBoolean(NativeMethods.idlUIGetDisplay());
                
                NativeMethods.HandleError(ret);

                /* add background */
                background = new Rectangle(0, 0, width, height, new Color(0, 0, 0));
                // Int16.MinValue puts the background beneath every object at the default layer 0
                // or any value down to -32768. Layer is an int, so a value below Int16.MinValue
                // would still be drawn under it.
                background.Layer = Int16.MinValue;

                // The background is always the first entry in canvasObjects.
                AddObject(background);
            }

            /**
             * @return             Gets the width of the canvas. 
             */
            public int Width
            {
                get
                {
                    return width;
                }
            }

            /**
             * @return             Gets the height of the canvas.
             */
            public int Height
            {
                get
                {
                    return height;
                }
            }
          
            /**
             * @return             Gets whether or not the canvas has touch details.
             */
            public bool HasTouch
            {
                get
                {
                    return hasTouch;
                }
            }

            /**
             * @return             Gets whether or not the canvas has display details. 
             */
            public bool HasDisplay
            {
                get
                {
                    return hasDisplay;
                }
            }

            /**
             * The class destructor. 
             * @return             None.
             */
            ~Canvas()
            {
                Dispose(false);
            }

            /**
             * This method cleans up the allocated resources and removes all items on the canvas. 
             * @return             None.
             * @exception          PrinterException Thrown if the canvas feature cannot be cleaned up. The message of the exception will provide you with additional information.
             */
            public void Dispose()
            {
                // Dispose of the object
                Dispose(true);

                // Announce to the garbage collector that we don't need this object's finalizer to run
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// The native cleanup runs from the finalizer too; the disposed flag keeps it to one
            /// call. Objects still on the canvas are not disposed here.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                    }
                    Int32 ret = NativeMethods.idlCleanupUICanvas();

                    NativeMethods.HandleError(ret);
                }
                this.disposed = true;
            }

            /**
             * This method is called to start the UI execution loop. This method will not return until the Exit method is called.
             * @return             None.
            */
            public void Run()
            {
                // Blocks the calling thread until Exit, so Exit has to be called from a handler
                // running inside the loop or from another thread.
                NativeMethods.idlUIMainLoop();
            }

            /**
             * This method is called to stop the UI execution loop.
             * @return             None.
             */
            public void Exit()
            {
                NativeMethods.idlUIStopMainLoop();
            }

            /**
             * This method is called force canvas to redraw the previous updated critical areas. 
             * @return             None.
             */
            public void Refresh()
            {
                // Geometry, layer and color setters and text updates call this after each change
                // while the object is on a canvas.
                NativeMethods.idlUISetDirtyArea(0,0,0,0);
            }

            /**
             *  This method is called to clear objects from the canvas, leaving the background showing.
             */
            public void Clear()
            {
                // Objects are only hidden and detached here, not disposed, so each keeps its
                // native object and can be put back with AddObject. The list is emptied in a
                // separate loop because changing a LinkedList while a foreach walks it throws
                // InvalidOperationException.
                foreach (Base o in canvasObjects)
                {
                    o.Hide();
                    o.canvas = null;
                }

                while (canvasObjects.Count > 0)
                {
                    canvasObjects.RemoveFirst();
                }

                /* re-add background */
                background.Dispose();

                // The old background's canvas was cleared in the loop above, so its Dispose
                // removed the native object without calling back into RemoveObject. A fresh
                // rectangle with the same size and layer takes its place.
                background = new Rectangle(0, 0, width, height, new Color(0, 0, 0));
                background.Layer = Int16.MinValue;

                AddObject(background);
            }

            /**
             * This method draws the specified Canvas Object to the Canvas.
             * @param canvasObject    The Canvas Object to draw.
             * @return                None.
             * @exception             PrinterException Thrown if the object cannot be drawn to the Canvas. The message of the exception will provide you with additional information.
             */
            public void AddObject(Base canvasObject)
            {
                // No null check here; the + operator does that. Adding the same object twice puts
                // it in the list twice, and RemoveObject takes out only the first entry.
                canvasObject.canvas = this;
                canvasObjects.AddLast(canvasObject);
                canvasObject.Show();
            }

            /**
             * This method removes the specified item to the Canvas. If the item cannot be removed an exception is thrown. 
             * @param canvasObject  The Canvas Object to remove. 
             * @return              None.
             * @exception           PrinterException Thrown if the object cannot be removed from the canvas. The message of the exception will provide you with additional information. 
             */
            public void RemoveObject(Base canvasObject)
            {
                // LinkedList.Remove returns false instead of throwing when the object is not in
                // the list, so removing an object that is not on this canvas only hides it and
                // clears its canvas.
                canvasObject.Hide();
                canvasObjects.Remove(canvasObject);
                canvasObject.canvas = null;
            }

            /**
             * This method adds the specified item to the Canvas using the '+' operator. If the item cannot be added an exception is thrown. 
             * @param canvas        The Canvas to display the objects on.
             * @param canvasObject  The Canvas Object to be added.
             * @return              The new object.
             * @exception           PrinterException Thrown if the object cannot be added to the canvas. The message of the exception will provide you with additional information. 
             */
            public static Canvas operator +(Canvas canvas, Base canvasObject)
            {
                if (canvas == null)
                {
                    throw new System.ArgumentNullException("canvas");
                }
                if (canvasObject == null)
                {
                    throw new System.ArgumentNullException("canvasObject");
                }
                canvas.AddObject(canvasObject);
                // Returns the same canvas, so canvas += obj keeps the same instance.
                return canvas;
            }

            /**
             * This method removes the specified Canvas Object from the Canvas using the '-' operator. If the object cannot be removed an exception is thrown. 
             * @param canvas        The Canvas to remove the objects from.
             * @param canvasObject  The Canvas Object to be removed.
             * @return              The new object.
             * @exception           PrinterException Thrown if the object cannot be removed from the canvas. The message of the exception will provide you with additional information. 
             */
            public static Canvas operator -(Canvas canvas, Base canvasObject)
            {
                if (canvas == null)
                {
                    throw new System.ArgumentNullException("canvas");
                }
                if (canvasObject == null)
                {
                    throw new System.ArgumentNullException("canvasObject");
                }
                canvas.RemoveObject(canvasObject);
                // Returns the same canvas, so canvas -= obj keeps the same instance.
                return canvas;
            }

            /** 
              * This class handles timer events. The OnTick method is called when a timer event is generated.
             */
            public class TimerEventArgs : EventArgs
            {
                public TimerEventArgs()
                {
                }
            }

            /** 
              * This class handles mouse events that occur on the Canvas. OnMouseDown, OnMouseUp, and OnMouseMove are all called using this structure.
             */
            public class MouseEventArgs : EventArgs
            {
                public MouseEventArgs()
                {
                }

                public int X
                {
                    get;
                    set;
                }

                public int Y
                {
                    get;
                    set;
                }
            }

            /**
             * This class defines the base class for a Canvas Object. Most of the members are the same as for an Object that would be placed on the Canvas.
             */
            public abstract class Base : IDisposable
            {
                /// <summary>
                /// Each subclass constructor creates the native object and stores its id; Base
                /// holds that id and forwards geometry, layer and mouse changes to it.
                /// </summary>
                private Int32 layer = 0;
                private bool virtualkeypad = false;

                private MouseEventHandler mouseUp = null;
                private MouseEventHandler mouseDown = null;
                private MouseEventHandler mouseMove = null;
                private Point point;
                private Size size;

                /// <summary>
                /// These fields keep the delegates handed to native code reachable. A delegate
                /// referenced only from native code can be collected by the garbage collector, and
                /// a later call through its function pointer would then fail.
                /// </summary>
                private NativeMethods.Callback upCallback;
                private NativeMethods.Callback downCallback;
                private NativeMethods.Callback moveCallback;
                
                /// <summary>
                /// Set by AddObject and cleared by RemoveObject and Clear. While it is null,
                /// setters still update the native object but no repaint is requested.
                /// </summary>
                internal Canvas canvas = null;
                /// <summary>
                /// Stays 0 until a subclass constructor stores the id returned by the native create
                /// call, and is set back to 0 by Remove. Subclass constructors assign Point, Size
                /// and Layer before that, so those first updates go out with id 0; the create call
                /// then passes the same values.
                /// </summary>
                internal int ObjectId = 0;

                private bool basedisposed = false;
                
                protected Base()
                {
                }

                /** 
                 * This method sets or gets the display position of the object. 
                 * @return              None.
                 */
                public Point Point
                {
                    get
                    {
                        return point;
                    }

                    set
                    {
                        point = value;
                        // Every move sends position and current size together, then asks for a
                        // repaint if the object is on a canvas.
                        NativeMethods.idlUIUpdateGeometry(ObjectId, point.X, point.Y, size.Width, size.Height);
                        if (canvas != null)
                        {
                            canvas.Refresh();
                        }
                    }
                }

                /** 
                 * This method sets and gets the display size of the object. 
                 * @return              None.
                 */

                public Size Size
                {
                    get
                    {
                        return size;
                    }

                    set
                    {
                        size = value;
                        // Uses the stored position, so only the size changes.
                        NativeMethods.idlUIUpdateGeometry(ObjectId, this.Point.X, this.Point.Y, size.Width, size.Height);
                        if (canvas != null)
                        {
                            canvas.Refresh();
                        }
                    }
                }

                /**
                 * This method sets or gets the layer value of this object. Objects with a larger layer value will be drawn on top of objects with smaller values. The default layer is 0.
                 * @return              None.
                 */
                public int Layer
                {
                    get
                    {
                        return layer;
                    }

                    set
                    {
                        layer = value;
                        NativeMethods.idlUIUpdateLayer(ObjectId, layer);
                        if (canvas != null)
                        {
                            canvas.Refresh();
                        }
                    }
                }

                /** 
                 * This method sets or gets the flag if the virtual keypad needs to be opened as this object gets clicked on.
                 * @return               None.
                 */
                public bool Virtualkeypad
                {
                    get
                    {
                        return virtualkeypad;
                    }
                    set
                    {
                        // Read only in BackendEventMouseUp, so it has effect only while a MouseUp
                        // handler is attached.
                        virtualkeypad = value;
                    }
                }

                /** 
                 * This property sets or gets the OnMouseDown event. 
                 * @return             None.
                 * @event              OnMouseDown (MouseEventArgs e) fires when a mouse button is depressed over an object (x=e.X,y=e.Y). Note that mouse buttons are not normally distinguished in a touch display.
                 */
                public event MouseEventHandler MouseDown
                {
                    // Only one handler is kept: a second += replaces the first instead of
                    // combining with it. The native callback is registered only when no handler
                    // was set before.
                    add
                    {
                        if (mouseDown == null)
                        {
                            downCallback = new NativeMethods.Callback(this.BackendEventMouseDown);
                            NativeMethods.idlUIRegisterCallbackMouseDown(ObjectId, downCallback);
                        }
                        mouseDown = value;
                    }
                    // Any -= clears the handler and the native registration, whichever delegate is
                    // passed.
                    remove
                    {
                        if (mouseDown != null)
                        {
                            NativeMethods.idlUIUnregisterCallbackMouseDown(ObjectId, downCallback);
                            downCallback = null;
                        }
                        mouseDown = null;
                    }
                }

                /** 
                 * This property sets or gets the OnMouseUp event. Mouse events are only registered while the
                 * Mouse Button is held down over an object. Thus a mouse may be dragged and subsequently released  off the object while mouse down  is asserted. Only one object may process a particular
                 * mouse event (down, up, or move). Thus there is no "bubbling" of mouse events. 
                 * @return             None.
                 * @event              OnMouseUp (MouseEventArgs e) fires when a mouse button is released over an object (x=e.X,y=e.Y).
                 */
                public event MouseEventHandler MouseUp
                {
                    // Same single-handler rule as MouseDown: += replaces, and only the first add
                    // registers with the native side.
                    add
                    {
                        if (mouseUp == null)
                        {
                            upCallback = new NativeMethods.Callback(this.BackendEventMouseUp);
                            NativeMethods.idlUIRegisterCallbackMouseUp(ObjectId, upCallback);
                        }
                        mouseUp = value;
                    }
                    // Any -= clears the handler and the registration, whichever delegate is
                    // passed.
                    remove
                    {
                        if (mouseUp != null)
                        {
                            NativeMethods.idlUIUnregisterCallbackMouseUp(ObjectId, upCallback);
                            upCallback = null;
                        }
                        mouseUp = null;
                    }
                }

                /** 
                 * This property sets or gets the OnMouseMove event. The event only fires when the mouse is dragged 
                 * over the object  with the mouse button down.
                 * @return            None.
                 * @event             OnMouseMove (MouseEventArgs e) fires when a mouse movement  occurs over an object while the mouse button is pressed (x=e.X,y=e.Y).
                 */
                public event MouseEventHandler MouseMove
                {
                    // Same single-handler rule as MouseDown: += replaces, and only the first add
                    // registers with the native side.
                    add
                    {
                        if (mouseMove == null)
                        {
                            moveCallback = new NativeMethods.Callback(this.BackendEventMouseMove);
                            NativeMethods.idlUIRegisterCallbackMouseMove(ObjectId, moveCallback);
                        }
                        mouseMove = value;
                    }
                    // Any -= clears the handler and the registration, whichever delegate is
                    // passed.
                    remove
                    {
                        if (mouseMove != null)
                        {
                            NativeMethods.idlUIUnregisterCallbackMouseMove(ObjectId, moveCallback);
                            moveCallback = null;
                        }
                        mouseMove = null;
                    }
                }

                ~Base()
                {
                    Dispose(false);
                }

                /**
                 * This method cleans up the allocated resources. It must be called when the object is no longer required. 
                 * @return           None.
                 * @exception        PrinterException Thrown if the object cannot be cleaned up. The message of the exception will provide you with additional information.
                */
                public void Dispose()
                {
                    // Dispose of the object
                    Dispose(true);

                    // Announce to the garbage collector that we don't need this object's finalizer to run
                    GC.SuppressFinalize(this);
                }

                /// <summary>
                /// Only an explicit Dispose touches the native side; a finalizer run just marks the
                /// object disposed. Cleanup must run before Remove, because Remove sets ObjectId to
                /// 0 and the unregister calls would then go out for id 0 instead of this object.
                /// </summary>
                protected virtual void Dispose(bool disposing)
                {
                    if (!this.basedisposed && disposing)
                    {
                        Hide();
                        Cleanup();
                        Remove();
                    }
                    this.basedisposed = true;
                }

                /* This method shows the Object on the Canvas without removing it. The object may be re-shown with simply a call to Show  */
                internal void Show()
                {
                    NativeMethods.idlUIShowObject(ObjectId);
                }

                /* This method hides the Object but does not remove it from the Canvas. The object may be re-shown with simply a call to Show. An Object must be hidden before it is  moved or a ghost may occur behind it  */
                internal void Hide()
                {
                    NativeMethods.idlUIHideObject(ObjectId);
                }

                /** 
                 * This method removes the object from the Canvas. It may not be re-shown.
                 */
                internal void Remove()
                {
                    // When attached, this goes through RemoveObject, which hides the object again,
                    // drops it from the canvas list and clears canvas, before the native object is
                    // deleted.
                    if (canvas != null)
                    {
                        canvas.RemoveObject(this);
                    }

                    NativeMethods.idlUIRemoveObject(ObjectId);
                    // A removed object cannot be shown again; later setters reach the native side
                    // with id 0.
                    ObjectId = 0;
                }

                /** 
                 * This method removes the object's registered callbacks. There is generally no require to call this method as the object inherits from IDisposable and it is 
                 * called directly from the Dispose method.
                 */
                internal void Cleanup()
                {
                    /* remove mouse events */
                    if (mouseDown != null)
                    {
                        NativeMethods.idlUIUnregisterCallbackMouseDown(ObjectId, downCallback);
                        downCallback = null;
                    }
                    if (mouseUp != null)
                    {
                        NativeMethods.idlUIUnregisterCallbackMouseUp(ObjectId, upCallback);
                        upCallback = null;
                    }
                    if (mouseMove != null)
                    {
                        NativeMethods.idlUIUnregisterCallbackMouseMove(ObjectId, moveCallback);
                        moveCallback = null;
                    }
                }

                /// <summary>
                /// Runs as the native mouse-up callback. Any exception from the handler is
                /// swallowed so that none unwinds back through the native caller.
                /// </summary>
                internal void BackendEventMouseUp(IntPtr data, IntPtr evas, IntPtr evasObject, IntPtr ev)
                {
                    try
                    {
                        if (mouseUp != null)
                        {
                            MouseEventArgs args = new MouseEventArgs();
                            args.X = NativeMethods.idlUIEventGetXCoord(ev);
                            args.Y = NativeMethods.idlUIEventGetYCoord(ev);
                            // A coordinate of -1 on either axis skips the handler.
                            if (args.X != -1 && args.Y != -1)
                            {
                                mouseUp(this, args);
                            }
                            // The keypad is shown only while a MouseUp handler is attached, and
                            // even when the coordinates were -1.
                            if(Virtualkeypad)
                                NativeMethods.idlUIShowVirtualKeypad();
                        }
                    }
                    catch
                    {
                    }
                }

                /// <summary>
                /// Same contract as BackendEventMouseUp, without the keypad.
                /// </summary>
                internal void BackendEventMouseDown(IntPtr data, IntPtr evas, IntPtr evasObject, IntPtr ev)
                {
                    try
                    {
                        if (mouseDown != null)
                        {
                            MouseEventArgs args = new MouseEventArgs();
                            args.X = NativeMethods.idlUIEventGetXCoord(ev);
                            args.Y = NativeMethods.idlUIEventGetYCoord(ev);
                            if (args.X != -1 && args.Y != -1)
                            {
                                mouseDown(this, args);
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                /// <summary>
                /// Same contract as BackendEventMouseUp, without the keypad.
                /// </summary>
                internal void BackendEventMouseMove(IntPtr data, IntPtr evas, IntPtr evasObject, IntPtr ev)
                {
                    try
                    {
                        if (mouseMove != null)
                        {
                            MouseEventArgs args = new MouseEventArgs();

                            args.X = NativeMethods.idlUIEventGetXCoord(ev);
                            args.Y = NativeMethods.idlUIEventGetYCoord(ev);
                            if (args.X != -1 && args.Y != -1)
                            {
                                mouseMove(this, args);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            /** 
             * This class defines an Image on the Canvas. 
             */
            public class Image : Base
            {
                // Some constants
                const Int32 unspecifiedCoordinate = -1;
                private string fileName = string.Empty;

                private bool disposed = false;

                /** 
                 * Class constructor. Note that it is suggested to use an absolute path for the image name; ie /root/image.png. 
                 * @return             None.
                 */
                public Image()
                {
                    this.Point = new Point(0, 0);
                    // Width and height of unspecifiedCoordinate leave the size unspecified. Size
                    // keeps that value after creation, unlike Text and Line, which read the
                    // rendered size back.
                    this.Size = new Size(unspecifiedCoordinate, unspecifiedCoordinate);
                    Layer = 0;
                    // The default image starts with an empty file name; FileName can set one
                    // later.
                    fileName = "";

                    ObjectId = NativeMethods.idlUICreateImageObject(this.Point.X, this.Point.Y, this.Size.Width, this.Size.Height,
                                                                this.Layer, this.fileName);
                }

                /** 
                 * Class constructor. 
                 * @param x            The x (horizontal) position of the top left corner of the image, in pixels. 
                 * @param y            The y (vertical) position of the top left corner of the image, in pixels. 
                 * @param fileName     The name of a valid image or background file. Note that it is suggested to use an absolute path for the image name; ie /root/image.png.
                 * @return             None.
                 */
                public Image(Int32 x, Int32 y, string fileName)
                {
                    this.Point = new Point(x, y);
                    this.Size = new Size(unspecifiedCoordinate, unspecifiedCoordinate);
                    Layer = 0;
                    this.fileName = fileName;

                    ObjectId = NativeMethods.idlUICreateImageObject(this.Point.X, this.Point.Y, this.Size.Width, this.Size.Height,
                                                                this.Layer, this.fileName);
                }

                /** 
                 * Class constructor. 
                 * @param x            The x (horizontal) position of the top left corner of the image, in pixels. 
                 * @param y            The y (vertical) position of the top left corner of the image, in pixels. 
                 * @param fileName     The name of a valid image file. Note that it is suggested to use an absolute path for the image name; ie /root/image.png. 
                 * @param xSize        The width of the image, in pixels. 
                 * @param ySize        The height of the imae, in pixels.
                 * @return             None.
                 */
                public Image(Int32 x, Int32 y, string fileName, Int32 xSize, Int32 ySize)
                {
                    this.Point = new Point(x, y);
                    this.Size = new Size(xSize, ySize);
                    Layer = 0;
                    this.fileName = fileName;

                    ObjectId = NativeMethods.idlUICreateImageObject(this.Point.X, this.Point.Y, this.Size.Width, this.Size.Height,
                                                                this.Layer, this.fileName);
                }

                /**
                 * This method sets or gets the filename for the image. A valid filename is a valid image file like .png, .bmp. or .xbm. Note that it is suggested to use an absolute path for the 
                 * image name; ie /root/image.png. 
                 * @return             None.
                 */
                public string FileName
                {
                    get
                    {
                        return fileName;
                    }

                    set
                    {
                        fileName = value;
                        NativeMethods.idlUIUpdateImageProperties(ObjectId, fileName);
                    }
                }

                /// <summary>
                /// Base cleanup runs first; this class's own flag only records that Dispose was
                /// called.
                /// </summary>
                protected override void Dispose(bool disposing)
                {
                    // Call base class
                    base.Dispose(disposing);
                    if (!this.disposed && disposing)
                    {
                    }
                    this.disposed = true;
                }
            }

            /** 
             * This class defines a Color line on the Canvas. 
             */
            public class Line : Base
            {
                private Point endPoint;
                private Color color;

                private bool disposed = false;

                /** 
                 * Class constructor. 
                 * @return             None.
                 */
                public Line()
                {
                }

                /** 
                 * Class constructor. Creates a line starting at the supplied coordinates. 
                 * @param x1           The x (horizontal) position of the point 1, in pixels. 
                 * @param y1           The y (vertical) position of the point 1, in pixels. 
                 * @param x2           The x (horizontal) position of the point 2, in pixels. 
                 * @param y2           The y (vertical) position of the point 2, in pixels. 
                 * @return             None.
                 */
                public Line(Int32 x1, Int32 y1, Int32 x2, Int32 y2)
                {
                    this.Point = new Point(x1, y1);
                    endPoint = new Point(x2, y2);
                    // Lines default to Color(255, 255, 255) when no color is given.
                    color = new Color(255, 255, 255);

                    this.ObjectId = NativeMethods.idlUICreateLineObject(this.Point.X, this.Point.Y, endPoint.X, endPoint.Y, color.RGBA);

                    //Update the size of the box - not that it is really used but good to know
                    Size size = this.Size;
                    // The box is read back from the native object, since it follows from the two
                    // end points rather than being given.
                    size.Width  = NativeMethods.idlUIGetObjectWidth(ObjectId);
                    size.Height = NativeMethods.idlUIGetObjectHeight(ObjectId);
                    this.Size = size;
                }

                /** 
                 * Class constructor. 
                 *
                 * @param x1           The x (horizontal) position of the point 1, in pixels. 
                 * @param y1           The y (vertical) position of the point 1, in pixels. 
                 * @param x2           The x (horizontal) position of the point 2, in pixels. 
                 * @param y2           The y (vertical) position of the point 2, in pixels. 
                 * @param color        Sets the color of the line.
                 * @return             None.
                 */
                public Line(Int32 x1, Int32 y1, Int32 x2, Int32 y2, Color color)
                {
                    this.Point = new Point(x1, y1);
                    endPoint = new Point(x2, y2);
                    // Only RGBA is copied from the argument.
                    this.color.RGBA = color.RGBA;

                    this.ObjectId = NativeMethods.idlUICreateLineObject(this.Point.X, this.Point.Y, endPoint.X, endPoint.Y, this.color.RGBA);

                    //Update the size of the box - not that it is really used but good to know
                    Size size = this.Size;
                    size.Width = NativeMethods.idlUIGetObjectWidth(ObjectId);
                    size.Height = NativeMethods.idlUIGetObjectHeight(ObjectId);
                    this.Size = size;
                }

                /**
                 * This method sets or gets the (x,y) endpoint of the Line. Setting this can redefine the start and end points of the line.
                 * @return             None.
                 */
                public Point EndPoint
                {
                    get
                    {
                        return endPoint;
                    }

                    set
                    {
                        endPoint = value;
                        // EndPoint changes resend start, end and color together. Point goes
                        // through Base instead, which sends idlUIUpdateGeometry with the stored
                        // size.
                        UpdateLineProperties();
                    }
                }

                /**
                 * This method sets or gets the Color of the Line.
                 * @return             None.
                 */
                public Color Color
                {
                    get
                    {
                        return color;
                    }

                    set
                    {
                        color = value;
                        NativeMethods.idlUIUpdateColor(this.ObjectId, color.RGBA);
                        if (this.canvas != null)
                        {
                            this.canvas.Refresh();
                        }
                    }
                }

                protected override void Dispose(bool disposing)
                {
                    // Call base class
                    base.Dispose(disposing);
                    if (!this.disposed && disposing)
                    {
                    }
                    this.disposed = true;
                }

                private void UpdateLineProperties()
                {
                    NativeMethods.idlUIUpdateLinePropertiesObject(this.ObjectId,
                                                                  this.Point.X, this.Point.Y,
                                                                  endPoint.X, endPoint.Y,
                                                                  this.color.RGBA);
                }
            }

            /** 
             * This class defines a color rectangle on the Canvas. 
             */
            public class Rectangle : Base
            {
                private Color color;

                private bool disposed = false;

                /** 
                 * Class constructor. Creates a "white" rectangle (white, opaque). 
                 * @param x1           The x (horizontal) position of the point 1, in pixels. 
                 * @param y1           The y (vertical) position of the point 1, in pixels. 
                 * @param xsize        The x (horizontal) size of the rectangle. 
                 * @param ysize        The y (vertical) size of the rectangle. 
                 * @exception          PrinterException Thrown if the rectangle cannot be created. The message of the exception will provide you with additional information. 
                 * @return             None.
                 */
                public Rectangle(Int32 x1, Int32 y1, Int32 xsize, Int32 ysize)
                {
                    this.Point = new Point(x1, y1);
                    this.Size = new Size(xsize, ysize);
                    // 0xffffffff sets all four 8-bit channels, alpha included, to 255: the opaque
                    // white named in the constructor comment.
                    this.color.RGBA = 0xffffffff;

                    ObjectId = NativeMethods.idlUICreateRectangleObject(this.Point.X, this.Point.Y, this.Size.Width, this.Size.Height,
                                                                    this.color.RGBA);
                }

                /**
                 * Class constructor. 
                 * @param x1           The x (horizontal) position of the point 1, in pixels. 
                 * @param y1           The y (vertical) position of the point 1, in pixels. 
                 * @param xsize        The x (horizontal) size of the rectangle. 
                 * @param ysize        The y (vertical) size of the rectangle. 
                 * @param color        Sets the color of the rectangle.
                 * @exception          PrinterException Thrown if the rectangle cannot be created. The message of the exception will provide you with additional information. 
                 * @return             None.
                 */
                public Rectangle(Int32 x1, Int32 y1, Int32 xsize, Int32 ysize, Color color)
                {
                    this.Point = new Point(x1, y1);
                    this.Size = new Size(xsize, ysize);
                    this.color.RGBA = color.RGBA;

                    ObjectId = NativeMethods.idlUICreateRectangleObject(this.Point.X, this.Point.Y, this.Size.Width, this.Size.Height,
                                                                    this.color.RGBA);
                }

                /**
                 * This method sets or gets the Color of the Rectangle.
                 * @return             None.
                 */
                public Color Color
                {
                    get
                    {
                        return color;
                    }

                    set
                    {
                        color = value;
                        NativeMethods.idlUIUpdateColor(this.ObjectId, color.RGBA);
                        if (this.canvas != null)
                        {
                            this.canvas.Refresh();
                        }
                    }
                }

                protected override void Dispose(bool disposing)
                {
                    // Call base class
                    base.Dispose(disposing);
                    if (!this.disposed && disposing)
                    {
                    }
                    this.disposed = true;
                }
            }

            /** 
             * This class defines a color Text box on the Canvas. 
             */
            public class Text : Base
            {
                private Color color;

                // Some constants
                const Int32 unspecifiedCoordinate = -1;
                /// <summary>
                /// Defaults used by the three-argument constructor: font "Univers", height 26
                /// pixels.
                /// </summary>
                private string fontName = "Univers";
                private string data = string.Empty;
                private Int32 height = 26;

                private bool disposed = false;

                /** 
                 * Class constructor. Sets the x,y position of an object on the Canvas. The size of the box is taken from the rendered text. 
                 * @param x            x - The x (horizontal) position of the top left corner of the text, in pixels. 
                 * @param y            The y (vertical) position of the top left corner of the text, in pixels. 
                 * @param data         The text itself.
                 * @return             None.
                 */
                public Text(Int32 x, Int32 y, string data)
                {
                    this.Point = new Point(x, y);

                    this.data = data;
                    // Size is unspecified only for the create call and is replaced by the rendered
                    // size right after.
                    this.Size = new Size(unspecifiedCoordinate, unspecifiedCoordinate);
                    Layer = 0;
                    color.RGBA = 0xffffffff;

                    ObjectId = NativeMethods.idlUICreateTextObject(this.Point.X, this.Point.Y, this.Size.Width,
                                                               this.Size.Height, this.Layer, this.data,
                                                               this.fontName, this.height, this.color.RGBA);

                    //Store the geometry of the box
                    {
                        // The box is taken from the rendered text, so it depends on data, font and
                        // height.
                        this.Size = new Size(NativeMethods.idlUIGetObjectWidth(ObjectId),
                                             NativeMethods.idlUIGetObjectHeight(ObjectId));
                    }

                }

                /**
                 * Class constructor. 
                 * 
                 * @param x            The x (horizontal) position of the top left corner of the text, in pixels. 
                 * @param y            The y (vertical) position of the top left corner of the text, in pixels. 
                 * @param data         The text itself. 
                 * @param fontName     The name of a valid font, like "Univers". 
                 * @param height       The height of the font, in pixels. 
                 * @param color        Sets the color of the text.
                 * @return             None.
                 */
                public Text(Int32 x, Int32 y, string data, string fontName, Int32 height, Color color)
                {
                    this.Point = new Point(x, y);

                    this.data  = data;
                    this.fontName = fontName;
                    this.height = height;
                    this.color.RGBA = color.RGBA;

                    this.Size = new Size(unspecifiedCoordinate, unspecifiedCoordinate);
                    Layer = 0;

                    ObjectId = NativeMethods.idlUICreateTextObject(this.Point.X, this.Point.Y, this.Size.Width, this.Size.Height,
                                                                this.Layer, this.data, this.fontName, this.height, this.color.RGBA);

                    //Store the geometry of the box
                    {
                        this.Size = new Size(NativeMethods.idlUIGetObjectWidth(ObjectId),
                                             NativeMethods.idlUIGetObjectHeight(ObjectId));
                    }
                }

                /**
                 * This method sets or gets the font name.
                 * @return             None.
                 */
                public string FontName
                {
                    get
                    {
                        return fontName;
                    }

                    set
                    {
                        fontName = value;
                        UpdateTextProperties();
                    }
                }

                /**
                 * This method sets or gets the color of the text.
                 * @return             None.
                 */
                public Color Color
                {
                    get
                    {
                        return color;
                    }

                    set
                    {
                        color = value;
                        UpdateTextProperties();
                    }
                }

                /**
                 * This method sets or gets the data or contents of the text. Setting the contents of the item will also update the size.
                 * @return             None.
                 */
                public string Data
                {
                    get
                    {
                        return data;
                    }

                    set
                    {
                        data = value;
                        UpdateTextProperties();
                    }
                }

                /**
                 * This method sets or gets the height of the text.
                 * @return             None.
                 */
                public Int32 Height
                {
                    get
                    {
                        return height;
                    }
                    set
                    {
                        height = value;
                        UpdateTextProperties();
                    }
                }

                protected override void Dispose(bool disposing)
                {
                    // Call base class
                    base.Dispose(disposing);
                    if (!this.disposed && disposing)
                    {
                    }
                    this.disposed = true;
                }

                /// <summary>
                /// Every text property change resends data, font, height and color together and
                /// reads the size back, so Size follows the rendered text; a Size set by hand is
                /// overwritten at the next change.
                /// </summary>
                private void UpdateTextProperties()
                {
                    NativeMethods.idlUIUpdateTextProperties(this.ObjectId, this.data, this.fontName, this.height,
                                                        this.color.RGBA);

                    this.Size = new Size(NativeMethods.idlUIGetObjectWidth(ObjectId),
                                         NativeMethods.idlUIGetObjectHeight(ObjectId));

                    //Refresh the canvas
                    if (this.canvas != null)
                    {
                        this.canvas.Refresh();
                    }
                }
            }

            /**
             * This class is used to create a timer which can be placed on the printer's Canvas. 
             */
            public class Timer : IDisposable
            {
                private NativeMethods.TimerCallback timerCallback;

                private TimerEventHandler tick = null;
                private Int32 interval = 1000; /* default timer is 1 second, 1000 Milliseconds */
                /// <summary>
                /// Starts disabled, so no native timer exists until Start or Enabled = true, even
                /// when a Tick handler and interval are set.
                /// </summary>
                private bool enabled = false;
                private Int32 timerId = 0;

                private bool disposed = false;

                /**
                 * Class constructor. 
                 * @return             None.
                 * @exception          PrinterException Thrown if the Timer cannot be started. The message of the exception will provide you with additional information.
                 */
                public Timer()
                {
                    // Each Timer initializes the canvas feature and cleans it up again in Dispose,
                    // the same native pair Canvas uses.
                    NativeMethods.CommonInit();
                    Int32 ret = NativeMethods.idlInitUICanvas();

                    NativeMethods.HandleError(ret);
                }

                /**
                 * This property gets or sets the Tick event for the Timer.
                 * @return             None.
                 */
                public event TimerEventHandler Tick
                {
                    // Only one handler is kept; += replaces it. As with every setter here, the
                    // native timer is removed first and registered again only if all install
                    // conditions hold.
                    add
                    {
                        UninstallTimer();
                        tick = value;
                        InstallTimer();
                    }

                    // Any -= clears the handler, whichever delegate is passed, which leaves the
                    // timer uninstalled.
                    remove
                    {
                        UninstallTimer();
                        tick = null;
                        InstallTimer();
                    }
                }

                /**
                 * This property gets or sets the Timer interval in milliseconds.
                 * @return             None.
                 */
                public Int32 Interval
                {
                    get
                    {
                        return interval;
                    }

                    set
                    {
                        // A running timer is removed and registered again with the new interval,
                        // so its countdown starts over.
                        UninstallTimer();
                        interval = value;
                        InstallTimer();
                    }
                }


                /**
                 * This property gets or sets whether the Timer is running or not.
                 * @return             None.
                 */
                public bool Enabled
                {
                    get
                    {
                        return enabled;
                    }

                    set
                    {
                        UninstallTimer();
                        enabled = value;
                        InstallTimer();
                    }
                }

                /**
                 * Class destructor.
                 */
                ~Timer()
                {
                    Dispose(false);
                }

                /**
                 * This method cleans up the allocated resources and stops the timer. 
                 * @return             None.
                 */
                public void Dispose()
                {
                    // Dispose of the object
                    Dispose(true);

                    // Announce to the garbage collector that we don't need this object's finalizer to run
                    GC.SuppressFinalize(this);
                }

                /**
                 * This method cleans up the Timer object and stops the timer.
                 * @return             None.
                 */
                protected virtual void Dispose(bool disposing)
                {
                    if (!this.disposed)
                    {
                        if (disposing)
                        {
                        }
                        // This runs from the finalizer too; UninstallTimer comes before the canvas
                        // cleanup.
                        UninstallTimer();
                        Int32 ret = NativeMethods.idlCleanupUICanvas();
                        NativeMethods.HandleError(ret);
                    }
                    this.disposed = true;
                }

                /**
                 * This method is called to start the timer.
                 * @return             None.
                 */
                public void Start()
                {
                    UninstallTimer();
                    enabled = true;
                    InstallTimer();
                }

                /**
                 * This method is called to stop a timer from running.
                 * @return             None.
                 */
                public void Stop()
                {
                    UninstallTimer();
                    enabled = false;
                    InstallTimer();
                }

                /**
                 * This method unregisters the callback method and resets the Timer's internal timerID.
                 * @return             None.
                 */
                private void UninstallTimer()
                {
                    // uninstall default timer
                    if (timerId != 0)
                    {
                        // timerId 0 means nothing is registered, so a second call does nothing.
                        NativeMethods.idlUIUnregisterCallbackTimer(timerId);
                        // While registered, the delegate stays in timerCallback so the garbage
                        // collector cannot collect it while native code holds its pointer.
                        timerCallback = null;
                        timerId = 0;
                    }
                }
                
                /**
                 * This method registers the callback method used to handle events generated by the Timer.
                 * @return             None.
                 */
                private void InstallTimer()
                {
                    // A timer is installed only with a handler, a positive interval and Enabled
                    // set; until a later change meets all three it stays uninstalled. Example: a
                    // handler with Interval = 0 and Enabled true installs nothing.
                    if (tick != null && interval > 0 && enabled == true)
                    {
                        timerCallback = new NativeMethods.TimerCallback(BackendTimerEvent);
                        timerId = NativeMethods.idlUIRegisterCallbackTimer(interval, timerCallback);
                    }

                }

                /// <summary>
                /// Exceptions from the handler are swallowed so none reaches the native caller; the
                /// result is 1 in every case.
                /// </summary>
                internal Int32 BackendTimerEvent(IntPtr arg)
                {
                    try
                    {
                        if ( tick != null )
                        {
                            TimerEventArgs args = new TimerEventArgs();
                            tick(this, args);
                        }
                    }
                    catch
                    {
                    }

                    return 1;
                }

            }
        }

    
        /** 
         * This class provides approximate touch sensitive support for an external keypad. This allows the printer to respond to button presses like a touch screen.
         */
        public class Keypad : IDisposable
        {
            // delegates for the event handlers
            public delegate void KeyEventHandler(object sender, KeyEventArgs e);

            // event handlers for button up / down
            private KeyEventHandler eventHandlerUp = null;
            private KeyEventHandler eventHandlerDown = null;

            // event handler arguments
            KeyEventArgs eventArgs = new KeyEventArgs();

            // native method callbacks for button up / down
            NativeMethods.ButtonCallback buttonCallback = null;

            private bool disposed = false;

            /**
             * Class constructor. 
             * @return             None.
             * @exception          PrinterException Thrown if the external keypad feature cannot be initialized. The message of the exception will provide you with additional information.
             */
            public Keypad()
            {
                NativeMethods.CommonInit();
                Int32 ret = NativeMethods.idlInitUIKeypad();

                NativeMethods.HandleError(ret);
            }

            /**
             * This property gets or sets the event handler called when a key is pressed down. 
             * @return             None.
             */
            public event KeyEventHandler KeyDown
            {
                // Both events share one native button callback. It is registered by the first add
                // that leaves a handler set, and += replaces the handler rather than combining
                // with it.
                add
                {
                    eventHandlerDown = value;
                    if (buttonCallback == null && eventHandlerDown != null)
                    {
                        buttonCallback = new NativeMethods.ButtonCallback(this.BackendEvent);
                        NativeMethods.idlUIRegisterCallbackButton(buttonCallback);
                    }
                }
                // The native callback is dropped only once neither KeyDown nor KeyUp has a
                // handler.
                remove
                {
                    eventHandlerDown = null;
                    if (buttonCallback != null && eventHandlerDown == null && eventHandlerUp == null)
                    {
                        NativeMethods.idlUIUnregisterCallbackButton();
                        buttonCallback = null;
                    }
                }
            }

            /**
             * This property gets or sets the event handler called when a key is released.  
             * @return             None.
             */
            public event KeyEventHandler KeyUp
            {
                add
                {
                    eventHandlerUp = value;
                    if (buttonCallback == null && eventHandlerUp != null)
                    {
                        buttonCallback = new NativeMethods.ButtonCallback(this.BackendEvent);
                        NativeMethods.idlUIRegisterCallbackButton(buttonCallback);
                    }
                }
                remove
                {
                    eventHandlerUp = null;
                    if (buttonCallback != null && eventHandlerDown == null && eventHandlerUp == null)
                    {
                        NativeMethods.idlUIUnregisterCallbackButton();
                        buttonCallback = null;
                    }
                }
            }

            /**
             * This method is the class destructor. 
             * @return             None.
             */

            ~Keypad()
            {
                Dispose(false);
            }

            /**
             * This method cleans up the allocated resources. It must be called when the object is no longer required.
             * @return             None.
             */
            public void Dispose()
            {
                // Dispose of the object
                Dispose(true);

                // Announce to the garbage collector that we don't need this object's finalizer to run
                GC.SuppressFinalize(this);
            }

            protected virtual void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                    }
                    // The callback is unregistered and dropped before the cleanup result is
                    // checked, so this happens even when HandleError throws. It runs from the
                    // finalizer too.
                    Int32 ret = NativeMethods.idlCleanupUIKeypad();
                    NativeMethods.idlUIUnregisterCallbackButton();
                    buttonCallback = null;
                    NativeMethods.HandleError(ret);
                }
                disposed = true;
            }

            internal void BackendEvent(Int32 keycode)
            {
                try
                {
                    // Codes of 0x80 and above are key-down with 0x80 added to the character; lower
                    // codes are key-up. Example: 0xC1 gives KeyDown with 'A' (0x41), and 0x41
                    // gives KeyUp with 'A'.
                    if (keycode >= 0x80)
                    {
                        // The same eventArgs instance is reused for every key, so a handler that
                        // keeps it sees KeyChar change on the next event.
                        eventArgs.KeyChar = Convert.ToChar(keycode - 0x80);
                        // With no KeyDown handler this call throws NullReferenceException, which
                        // the catch swallows, so the key is dropped.
                        eventHandlerDown(this, eventArgs);
                    }
                    else
                    {
                        // Negative codes make Convert.ToChar throw OverflowException, which is
                        // swallowed as well; a missing KeyUp handler drops the key the same way.
                        eventArgs.KeyChar = Convert.ToChar(keycode);
                        eventHandlerUp(this, eventArgs);
                    }
                }
                catch
                {
                }

            }
            
            /** 
             * This class handles key events. The OnKeyDown and OnKeyUp events use the KeyEventArgs. 
             */
            public class KeyEventArgs : EventArgs
            {
                public KeyEventArgs()
                {
                }

                public char KeyChar
                {
                    get;
                    set;
                }
            };
        }

    
        /**
         * This class is used to control the printer's LEDs. 
         */
        public class LED : IDisposable
        {
            private LEDState state;
            private LEDId ledId;
            private bool disposed = false;

            /**
             * Class constructor. 
             * @param ledId        The LED to control, from the LEDId enumeration. 
             * @return             None.
             * @exception          PrinterException Thrown if the LED feature cannot be initialized. The message of the exception will provide you with additional information. 
             */
            public LED(LEDId ledId)
            {
                this.ledId = ledId;
                NativeMethods.CommonInit();
                // LEDId and LEDState pass to and from native code as their integer values.
                Int32 ret = NativeMethods.idlInitUILED((Int32)ledId);

                NativeMethods.HandleError(ret);
            }

            /** 
             * This method turns a specified LED on or off. The state of the LED can be turned on or off using the LEDState enumeration. 
             */
            public LEDState State
            {
                get
                {
                    // Reads the LED from the device every time; the state field only mirrors the
                    // last value read or written.
                    state = (LEDState)NativeMethods.idlUIGetLED((Int32)ledId);
                    return state;
                }

                set
                {
                    state = value;
                    NativeMethods.idlUISetLED((Int32)ledId, (Int32)state);
                }
            }

            /**
            * This method is the class destructor. 
            * @return              None.
            */
            ~LED()
            {
                Dispose(false);
            }

            /**
             * This method cleans up the allocated resources. It must be called when the object is no longer required. 
             * @return              None.
             * @exception           PrinterException Thrown if the LED feature cannot be cleaned up. The message of the exception will provide you with additional information.
             */
            public void Dispose()
            {
                // Dispose of the object
                Dispose(true);

                // Announce to the garbage collector that we don't need this object's finalizer to run
                GC.SuppressFinalize(this);
            }

            protected virtual void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                    }
                    // Cleanup is per LED, using the id given to the constructor; it runs from the
                    // finalizer too.
                    Int32 ret = NativeMethods.idlCleanupUILED((Int32)ledId);

                    NativeMethods.HandleError(ret);
                }
                disposed = true;
            }
        }
    }
}
