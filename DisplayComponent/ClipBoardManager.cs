using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing; // For various graphics stuffs
using System.Windows.Forms; // For clipboard operations and messagebox
using System.Diagnostics;


namespace DisplayComponent
{
    /// <summary>
    /// Copies a rectangle of the parent control's current on-screen pixels into a bitmap and places
    /// that bitmap on the clipboard.
    /// </summary>
    public class ClipBoardManager : Component
    {
        #region // Declarations

        // Control of the parent from which things have to be copied
        private Control m_pParent;
        private bool disposed = false;

        // Raster operation code for a plain source copy
        private const int SRCCOPY = 0x00CC0020;

        #endregion

        #region  // Constructor and destructor
        /// <summary>
        /// GDI block copy between device contexts; SRCCOPY copies the source pixels unchanged.
        /// </summary>
        [DllImport("gdi32.dll")]
		private static extern bool BitBlt( IntPtr hdcDest, // destination DC
		int m_nXDest, // x-coord of destination upper-left corner
		int m_nYDest, // y-coord of destination upper-left corner
		int m_nWidth, // width of destination rectangle
		int m_nHeight, // height of destination rectangle
		IntPtr m_hdcSrc, // source DC
		int m_nXSrc, // x-coordinate of source upper-left corner
		int m_nYSrc, // y-coordinate of source upper-left corner
		int m_dwRop); 

        public ClipBoardManager(Control p_pParent)
        {
            m_pParent = p_pParent;
        }

        ~ClipBoardManager()
        {
            Dispose(false);
        }

        #endregion

        #region // Overridden Methods
        /// <summary>
        /// Only an explicit Dispose sets the flag and drops the parent. The finalizer path passes
        /// false and only reaches the base call.
        /// </summary>
        protected override void Dispose(bool disp)
        {
            if(!disposed)
            {
                if (disp)
                {
                    disposed = true;
                    m_pParent = null;
                }

                base.Dispose(disp);
            }
        }

        #endregion

        #region // Interface Functions
        /// <summary>
        /// The rectangle is in the parent's client coordinates, since the source is the parent's
        /// own device context. A zero width or height makes the Bitmap constructor throw; that is
        /// caught and only traced.
        /// </summary>
        public void CopyToClipBoard(Rectangle p_objClipRect)
		{
			try
			{
				int l_fx=p_objClipRect.X;
				int l_fy=p_objClipRect.Y;
				int l_nWidth=p_objClipRect.Width;
				int l_nHeight=p_objClipRect.Height;
					
				Graphics l_objParentGraph ;
                        
				l_objParentGraph =m_pParent.CreateGraphics();

				Image l_objImage = new Bitmap(l_nWidth, l_nHeight, l_objParentGraph);
				Graphics l_objImgGraph = Graphics.FromImage(l_objImage);
				
				// While an HDC is held, its Graphics cannot be used by GDI+, so both are released
				// before the bitmap goes to the clipboard.
				IntPtr l_hdcImgGraphics=l_objImgGraph.GetHdc();
				IntPtr l_hdcParentGraphics=l_objParentGraph.GetHdc();

				BitBlt(l_hdcImgGraphics,0,0,l_nWidth,l_nHeight,l_hdcParentGraphics,l_fx,l_fy,SRCCOPY);

				l_objImgGraph.ReleaseHdc(l_hdcImgGraphics); 
				l_objParentGraph.ReleaseHdc(l_hdcParentGraphics); 

				Clipboard.SetDataObject(l_objImage);

				l_hdcImgGraphics = IntPtr.Zero;
				l_hdcParentGraphics = IntPtr.Zero;
				l_objParentGraph.Dispose();
			}
			catch
			{
				Trace.WriteLine("\n Exception in CopyToClipBoard in ClipBoardManager function");
			}
		}

        #endregion
    }
}
