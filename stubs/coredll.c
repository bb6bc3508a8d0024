/*
 * Stand-in for coredll, the system library of Windows CE, built as libcoredll.so for Mono.
 * It holds the three calls that Form1 makes to capture the screen, done on the X display that
 * DISPLAY names: GetDC( NULL ) opens the whole screen, BitBlt copies a rectangle of it into the
 * HDC that Graphics.GetHdc() gave (under Mono that is libgdiplus's own GpGraphics), ReleaseDC
 * hands the screen back.
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>

#define PixelFormat32bppRGB 0x22009
#define CompositingModeSourceCopy 1

int GdipGetDC( void *graphics, void **hdc );
int GdipReleaseDC( void *graphics, void *hdc );
int GdipCreateBitmapFromScan0( int width, int height, int stride, int format, void *scan0, void **bitmap );
int GdipSetCompositingMode( void *graphics, int mode );
int GdipDrawImageRectI( void *graphics, void *image, int x, int y, int width, int height );
int GdipDisposeImage( void *image );

void *GetDC( void *hWnd )
{
	return XOpenDisplay( NULL );
}

int ReleaseDC( void *hWnd, void *hDC )
{
	return hDC != NULL && XCloseDisplay( hDC ) == 0;
}

int BitBlt( void *hdcDest, int xDest, int yDest, int cxDest, int cyDest, void *hdcSrc, int xSrc, int ySrc, int rop )
{
	Display *schermo = hdcSrc;
	XImage *immagine;
	void *bitmap = NULL;
	void *hdc;
	int riuscito;

	if( schermo == NULL )
		return 0;
	immagine = XGetImage( schermo, DefaultRootWindow( schermo ), xSrc, ySrc, cxDest, cyDest, AllPlanes, ZPixmap );
	if( immagine == NULL )
		return 0;
	// The HDC keeps the Graphics busy: release it to draw, and take it again for ReleaseHdc.
	GdipReleaseDC( hdcDest, hdcDest );
	// SRCCOPY: the fourth byte that XGetImage leaves 0 must not be blended as alpha.
	GdipSetCompositingMode( hdcDest, CompositingModeSourceCopy );
	riuscito = GdipCreateBitmapFromScan0( cxDest, cyDest, immagine->bytes_per_line, PixelFormat32bppRGB, immagine->data, &bitmap ) == 0
		&& GdipDrawImageRectI( hdcDest, bitmap, xDest, yDest, cxDest, cyDest ) == 0;
	if( bitmap != NULL )
		GdipDisposeImage( bitmap );
	GdipGetDC( hdcDest, &hdc );
	XDestroyImage( immagine );
	return riuscito;
}
